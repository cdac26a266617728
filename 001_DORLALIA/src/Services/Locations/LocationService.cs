using System;
using System.Threading.Tasks;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Extensions;
using DORLALIA.Models.Location;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.ApplicationModel;

namespace DORLALIA.Services.Locations
{
    /// <summary>
    /// Looks up sites and checks whether the device is within a given distance of one.
    /// </summary>
    public class LocationService : BaseService, ILocationService
    {
        #region Does Location Exist

        /// <summary>
        /// Verifies the location is valid
        /// </summary>
        /// <param name="locationID">Location ID</param>
        public async Task<bool> DoesLocationExist(string locationID)
        {
            var success = true;
            var requester = new HttpRequester(App.ClientCode, string.Empty);
            var url = ServiceEndpointUrls.GetLocation.SetParam("locationID", locationID).GetURL();
            try
            {
                var result = await requester.GetAsync<LocationModel>(url);
                // As with person lookups, a network error and an unknown ID both return false.
                success = result != null;
            }
            catch (System.Exception ex)
            {
                DORLALIA.Helpers.ErrorLog.ErrLog.Log("LocationService", "DoesLocationExist", ex);
                success = false;
            }
            return success;
        }

        #endregion

        #region Get Location

        /// <summary>
        /// Gets the location
        /// </summary>
        /// <param name="locationID">Location ID</param>
        public async Task<LocationModel> GetLocation(string locationID)
        {
            LocationModel result = null;
            var requester = new HttpRequester(App.ClientCode, string.Empty);
            var url = ServiceEndpointUrls.GetLocation.SetParam("locationID", locationID).GetURL();
            try
            {
                result = await requester.GetAsync<LocationModel>(url);
            }
            catch (System.Exception ex)
            {
                DORLALIA.Helpers.ErrorLog.ErrLog.Log("LocationService", "GetLocation", ex);
                result = null;
            }
            return result;
        }

        #endregion


        /// <summary>
        /// Returns false whenever the device position cannot be read, whether from timeout, no
        /// permission, or an unsupported device, so "unknown" is treated as "outside".
        /// </summary>
        public async Task<bool> IsDeviceWithinRadius(double targetLatitude, double targetLongitude, double radiusInFeet)
        {
            try
            {
                // Define the geolocation request parameters
                var request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(10));

                // Get the current device location asynchronously
                Location? currentLocation = await Geolocation.Default.GetLocationAsync(request);

                // A null position after the 10-second medium-accuracy request also counts as
                // outside the radius.
                if (currentLocation == null)
                {
                    // Geolocation unavailable or permission denied
                    return false;
                }

                // Create a Location object for the target location
                Location targetLocation = new Location(targetLatitude, targetLongitude);

                // Calculate the distance between the current location and the target location
                double distanceInMiles = Location.CalculateDistance(currentLocation, targetLocation, DistanceUnits.Miles);

                // Convert miles to feet
                double distanceInFeet = distanceInMiles * 5280;

                // Check if the distance is within the specified radius
                return distanceInFeet <= radiusInFeet;
            }
            catch (FeatureNotSupportedException)
            {
                // Handle not supported on device
                System.Console.WriteLine("Geolocation is not supported on this device.");
                return false;
            }
            catch (PermissionException)
            {
                // Handle permission not granted
                System.Console.WriteLine("Location permission was not granted.");
                return false;
            }
            catch (Exception ex)
            {
                // Unable to get location
                System.Console.WriteLine("An error occurred: " + ex.Message);
                return false;
            }
        }
    }
}
