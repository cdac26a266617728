#if ANDROID
using Android.Views.InputMethods;
#endif
using Autofac;
using CommunityToolkit.Maui.Markup;
using DORLALIA.DeviceDB.DBAdmin.Entities;
using DORLALIA.DeviceDB.DBServices;
using static DORLALIA.DeviceDB.LocalTables;
using DORLALIA.Helpers.APIEndpoints;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.AppMessaging.Messages;
using DORLALIA.Helpers.AppMessaging.Messages.Common;
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Events;
using DORLALIA.Helpers.Notifications;
using DORLALIA.Models.Location;
using DORLALIA.Resources.Localization;
using DORLALIA.Services;
using DORLALIA.Services.AutoUpload;
using DORLALIA.Services.DevicePermissions;
using DORLALIA.Services.Geolocator;
using DORLALIA.Services.Incident;
using DORLALIA.Services.Locations;
using DORLALIA.Services.Login;
using DORLALIA.Services.Person;
using DORLALIA.Services.ReportIn;
using System.Globalization;
using IContainer = Autofac.IContainer;

namespace DORLALIA;

  public partial class App : Application
  {

    #region Public Static Properties

    public static bool IsSSO { get; set; } = true;

    public static string ClientCodeLogin { get; set; } = string.Empty;
    public static bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;
    public static string AccessToken { get; set; } = "";
    public static string ClientCode { get; set; } = "";
    public static LocationModel Location { get; set; } = null;
    /// <summary>
    /// Any failure is swallowed, including Shell.Current being null before the shell exists. The
    /// caller never sees an error.
    /// </summary>
    public static async Task DisplayAlert(string title, string message, string okButton = "OK")
    {
      try
      {
        await Task.Delay(1);
        await Shell.Current.DisplayAlertAsync(title, message, okButton);
      }
      catch (Exception x)
      {

      }
    }

    public static async Task<bool> DisplayMessagePopup(string title, string message, string okCaption, string cancelCaption)
    {
      bool result = false;
      try
      {
        await Task.Delay(1);
        result = await Shell.Current.DisplayAlertAsync(title, message, okCaption, cancelCaption);
      }
      catch (Exception x)
      {

      }
      // This is false both when the user picks cancel and when the alert could not be shown.
      return result;
    }
     
    public static async Task DisplayMainMenu()
    {
      await Shell.Current.GoToAsync($"//MainPage");
    }

    public static async Task Logout()
    {
      await DisplayMainMenu();

    }

    public static Window ParentWindow()
    {
      // This returns null when there is no application or no window yet.
      return Current?.Windows.FirstOrDefault();
    }

    public static Page CurrentPage()
    {
      return Shell.Current.CurrentPage;
    }

    public static void HideVirtualKeyboard()
    {
#if ANDROID
      try
      {
        var context = Microsoft
                        .Maui
                        .ApplicationModel
                        .Platform.AppContext;
        var imm = (InputMethodManager)context.GetSystemService(Android.Content.Context.InputMethodService);
        if (imm != null)
        {
          var activity = Microsoft
                            .Maui
                            .ApplicationModel
                            .Platform.CurrentActivity;
          if (activity != null)
            imm.HideSoftInputFromWindow(activity.CurrentFocus?.WindowToken, HideSoftInputFlags.None);
          activity?.Window?.DecorView.ClearFocus();
        }
      }
      catch { }
#endif
    }

    static bool _isSoftKeyboardOpen = false;

    public static IContainer Container { get; private set; }

    /// <summary>
    /// Container is null until RegisterServices runs in the constructor, so resolving before then
    /// throws.
    /// </summary>
    public static T Resolve<T>() => Container.Resolve<T>();

    public static T Resolve<T>(NamedParameter p) => Container.Resolve<T>(p);

    #endregion

    #region Public Properties

    public static IAppMessenger Messenger { get; private set; }

    public static LocalDB DB { get; private set; }

    public static AutoUploadService UploadManager { get; private set; }

    public static bool IsiOSDevice => DeviceInfo.Platform == DevicePlatform.iOS;

    public static bool IsAndroidDevice => DeviceInfo.Platform == DevicePlatform.Android;

    public static bool IsTabletDevice => DeviceInfo.Idiom == DeviceIdiom.Tablet;

    public static bool IsPhoneDevice => DeviceInfo.Idiom == DeviceIdiom.Phone;

    public static bool IsDarkTheme
    {
      get
      {
        // With no application, dark is false and light is true, so the two flags never disagree.
        if (App.Current == null) return false;
        var requestedTheme = App.Current.RequestedTheme;
        return requestedTheme == AppTheme.Dark;
      }
    }

    public static bool IsLightTheme
    {
      get
      {
        if (App.Current == null) return true;
        var requestedTheme = App.Current.RequestedTheme;
        // An unspecified theme counts as light.
        return requestedTheme == AppTheme.Unspecified || requestedTheme == AppTheme.Light;
      }
    }

    public static bool IsSoftKeyboardOpen
    {
      get
      {
#if ANDROID
        try
        {
          // Any failure, such as a null current activity, is reported as the keyboard being
          // closed.
          var imm = (InputMethodManager)Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.GetSystemService("input_method");
          return imm.IsAcceptingText;
        }
        catch (Exception E)
        {
          return false;
        }
#else
        return false;
#endif
      }
    }

    #endregion

    #region .ctor

    public App()
    {
      APIEndpoint.ClientDomain = AppSettings.CurrentDomain;
      InitializeComponent();
      RegisterServices();
      RequestedThemeChanged += App_RequestedThemeChanged;
      // Messenger must be assigned before SetLanguage runs below, because SetLanguage sends the
      // locale-changed notification through it.
      Messenger = AppMessenger.Shared;
      UploadManager = new AutoUploadService();

      var builder = MauiApp.CreateBuilder();
      builder
        .UseMauiApp<App>()
        .UseMauiCommunityToolkitMarkup();

      DB = new LocalDB("reportin.db");

      SetLanguage();

      // The database is wired up before the log handler is attached, so errors reported through
      // Notify can already be saved to the local log.
      LocalDBBase.WireUpDatabase(App.DB);
      Notify.OnDisplayAlert += async (object sender, DisplayAlertArgs e) =>
      {
        await App.DisplayAlert(e.Title, e.Message, e.OkButtonText);
      };

      Notify.OnLogError += (object sender, LogErrorArgs e) =>
      {
        // When an exception is present, its HResult becomes the status and its message replaces
        // e.Message. Otherwise the status is 0 and e.Message is stored.
        if (e.Error != null)
          LogEntries.Save(new LogEntry()
          {
            LogDateTime = e.LogDateTime,
            LogLevel = e.LogLevel,
            Status = e.Error.HResult,
            MessageText = e.Error.Message,
            MemberName = e.Method,
            SourceFilePath = e.File
          });
        else
          LogEntries.Save(new LogEntry()
          {
            LogDateTime = e.LogDateTime,
            LogLevel = e.LogLevel,
            Status = 0,
            MessageText = e.Message,
            MemberName = e.Method,
            SourceFilePath = e.File
          });
      };
    }

    #endregion

    #region Methods

    protected override Window CreateWindow(IActivationState activationState)
    {
      // Each window created gets its own new AppShell.
      return new Window(new AppShell());
    }



    void App_RequestedThemeChanged(object sender, AppThemeChangedEventArgs e)
    {
      if (e.RequestedTheme == AppTheme.Dark)
      {
      }
      else
      {
      }
    }

    void SetLanguage()
    {
      // The device language is checked only while no code is saved. Once a code is stored, later
      // device language changes have no effect.
      if (string.IsNullOrEmpty(AppSettings.LocalizationCode))
      {
        //Get device preferred language and check if supported by the app
        string deviceCode = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
        // A device language that is not in SupportedLocalizationCodes falls back to the default
        // code.
        int supportedIndex = Array.IndexOf(AppConstants.SupportedLocalizationCodes, deviceCode);
        if (supportedIndex > -1)
        {
          AppSettings.LocalizationCode = deviceCode;
        }
        else //Use default
        {
          AppSettings.LocalizationCode = AppConstants.DefaultLocalizationCode;
        }
      }


      AppStrings.Culture = new CultureInfo(AppSettings.LocalizationCode);
      CultureInfo.CurrentUICulture = AppStrings.Culture;
      Thread.CurrentThread.CurrentUICulture = AppStrings.Culture;
      Thread.CurrentThread.CurrentCulture = AppStrings.Culture;
      // This is sent after every culture is set, so listeners reload strings in the new language.
      Messenger.Send(new LocaleChangedNotification(), this);
    }

    void RegisterServices()
    {
      var builder = new ContainerBuilder();

      // With Autofac's default lifetime, each Resolve creates a new instance. This includes
      // AutoUploadService, which is separate from UploadManager.
      builder.RegisterType<AutoUploadService>().As<IAutoUploadService>();

      builder.RegisterType<DevicePermissionService>().As<IDevicePermissionService>();

      builder.RegisterType<HttpRequester>().As<IHttpRequester>();

      builder.RegisterType<GeolocatorService>().As<IGeolocatorService>();

      builder.RegisterType<IncidentService>().As<IIncidentService>();

      builder.RegisterType<LoginService>().As<ILoginService>();

      builder.RegisterType<PersonService>().As<IPersonService>();

      builder.RegisterType<ReportInService>().As<IReportInService>();

      builder.RegisterType<LocationService>().As<ILocationService>();

      Container = builder.Build();
    }

    #endregion

  }
