namespace TalbeVio.Generic.ErrorHandling
{
    /// <summary>
    /// Result codes that model requests report: 0 for success, 1 for failure.
    /// </summary>
    internal enum ErrorLevel
    {
        Success = 0,
        Failed = 1
    }
}
