// Stand-in for the Plugin.Maui.Biometric package, which no registry here serves. Only the members the
// app calls, written from those calls. The sensor is a device: the platform (here the host) installs it
// in Sensor; without one, or when the device has no sensor, every request answers NotAvailable.
namespace Plugin.Maui.Biometric
{
    public enum BiometricResponseStatus { Success, Failure, NotAvailable }

    public class AuthenticationRequest
    {
        public string Title { get; set; }
        public string NegativeText { get; set; }
    }

    public class AuthenticationResponse
    {
        public BiometricResponseStatus Status { get; init; }
    }

    public interface IBiometric
    {
        Task<AuthenticationResponse> AuthenticateAsync(AuthenticationRequest request, CancellationToken token = default);
    }

    public sealed class BiometricAuthenticationService : IBiometric
    {
        public static IBiometric Default { get; } = new BiometricAuthenticationService();

        /// <summary>The device's sensor: shows the request and tells whether the finger was accepted (null: no sensor).</summary>
        public static Func<AuthenticationRequest, bool?> Sensor { get; set; }

        public Task<AuthenticationResponse> AuthenticateAsync(AuthenticationRequest request, CancellationToken token = default)
        {
            var status = Sensor?.Invoke(request) switch
            {
                true => BiometricResponseStatus.Success,
                false => BiometricResponseStatus.Failure,
                null => BiometricResponseStatus.NotAvailable
            };
            return Task.FromResult(new AuthenticationResponse { Status = status });
        }
    }
}
