// Stand-in for the Android device under MAUI Essentials: the platform pieces MAUI would install on a
// phone (preferences, secure storage, connectivity, position, app info, display, files, vibration).
// Settings come from environment variables, named in the README.
using System.Text.Json;
using Microsoft.Maui.Devices.Sensors;

namespace DORLALIA.Host;

/// <summary>Preferences kept as JSON text in one file of the data folder.</summary>
sealed class FilePreferences(string path) : IPreferences
{
    readonly Dictionary<string, string> _values = File.Exists(path)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new();

    static string Key(string key, string sharedName) => $"{sharedName}|{key}";
    void Save() => File.WriteAllText(path, JsonSerializer.Serialize(_values));

    public bool ContainsKey(string key, string sharedName = null) => _values.ContainsKey(Key(key, sharedName));
    public void Remove(string key, string sharedName = null) { _values.Remove(Key(key, sharedName)); Save(); }
    public void Clear(string sharedName = null)
    {
        foreach (var key in _values.Keys.Where(k => k.StartsWith($"{sharedName}|")).ToList())
            _values.Remove(key);
        Save();
    }
    /// <summary>
    /// Any T is stored as JSON text here, while MAUI's Preferences accepts only its supported
    /// primitive types and throws NotSupportedException for any other type.
    /// </summary>
    public void Set<T>(string key, T value, string sharedName = null) { _values[Key(key, sharedName)] = JsonSerializer.Serialize(value); Save(); }
    public T Get<T>(string key, T defaultValue, string sharedName = null) =>
        _values.TryGetValue(Key(key, sharedName), out var text) ? JsonSerializer.Deserialize<T>(text) : defaultValue;
}

/// <summary>The device's secure storage (on Android, encrypted with a key of the keystore): values in their own file of the data folder.</summary>
sealed class HostSecureStorage(string path) : ISecureStorage
{
    readonly FilePreferences _store = new(path);

    public Task<string> GetAsync(string key) => Task.FromResult(_store.Get<string>(key, null));
    public Task SetAsync(string key, string value) { _store.Set(key, value); return Task.CompletedTask; }
    public bool Remove(string key) { var had = _store.ContainsKey(key); _store.Remove(key); return had; }
    public void RemoveAll() => _store.Clear();
}

/// <summary>The network: HOST_NETWORK (Internet, None, ...) at start, switched by the host.</summary>
public sealed class HostConnectivity : IConnectivity
{
    public NetworkAccess NetworkAccess { get; private set; } =
        Enum.Parse<NetworkAccess>(Environment.GetEnvironmentVariable("HOST_NETWORK") ?? "Internet", true);
    /// <summary>
    /// Always reports Wi-Fi, even when NetworkAccess is None, whereas MAUI reports the device's
    /// actual connection profiles.
    /// </summary>
    public IEnumerable<ConnectionProfile> ConnectionProfiles => [ConnectionProfile.WiFi];
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

    public void Set(NetworkAccess access)
    {
        NetworkAccess = access;
        ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(access, ConnectionProfiles));
    }
}

/// <summary>The GPS: the position HOST_LOCATION ("latitude,longitude") at start, moved by the host.</summary>
public sealed class HostGeolocation : IGeolocation
{
    public Location Position { get; set; } = Parse(Environment.GetEnvironmentVariable("HOST_LOCATION") ?? "48.8584,2.2945");

    public static Location Parse(string text)
    {
        var parts = text.Split(',');
        return new Location(double.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture),
                            double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
    }

    public Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Position);
    /// <summary>
    /// The request's accuracy and timeout and the cancellation token are ignored, and the fixed
    /// position returns at once, unlike MAUI, which queries the device's location provider.
    /// </summary>
    public Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(Position);
    public bool IsListeningForeground => false;
    public bool IsEnabled => true;
    public event EventHandler<GeolocationLocationChangedEventArgs> LocationChanged;
    public event EventHandler<GeolocationListeningFailedEventArgs> ListeningFailed;
    /// <summary>
    /// Foreground listening never starts in this stub, so LocationChanged is never raised, unlike
    /// MAUI on a device with a working location provider.
    /// </summary>
    public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request) => Task.FromResult(false);
    public void StopListeningForeground() { }
}

sealed class HostAppInfo(Action<string> print) : IAppInfo
{
    public string PackageName => "com.sampleco.appname";
    public string Name => "DORLALIA";
    public string VersionString => "1.0";
    public Version Version => new(1, 0);
    public string BuildString => "1";
    public void ShowSettingsUI() => print("[settings] the app's settings page opens");
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
}

sealed class HostDeviceInfo : IDeviceInfo
{
    public string Model => "Host";
    public string Manufacturer => "Host";
    public string Name => "Host";
    public string VersionString => "14";
    public Version Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Physical;
}

sealed class HostDisplay : IDeviceDisplay
{
    public bool KeepScreenOn { get; set; }
    public DisplayInfo MainDisplayInfo { get; } = new(1080, 2340, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
    public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged;
}

/// <summary>App data in the data folder; the app's packaged files beside the host's program.</summary>
sealed class HostFileSystem(string dataFolder) : IFileSystem
{
    public string CacheDirectory => Path.Combine(dataFolder, "cache");
    public string AppDataDirectory => dataFolder;
    public Task<Stream> OpenAppPackageFileAsync(string filename) =>
        Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));
    public Task<bool> AppPackageFileExistsAsync(string filename) =>
        Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
}

sealed class HostVibration(Action<string> print) : IVibration
{
    public bool IsSupported => true;
    public void Vibrate() => Vibrate(TimeSpan.FromMilliseconds(500));
    public void Vibrate(TimeSpan duration) => print($"[vibrate] {duration.TotalMilliseconds:0} ms");
    public void Cancel() { }
}

sealed class HostPhoneDialer(Action<string> print) : IPhoneDialer
{
    public bool IsSupported => true;
    public void Open(string number) => print($"[dial] {number}");
}

/// <summary>
/// The phone's browser for a sign-in: follows the start URL's redirects until one reaches the app's
/// callback and returns that callback's parameters; a user who closes the browser cancels it.
/// </summary>
sealed class HostWebAuthenticator(Func<bool> userCloses, Action<string> print) : IWebAuthenticator
{
    public Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions options) => AuthenticateAsync(options, default);

    public async Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions options, CancellationToken cancellationToken)
    {
        print($"[browser] {options.Url.GetLeftPart(UriPartial.Path)}");
        using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        var url = options.Url;
        while (!userCloses() && !url.ToString().StartsWith(options.CallbackUrl.ToString()))
        {
            var response = await client.GetAsync(url, cancellationToken);
            // A response without a redirect ends the loop and counts as a cancelled sign-in, where
            // a real browser would show that page and wait for the user.
            if (response.Headers.Location == null) break;
            url = new Uri(url, response.Headers.Location);
        }
        if (userCloses() || !url.ToString().StartsWith(options.CallbackUrl.ToString()))
        {
            print("[browser] closed");
            throw new TaskCanceledException();
        }
        return new WebAuthenticatorResult(url);
    }
}
