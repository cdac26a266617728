// Stand-in for the Plugin.Maui.Biometric package, which no registry here serves. Only the members the
// app calls, written from those calls. The sensor is a device: the platform (here the host) installs it
// in Sensor; without one every request answers NotAvailable.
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

        /// <summary>The device's sensor: shows the request and tells whether the finger was accepted.</summary>
        public static Func<AuthenticationRequest, bool> Sensor { get; set; }

        public Task<AuthenticationResponse> AuthenticateAsync(AuthenticationRequest request, CancellationToken token = default)
        {
            var status = Sensor == null ? BiometricResponseStatus.NotAvailable
                : Sensor(request) ? BiometricResponseStatus.Success : BiometricResponseStatus.Failure;
            return Task.FromResult(new AuthenticationResponse { Status = status });
        }
    }
}
