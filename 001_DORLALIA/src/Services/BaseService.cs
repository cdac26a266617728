/*
 * Gives services an IHttpRequester resolved from the Autofac container and a connectivity flag.
 * The flag is true only when network access is full Internet, and it is refreshed when the service
 * is constructed, on each connectivity change, and whenever CheckForInternetConnection is called.
 */
using Autofac;

namespace DORLALIA.Services
{
    public class BaseService
    {
        #region Properties

        protected IHttpRequester _httpRequester = new HttpRequester();
        public event EventHandler OnLoginTokenExpired;
        protected bool _isConnected { get; set; }

        #endregion

        public BaseService()
        {
            // The field initializer has already run by this point, so the container's registered
            // IHttpRequester replaces that instance and is the one subclasses use.
            _httpRequester = App.Container.Resolve<IHttpRequester>();
            _isConnected = Connectivity.NetworkAccess == NetworkAccess.Internet;

            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        private void _HttpRequester_TokenExpired(object sender, EventArgs e)
        {
            OnLoginTokenExpired?.Invoke(sender, e);
        }

        // Event that gets called when connectivity changed
        protected virtual void Connectivity_ConnectivityChanged(object s, ConnectivityChangedEventArgs e)
        {
            // Any other NetworkAccess value, such as ConstrainedInternet or Local, counts as not
            // connected.
            _isConnected = Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        public void CheckForInternetConnection()
        {
            _isConnected = Connectivity.NetworkAccess == NetworkAccess.Internet;
        }
    }
}
