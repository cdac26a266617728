/*
 * Gives services a shared messenger, an HTTP requester and a connectivity flag. The flag starts
 * from the current network state and is refreshed by the connectivity-changed event.
 */
using Xamarin.Essentials;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.Http;

namespace DORLALIA.Services.Base
{
    public class BaseService
    {
        protected static AppMessenger _messenger => App.Messenger;
        protected bool _isConnected { get; set; }
        protected HttpRequester _httpRequester = new HttpRequester();

        public BaseService()
        {
            _isConnected = (Connectivity.NetworkAccess == NetworkAccess.Internet);
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        protected virtual void Connectivity_ConnectivityChanged(object s, ConnectivityChangedEventArgs e)
        {
            // Only full internet access counts as connected; local or constrained access sets the
            // flag to false.
            _isConnected = (e.NetworkAccess == NetworkAccess.Internet);
        }
    }
}
