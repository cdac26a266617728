namespace DORLALIA.Services.Incident
{
    /// <summary>
    /// Incident service contract with no members yet.
    /// </summary>
    public interface IIncidentService
    {
    }
}
