namespace DORLALIA.Helpers.Enums;

public enum ELLETECEventResults
{
    /// <summary>
    /// Same members as DORLALIA.Helpers.Events.ELLETECEventResults. Keep the two in step.
    /// </summary>
    Unknown,
    Successful,
    Canceled,
    Failed
}
