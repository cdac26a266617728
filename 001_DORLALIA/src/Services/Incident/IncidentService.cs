using DORLALIA.Helpers.Constants;
using DORLALIA.Models.Scan;

namespace DORLALIA.Services.Incident
{
    /// <summary>
    /// Incident service with no members yet.
    /// </summary>
    public class IncidentService : BaseService, IIncidentService
    {
    }
}
