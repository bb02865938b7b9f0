namespace Velneto.DPS.SupportHelpers.Navigation
{
    /// <summary>The result of a film processor control strip's analysis (DensoScanData.ProcessStatus).</summary>
    public enum ProcessStatusEnum
    {
        Good,
        Warning,
        Bad
    }
}
