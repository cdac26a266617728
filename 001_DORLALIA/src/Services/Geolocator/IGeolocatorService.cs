using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.ApplicationModel;

namespace DORLALIA.Services.Geolocator;

public interface IGeolocatorService
{
    /// <summary>
    /// Returns null when no placemark can be found for the coordinates.
    /// </summary>
    Task<Placemark?> GetGeoPlacemark(double latitude, double longitude);
    /// <summary>
    /// Compares the current device position with the given point, using a range in feet.
    /// </summary>
    Task<bool> IsCurrentLocationInRange(double latitude, double longitude, double rangeInFeet);
    
    /// <summary>
    /// Gets the current device location
    /// </summary>
    /// <returns>Location if available, null otherwise</returns>
    Task<Location?> GetCurrentLocation();
    
    /// <summary>
    /// Calculates the distance between two locations in feet
    /// </summary>
    /// <param name="location1">First location</param>
    /// <param name="location2">Second location</param>
    /// <returns>Distance in feet</returns>
    double GetDistanceInFeet(Location location1, Location location2);
    
    /// <summary>
    /// Gets the last known device location
    /// </summary>
    /// <returns>Last known location if available, null if no cached location exists</returns>
    /// <remarks>
    /// This method returns the most recent location cached by the platform, which is useful
    /// for quick location checks when GPS accuracy is less critical. It's faster than 
    /// GetCurrentLocation() as it uses cached data rather than requesting fresh GPS/network locks.
    /// </remarks>
    Task<Location?> GetLastKnownLocation();
    
    /// <summary>
    /// Gets the current location permission status for the application
    /// </summary>
    /// <returns>PermissionStatus indicating the current state of location permissions</returns>
    /// <remarks>
    /// This method checks the device's current location permission state without prompting the user.
    /// It's useful for determining if location access is available before attempting location operations.
    /// Common return values include Granted, Denied, Disabled, and Unknown.
    /// </remarks>
    Task<PermissionStatus> GetLocationPermissionStatus();
}
