/*
 * Main takes exactly eight command-line values in a fixed order and copies them into a PrintData.
 * It runs one job through print.StartPrint and logs the request before it and the result after it.
 * The result is reported twice: as "ErrorCode ErrorMsg" on standard output and as the exit code.
 */
using System;
using BRARIVO.CLASS;

namespace BRARIVO
{
    static class Program
    {
        /// <summary>
        /// Prints one label from the eight values print reads, and writes "ErrorCode ErrorMsg" to
        /// standard output. Exits 0 when ErrorCode is "0".
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Any other count prints only the usage line and returns 1 before anything is logged
            // or printed. For example, three arguments give exit code 1.
            if (args.Length != 8)
            {
                Console.WriteLine("usage: BRARIVO g2bNo thngNm thngIdntfcNm rm acqsAmt acqsDte etc rfidTagNo");
                return 1;
            }

            PrintData pData = new PrintData();
            pData.g2bNo = args[0];
            pData.thngNm = args[1];
            pData.thngIdntfcNm = args[2];
            pData.rm = args[3];
            pData.acqsAmt = args[4];
            pData.acqsDte = args[5];
            pData.etc = args[6];
            pData.rfidTagNo = args[7];

            print p = new print();
            p.pData = pData;
            p.rData = new ReturnData { ErrorCode = "", ErrorMsg = "" };

            localLog.localLogWrite(true, "인쇄요청 : " + string.Join(" | ", args));
            ReturnData rData = p.StartPrint();
            localLog.localLogWrite(false, "인쇄결과 : " + rData.ErrorCode + " " + rData.ErrorMsg);

            Console.WriteLine(rData.ErrorCode + " " + rData.ErrorMsg);
            // Only the exact code "0" maps to exit 0, so "-1", an empty code or any other value
            // exits 1, the same as a usage error.
            return rData.ErrorCode == "0" ? 0 : 1;
        }
    }
}
