using Microsoft.Maui.ApplicationModel;
using static Microsoft.Maui.ApplicationModel.Permissions;
using Microsoft.Maui.Devices;
using DORLALIA.Helpers.ErrorLog;

namespace DORLALIA.Services.DevicePermissions
{
	public class DevicePermissionService : IDevicePermissionService
	{
		public async Task<bool> IsPermissionGranted<TPermission>() where TPermission : BasePermission, new()
		{
			PermissionStatus status = PermissionStatus.Unknown;
			try
			{
				status = await Permissions.RequestAsync<TPermission>();
			}
			catch (PermissionException)
			{
				// PermissionException is treated as Disabled; any other exception leaves Unknown,
				// which counts as not granted.
				status = PermissionStatus.Disabled;
			}
			catch (Exception ex)
			{
				ErrLog.Log(ex);
			}
			return (status == PermissionStatus.Granted);
		}

		public async Task<PermissionStatus> GetPermissionStatus<TPermission>() where TPermission : BasePermission, new()
		{
			PermissionStatus status = PermissionStatus.Unknown;
			try
			{
				status = await Permissions.RequestAsync<TPermission>();
			}
			catch (PermissionException)
			{
				status = PermissionStatus.Disabled;
			}
			catch (Exception ex)
			{
				 ErrLog.Log(ex);
			}
			return status;
		}

		public async Task<PermissionStatus> CheckAndRequestPermission<TPermission>() where TPermission : BasePermission, new()
		{
			PermissionStatus status = await Permissions.CheckStatusAsync<TPermission>();

			if (status == PermissionStatus.Granted)
				return status;

			// On iOS a denied permission cannot be asked for again from the app, so Denied is
			// returned without a request.
			if (status == PermissionStatus.Denied && DeviceInfo.Platform == DevicePlatform.iOS)
			{
				// Prompt the user to turn on in settings
				// On iOS once a permission has been denied it may not be requested again from the application
				return status;
			}

			if (Permissions.ShouldShowRationale<TPermission>())
			{
				// Prompt the user with additional information as to why the permission is needed
			}

			status = await Permissions.RequestAsync<TPermission>();
			return status;
		}
	}
}
