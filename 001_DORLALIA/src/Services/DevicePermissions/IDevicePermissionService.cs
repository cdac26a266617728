/*
 * Generic permission queries. Each is typed by a MAUI Permissions.BasePermission subclass with a
 * parameterless constructor and returns a bool or a PermissionStatus.
 */
using Microsoft.Maui.ApplicationModel;

namespace DORLALIA.Services.DevicePermissions;

public interface IDevicePermissionService
{
    Task<bool> IsPermissionGranted<TPermission>() where TPermission : Permissions.BasePermission, new();
    Task<PermissionStatus> GetPermissionStatus<TPermission>() where TPermission : Permissions.BasePermission, new();
    Task<PermissionStatus> CheckAndRequestPermission<TPermission>() where TPermission : Permissions.BasePermission, new();
}
