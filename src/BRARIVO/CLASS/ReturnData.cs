namespace BRARIVO.CLASS
{
    /// <summary>
    /// Result of one label job: ErrorCode "0" on success, "-1" on failure, with ErrorMsg the reason.
    /// </summary>
    class ReturnData
    {
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
    }
}
