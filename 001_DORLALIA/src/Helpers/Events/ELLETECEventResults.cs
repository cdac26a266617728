namespace DORLALIA.Helpers.Events;

public enum ELLETECEventResults
{
    /// <summary>
    /// Same members as the enum in DORLALIA.Helpers.Enums. Keep the two in step.
    /// </summary>
    Unknown,
    Successful,
    Canceled,
    Failed
}
