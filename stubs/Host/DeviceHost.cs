// Stand-in for the Android device and MAUI's Android platform. It installs what the platform would
// (dispatcher, main thread, essentials, permissions, alerts, toasts, popups, camera), builds the app with the
// app's own MauiProgram.CreateMauiApp(), opens its window as Android does, and offers what a user does
// on the screen: read it, tap, type, scan, answer an alert, go back.
using System.Collections.Concurrent;
using System.Reflection;
using CommunityToolkit.Maui.Alerts;
using HarmonyLib;
using Mopups.Services;
using Plugin.Maui.Biometric;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;
using ZXing.Net.Maui.Controls;

namespace DORLALIA.Host;

public sealed class DeviceHost
{
    public record Alert(string Title, string Message, string Accept, string Cancel);

    static readonly UiLoop Ui = new();
    static DeviceHost _current;

    readonly Action<string> _print;
    readonly BlockingCollection<(Alert Alert, TaskCompletionSource<bool> Answer)> _alerts = new();
    Window _window;
    IMauiContext _windowContext;

    public HostConnectivity Network { get; } = new();
    public HostGeolocation Gps { get; } = new();

    /// <summary>The user's answer to every permission: HOST_PERMISSIONS "denied", else granted.</summary>
    public bool PermissionsGranted { get; set; } = Environment.GetEnvironmentVariable("HOST_PERMISSIONS") != "denied";

    /// <summary>The user closes the browser of a sign-in: HOST_BROWSER "close".</summary>
    public bool BrowserClosed { get; set; } = Environment.GetEnvironmentVariable("HOST_BROWSER") == "close";

    /// <summary>The fingerprint sensor: HOST_BIOMETRIC "accept" or "refuse"; without it the device has none.</summary>
    public bool? FingerAccepted { get; set; } = Environment.GetEnvironmentVariable("HOST_BIOMETRIC") switch
    {
        "accept" => true,
        "refuse" => false,
        _ => null
    };
    public string DataFolder { get; }

    public DeviceHost(string dataFolder, Action<string> print)
    {
        DataFolder = dataFolder;
        _print = print;
    }

    /// <summary>Installs the platform and opens the app on its first page.</summary>
    public void Start()
    {
        Directory.CreateDirectory(DataFolder);
        _current = this;
        InstallPlatform();
        Run(() =>
        {
            var mauiApp = MauiProgram.CreateMauiApp();
            var app = mauiApp.Services.GetRequiredService<IApplication>();
            IPlatformApplication.Current = new PlatformApp(mauiApp.Services, app);
            ((Application)app).Handler = new StubHandler(new MauiContext(mauiApp.Services));
            var windowContext = new MauiContext(mauiApp.Services.CreateScope().ServiceProvider);
            _window = (Window)app.CreateWindow(new ActivationState(windowContext));
            _window.Handler = new StubHandler(windowContext);
            _windowContext = windowContext;
            _window.DescendantAdded += (s, e) => { if (e.Element is VisualElement v) v.Handler ??= new StubHandler(windowContext); };
            _window.Page.Handler = new StubHandler(windowContext);
            Shell.Current.Navigated += (s, e) => _print($"[page] {Shell.Current.CurrentPage.GetType().Name}");
            ((IShellContentController)Shell.Current.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
            ((IWindow)_window).Created();
            ((IWindow)_window).Activated();
            return Task.CompletedTask;
        });
    }

    void InstallPlatform()
    {
        DispatcherProvider.SetCurrent(Ui);
        typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic)
            .Invoke(null, [(Func<bool>)(() => Ui.IsUiThread), (Action<Action>)(a => Ui.Dispatch(a))]);
        SetImpl<IPreferences>(typeof(Preferences), new FilePreferences(Path.Combine(DataFolder, "preferences.json")));
        SetImpl<ISecureStorage>(typeof(SecureStorage), new HostSecureStorage(Path.Combine(DataFolder, "secure-storage.json")));
        SetImpl<IConnectivity>(typeof(Connectivity), Network);
        SetImpl<IGeolocation>(typeof(Geolocation), Gps);
        SetImpl<IAppInfo>(typeof(AppInfo), new HostAppInfo(_print));
        SetImpl<IDeviceInfo>(typeof(DeviceInfo), new HostDeviceInfo());
        SetImpl<IDeviceDisplay>(typeof(DeviceDisplay), new HostDisplay());
        SetImpl<IFileSystem>(typeof(FileSystem), new HostFileSystem(DataFolder));
        SetImpl<IVibration>(typeof(Vibration), new HostVibration(_print));
        SetImpl<IPhoneDialer>(typeof(PhoneDialer), new HostPhoneDialer(_print));
        SetImpl<IWebAuthenticator>(typeof(WebAuthenticator), new HostWebAuthenticator(() => BrowserClosed, _print));
        BiometricAuthenticationService.Sensor = request =>
        {
            _print($"[biometric] {request.Title}: {FingerAccepted switch { true => "finger accepted", false => "finger refused", null => "no sensor" }}");
            return FingerAccepted;
        };
        PatchOnce();
    }

    static void SetImpl<T>(Type facade, T implementation) => facade
        .GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
        .Single(m => m.Name is "SetDefault" or "SetCurrent" && m.GetParameters()[0].ParameterType == typeof(T))
        .Invoke(null, [implementation]);

    static bool _patched;

    /// <summary>What the platform answers that MAUI has no hook for: permissions, the alert service, toasts and popups.</summary>
    static void PatchOnce()
    {
        if (_patched) return;
        _patched = true;
        var harmony = new Harmony("DORLALIA.Host");
        void Prefix(Type type, string method, string prefix) =>
            harmony.Patch(type.GetMethod(method), prefix: new HarmonyMethod(typeof(DeviceHost), prefix));
        var permission = typeof(Permissions.BasePlatformPermission);
        Prefix(permission, nameof(Permissions.BasePlatformPermission.CheckStatusAsync), nameof(PermissionAnswer));
        Prefix(permission, nameof(Permissions.BasePlatformPermission.RequestAsync), nameof(PermissionAnswer));
        Prefix(permission, nameof(Permissions.BasePlatformPermission.ShouldShowRationale), nameof(NoRationale));
        Prefix(permission, nameof(Permissions.BasePlatformPermission.EnsureDeclared), nameof(Skip));
        Prefix(typeof(MauiAppBuilder), nameof(MauiAppBuilder.Build), nameof(AddPlatformServices));
        Toast.Displayed += (text, duration) => _current._print($"[toast] {text}");
        MopupService.Instance.Pushed += (s, popup) => { _current.EnsureHandlers(popup); _current._print($"[popup] {popup.GetType().Name}"); };
        MopupService.Instance.Popped += (s, popup) => _current._print($"[popup closed] {popup.GetType().Name}");
    }

    static bool PermissionAnswer(ref Task<PermissionStatus> __result)
    {
        __result = Task.FromResult(_current.PermissionsGranted ? PermissionStatus.Granted : PermissionStatus.Denied);
        return false;
    }
    static bool NoRationale(ref bool __result) { __result = false; return false; }
    static bool Skip() => false;

    static void AddPlatformServices(MauiAppBuilder __instance) =>
        __instance.Services.AddKeyedSingleton<Func<Page, AlertArguments, Task<bool>>>("Microsoft.Maui.Controls.DisplayAlert",
            (s, k) => (page, arguments) => _current.ShowAlert(new Alert(arguments.Title, arguments.Message, arguments.Accept, arguments.Cancel)));

    Task<bool> ShowAlert(Alert alert)
    {
        _print($"[alert] {alert.Title}: {alert.Message} [{string.Join("/", new[] { alert.Accept, alert.Cancel }.Where(b => b != null))}]");
        var answer = new TaskCompletionSource<bool>();
        _alerts.Add((alert, answer));
        return answer.Task;
    }

    /// <summary>Answers the oldest open alert (waiting for one up to the timeout); returns it, or null.</summary>
    public Alert AnswerAlert(bool accept, int timeoutMs = 5000)
    {
        if (!_alerts.TryTake(out var pending, timeoutMs))
            return null;
        Ui.Dispatch(() => pending.Answer.SetResult(accept));
        return pending.Alert;
    }

    public bool AlertOpen => _alerts.Count > 0;

    /// <summary>An exception the app did not catch: on the phone the app would stop.</summary>
    internal static void Crash(Exception ex) => _current?._print($"[app error] {ex}");

    // ---------------------------------------------------------------- the screen

    /// <summary>The page on top: the last popup, else the last modal page, else the shell's page.</summary>
    public Page TopPage => MopupService.Instance.PopupStack.LastOrDefault()
        ?? (_window.Navigation.ModalStack.Count > 0 ? _window.Navigation.ModalStack[^1] : Shell.Current.CurrentPage);

    /// <summary>Popups are drawn outside the window's tree, so their elements get handlers here.</summary>
    void EnsureHandlers(Element root)
    {
        foreach (var element in root.GetVisualTreeDescendants().OfType<VisualElement>())
            element.Handler ??= new StubHandler(_windowContext);
    }

    /// <summary>Runs f on the UI thread and waits for it.</summary>
    public T OnUi<T>(Func<T> f)
    {
        T result = default;
        Run(() => { result = f(); return Task.CompletedTask; });
        return result;
    }

    public void Run(Func<Task> f) => Ui.Run(f);

    IEnumerable<Element> Visible()
    {
        var top = TopPage;
        EnsureHandlers(top);
        return top.GetVisualTreeDescendants().OfType<Element>().Where(e => e is not VisualElement v || IsShown(v, top));
    }

    static bool IsShown(VisualElement element, Page top)
    {
        for (Element e = element; e != null && e != top.Parent; e = e.Parent)
            if (e is VisualElement v && !v.IsVisible) return false;
        return true;
    }

    /// <summary>The top page's visible texts: labels, buttons, entries.</summary>
    public List<string> Show() => OnUi(() =>
    {
        var lines = new List<string> { $"== {TopPage.GetType().Name} ==" };
        int entry = 0;
        foreach (var element in Visible())
        {
            switch (element)
            {
                case Label l when !string.IsNullOrEmpty(l.Text): lines.Add($"  {l.Text}"); break;
                case Button b: lines.Add($"  [{b.Text}]{(b.IsEnabled ? "" : " (disabled)")}"); break;
                case Entry or SearchBar:
                    var input = (InputView)element;
                    lines.Add($"  entry {++entry}: {input.Text}{(string.IsNullOrEmpty(input.Text) ? "(" + input.Placeholder + ")" : "")}");
                    break;
                case ListView list: lines.AddRange(Rows(list).Select(row => $"  > {string.Join(" | ", row.Texts)}")); break;
            }
        }
        return lines;
    });

    /// <summary>A list's rows as the platform draws them: each item in the list's template.</summary>
    static IEnumerable<(object Item, List<string> Texts)> Rows(ListView list)
    {
        foreach (var item in list.ItemsSource ?? Array.Empty<object>())
        {
            var cell = (ViewCell)list.ItemTemplate.CreateContent();
            cell.BindingContext = item;
            yield return (item, cell.View.GetVisualTreeDescendants().OfType<Label>()
                .Select(l => l.Text).Where(t => !string.IsNullOrEmpty(t)).ToList());
        }
    }

    /// <summary>Taps the visible button, tappable label or list row that shows the text; false when there is none.</summary>
    public bool Tap(string text) => OnUi(() =>
    {
        var visible = Visible().ToList();
        if (visible.OfType<Button>().FirstOrDefault(b => b.Text == text && b.IsEnabled) is { } button)
        {
            button.SendClicked();
            return true;
        }
        // A label that shows the text and is tapped through its own or a surrounding tap recognizer.
        var label = visible.OfType<Label>().FirstOrDefault(l => l.Text == text);
        for (Element e = label; e is View view; e = e.Parent)
            if (view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is { } recognizer)
            {
                typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(recognizer, [view, null]);
                return true;
            }
        foreach (var list in visible.OfType<ListView>())
            foreach (var row in Rows(list).Where(r => r.Texts.Contains(text)))
            {
                list.SelectedItem = row.Item;
                return true;
            }
        return false;
    });

    /// <summary>Types the text into the n-th visible entry or search box (from 1); false when there is none.</summary>
    public bool Type(int n, string text) => OnUi(() =>
    {
        var entry = Visible().OfType<InputView>().Where(v => v is Entry or SearchBar).Skip(n - 1).FirstOrDefault();
        if (entry != null) entry.Text = text;
        return entry != null;
    });

    /// <summary>Shows the text to the camera; false when no camera view on screen is reading.</summary>
    public bool Scan(string text) => OnUi(() =>
        Visible().OfType<CameraBarcodeReaderView>().FirstOrDefault()?.OnCodeSeen(text) ?? false);

    /// <summary>The device's back button: the top popup's first, then the window's; false when the app would close.</summary>
    public bool Back() => OnUi(() =>
    {
        if (MopupService.Instance.PopupStack.LastOrDefault() is { } popup)
        {
            if (!popup.SendBackButtonPressed())
                MopupService.Instance.RemovePageAsync(popup);
            return true;
        }
        return ((IWindow)_window).BackButtonClicked();
    });

    /// <summary>Waits until the condition, read on the UI thread, holds.</summary>
    public bool WaitUntil(Func<bool> condition, int timeoutMs = 10000)
    {
        var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
        while (!OnUi(condition))
        {
            if (DateTime.UtcNow > end) return false;
            Thread.Sleep(50);
        }
        return true;
    }

    sealed class PlatformApp(IServiceProvider services, IApplication application) : IPlatformApplication
    {
        public IServiceProvider Services => services;
        public IApplication Application => application;
    }
}

/// <summary>One UI thread that is the dispatcher and the SynchronizationContext.</summary>
sealed class UiLoop : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<Action> _queue = new();
    readonly Thread _thread;

    public UiLoop()
    {
        _thread = new Thread(() =>
        {
            SetSynchronizationContext(this);
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception ex) { DeviceHost.Crash(ex); }
            }
        }) { Name = "UI", IsBackground = true };
        _thread.Start();
    }

    public bool IsUiThread => Thread.CurrentThread == _thread;
    public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));
    public bool IsDispatchRequired => !IsUiThread;
    public bool Dispatch(Action action) { _queue.Add(action); return true; }
    public bool DispatchDelayed(TimeSpan delay, Action action) { Task.Delay(delay).ContinueWith(_ => _queue.Add(action)); return true; }
    public IDispatcherTimer CreateTimer() => new UiTimer(this);
    public IDispatcher GetForCurrentThread() => this;

    public void Run(Func<Task> f)
    {
        if (IsUiThread)
        {
            f().GetAwaiter().GetResult();
            return;
        }
        // A plain action, not an async one, so what f sets on the thread (its culture) stays set.
        var done = new TaskCompletionSource();
        Dispatch(() =>
        {
            try { f().ContinueWith(t => { if (t.IsFaulted) done.SetException(t.Exception.InnerException); else done.SetResult(); }); }
            catch (Exception e) { done.SetException(e); }
        });
        done.Task.GetAwaiter().GetResult();
    }
}

sealed class UiTimer(UiLoop ui) : IDispatcherTimer
{
    Timer _timer;
    public TimeSpan Interval { get; set; }
    public bool IsRepeating { get; set; } = true;
    public bool IsRunning => _timer != null;
    public event EventHandler Tick;
    public void Start() => _timer ??= new Timer(_ => ui.Dispatch(() => { if (!IsRepeating) Stop(); Tick?.Invoke(this, EventArgs.Empty); }),
                                                null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
    public void Stop() { _timer?.Dispose(); _timer = null; }
}

/// <summary>A handler with no native view: gives elements a MauiContext and marks them as shown.</summary>
sealed class StubHandler(IMauiContext context) : IViewHandler
{
    public IElement VirtualView { get; private set; }
    IView IViewHandler.VirtualView => VirtualView as IView;
    public IMauiContext MauiContext => context;
    public object PlatformView => null;
    public object ContainerView => null;
    public bool HasContainer { get; set; }
    public void SetMauiContext(IMauiContext mauiContext) { }
    public void SetVirtualView(IElement view) => VirtualView = view;
    public void UpdateValue(string property) { }
    /// <summary>The platform answers focus requests: one view at a time takes the focus, and gives it back when asked.</summary>
    public void Invoke(string command, object args)
    {
        if (command is not (nameof(IView.Focus) or nameof(IView.Unfocus)) || VirtualView is not IView view) return;
        if (_focused != null) _focused.IsFocused = false;
        _focused = command == nameof(IView.Focus) ? view : null;
        view.IsFocused = _focused != null;
        (args as FocusRequest)?.TrySetResult(true);
    }
    static IView _focused;
    public void DisconnectHandler() { }
    public Size GetDesiredSize(double widthConstraint, double heightConstraint) => new(widthConstraint, heightConstraint);
    public void PlatformArrange(Rect frame) { }
}
