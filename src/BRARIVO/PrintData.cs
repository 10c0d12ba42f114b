/*
 * Holds one label job as public string fields, each null until set; print calls Replace on eight
 * of them, so those eight must be set before printing.
 */
namespace BRARIVO
{
    class PrintData
    {
        public string serviceId;
        public string lblPrintPortKndCd;
        public string ipAddress;
        public string printPortNo;
        public string tagLblKndCd;
        public string g2bNo;
        public string thngNm;
        public string thngIdntfcNm;
        public string acqsAmt;
        public string acqsDte;
        public string uslfsvcYycnt;
        public string rm;
        public string rfidTagNo;
        public string etc;
        public string rfidMangNo;
        public string tagIsuComptYn;
    }
}
