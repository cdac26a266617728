/*
 * Declares location lookups by string ID and a check of whether the device lies within a radius,
 * in feet, of given coordinates.
 */
using DORLALIA.Models.Location;

namespace DORLALIA.Services.Locations
{
    public interface ILocationService
    {
        Task<bool> DoesLocationExist(string locationID);

        Task<LocationModel> GetLocation(string locationID);

        Task<bool> IsDeviceWithinRadius(double targetLatitude, double targetLongitude, double radiusInFeet);
    }
}
