/*
 * Incident service with no members of its own beyond those of BaseService.
 */
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Services.Incident
{
    public class IncidentService : BaseService, IIncidentService
    {
    }
}
