using Microsoft.Maui.ApplicationModel;
using DORLALIA.Services.DevicePermissions;
using DORLALIA.Helpers.ErrorLog;
using Microsoft.Maui.Devices.Sensors;

namespace DORLALIA.Services.Geolocator
{
	/// <summary>
	/// Geolocator service.
	/// </summary>
	public class GeolocatorService : IGeolocatorService
	{
		// Device access service for services outside the viewmodels and pages
		private IDevicePermissionService _devicePermissionService;

		/// <summary>
		/// GeolocatorService - constructor
		/// </summary>
		public GeolocatorService()
		{
			_devicePermissionService = App.Resolve<IDevicePermissionService>();
			// The permission request is started on the main thread, where the prompt must run, and
			// not awaited, so the first location call can run before the user has answered it.
			_ = MainThread.InvokeOnMainThreadAsync(async () =>
			{
				//   Permission must be obtained before Geolocation is called. Can ask for permission here anticipating its context
				//   is use when the device starts.
				PermissionStatus status = await GetLocationPermissionStatus();
			});
		}

		/// <summary>
		/// GetCurrentLocation
		/// </summary>
		/// <returns>Location</returns>
		public async Task<Microsoft.Maui.Devices.Sensors.Location> GetCurrentLocation()
		{
			Microsoft.Maui.Devices.Sensors.Location location = new Location();

			try
			{
				// A fix taking longer than 3 seconds ends in an exception, which is caught below,
				// and the method returns null.
				GeolocationRequest request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(3));
				
				location = await Microsoft.Maui.Devices.Sensors.Geolocation.Default.GetLocationAsync(request);

			}
			catch (FeatureNotSupportedException fnsEx)
			{
				// Every failure returns null, not the empty Location made above, so callers test
				// for null.
				location = null;
				ErrLog.Log(fnsEx);
			}
			catch (FeatureNotEnabledException fneEx)
			{
				location = null;
				ErrLog.Log(fneEx);
			}
			catch (PermissionException pEx)
			{
				location = null;
				ErrLog.Log(pEx);
			}
			catch (Exception ex)
			{
				location = null;
				ErrLog.Log(ex);
			}
			return location;
		}

		public double GetDistanceInFeet(Microsoft.Maui.Devices.Sensors.Location location1, Microsoft.Maui.Devices.Sensors.Location location2)
		{
			// A result of -1 marks a missing location; any real distance is zero or more.
			double distance = -1;
			if (location1 == null || location2 == null)
				return distance;

			distance = Microsoft.Maui.Devices.Sensors.Location.CalculateDistance(location1, location2, DistanceUnits.Miles);
			// There are 5280 feet in a mile; for example, 0.1 mile gives 528 feet.
			distance *= 5280; // Convert miles to feet
			return distance;
		}

		public async Task<bool> IsCurrentLocationInRange(double latitude, double longitude, double rangeInFeet)
		{
			var currentLocation = await GetCurrentLocation();
			if (currentLocation == null)
				return false;

			var targetLocation = new Location(latitude, longitude);
			double distance = GetDistanceInFeet(currentLocation, targetLocation);
			// The range is inclusive, and a missing current location always counts as out of
			// range.
			return distance >= 0 && distance <= rangeInFeet;
		}

		/// <summary>
		/// GetLastKnownLocation
		/// </summary>
		/// <returns>Location</returns>
		public async Task<Microsoft.Maui.Devices.Sensors.Location> GetLastKnownLocation()
		{
			Microsoft.Maui.Devices.Sensors.Location location = new Location();

			//   get the last known location:
			try
			{
				location = await Microsoft.Maui.Devices.Sensors.Geolocation.Default.GetLastKnownLocationAsync();
			}
			catch (FeatureNotSupportedException fnsEx)
			{
				location = null;
				ErrLog.Log(fnsEx);
			}
			catch (FeatureNotEnabledException fneEx)
			{
				location = null;
				ErrLog.Log(fneEx);
			}
			catch (PermissionException pEx)
			{
				location = null;
				ErrLog.Log(pEx);
			}
			catch (Exception ex)
			{
				location = null;
				ErrLog.Log(ex);
			}
			return location;
		}
		
		/// <summary>
		/// GetGeoPlacemark
		/// </summary>
		/// <param name="latitude"></param>
		/// <param name="longitude"></param>
		/// <returns>a Placemark</returns>
		public async Task<Placemark?> GetGeoPlacemark(double latitude, double longitude)
		{
			// Geocoding exceptions are not caught here and pass to the caller.
			var placemarks = await Geocoding.Default.GetPlacemarksAsync(latitude, longitude);

			return placemarks?.FirstOrDefault();
		}

		/// <summary>
		/// GetLocationPermissionStatusAsync - the Permission must be obtained before Geolocation is called.
		/// </summary>
		/// <returns></returns>
		public async Task<PermissionStatus> GetLocationPermissionStatus()
		{
			PermissionStatus status = PermissionStatus.Unknown;
			try
			{
				// The permission service calls RequestAsync, so this can show the permission
				// prompt rather than only read the current status.
				status = await _devicePermissionService.GetPermissionStatus<Permissions.LocationWhenInUse>();
			}
			catch (Exception ex)
			{
				status = PermissionStatus.Unknown;
				ErrLog.Log(ex);
			}
			return status;
		}

	}//class GeolocatorService
}//namespace
