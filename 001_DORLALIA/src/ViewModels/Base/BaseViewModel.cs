/*
 * Base view model that exposes Internet connectivity and camera permission as bindable flags.
 * IsConnected starts from the NetworkAccess at construction and is updated on every connectivity
 * change. Its setter also raises the change notification for NotConnected, its inverse.
 * CheckCameraPermission sets CanScan from an asynchronous permission check.
 */
using DORLALIA.Helpers.AppMessaging;

namespace DORLALIA.ViewModels.Base
{
    public class BaseViewModel : PropertyChangedViewModel
    {
        #region "Properties"

        protected AppMessenger _messenger => AppMessenger.Shared;

        /// <summary>
        /// This initializer runs for each new instance, so every view model starts from the
        /// connectivity at the moment it is created.
        /// </summary>
        protected bool _isConnected = Connectivity.NetworkAccess == NetworkAccess.Internet;
        public bool NotConnected
        {
            get => !IsConnected;
        }
        public bool IsConnected
        {
            get => _isConnected;
            set {
                SetValue(ref _isConnected, value);
                OnPropertyChanged(nameof(NotConnected));
            }
        }

        protected bool _canScan = false;
        public bool CanScan
        {
            get => _canScan;
            set => SetValue(ref _canScan, value);
        }

        #endregion

        public BaseViewModel()
        {
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        // Event that gets called when connectivity changed
        protected virtual void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            var networkFlags = Connectivity.NetworkAccess;

            IsConnected = networkFlags == NetworkAccess.Internet;
        }

        /// <summary>
        /// Because this is async void, it returns before CanScan is updated, so callers should
        /// observe CanScan rather than wait on the call.
        /// </summary>
        public async void CheckCameraPermission()
        {
            CanScan = await DORLALIA.Helpers.RuntimeDeviceInfo.AppDevice.IsDevicePermissionGrantedAsync<Permissions.Camera>();
        }
    }
}
