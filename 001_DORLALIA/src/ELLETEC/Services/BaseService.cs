/*
 * Gives derived services the shared messenger, the connection flag and an HTTP requester resolved
 * from App when the service is constructed. Logout hands off to App.Logout.
 */
using DORLALIA;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Services;

namespace ELLETEC.Services;

public class BaseService : IBaseService
{
    protected IAppMessenger _messenger => AppMessenger.Shared;
    protected bool _isConnected => App.IsConnected;

    protected IHttpRequester _httpRequester = App.Resolve<IHttpRequester>();

    public BaseService()
    {

    }

    public async void Logout()
    {
        await App.Logout();
    }
}
