// Stand-in for the CommunityToolkit.Maui packages (CommunityToolkit.Maui, .Core, .Markup), which no
// registry here serves. Only the members the app calls, written from those calls. A toast is handed
// to the device's display through Toast.Displayed, which the platform (here the host) shows.
namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
        public static MauiAppBuilder UseMauiCommunityToolkitCore(this MauiAppBuilder builder) => builder;
    }
}

namespace CommunityToolkit.Maui.Markup
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkitMarkup(this MauiAppBuilder builder) => builder;
    }
}

namespace CommunityToolkit.Maui.Core
{
    public enum ToastDuration { Short, Long }

    public class LongPressCompletedEventArgs : EventArgs { }

    public class TouchGestureCompletedEventArgs : EventArgs { }
}

namespace CommunityToolkit.Maui.Core.Extensions { internal static class Namespace { } }
namespace CommunityToolkit.Maui.Layouts { internal static class Namespace { } }
namespace CommunityToolkit.Maui.ApplicationModel { internal static class Namespace { } }
namespace CommunityToolkit.Maui.Views { internal static class Namespace { } }

namespace CommunityToolkit.Maui.Alerts
{
    using CommunityToolkit.Maui.Core;

    public interface IToast
    {
        Task Show(CancellationToken token = default);
    }

    public class Toast : IToast
    {
        /// <summary>The device's toast display: the platform shows each toast handed to it.</summary>
        public static event Action<string, ToastDuration> Displayed;

        public string Text { get; private init; }
        public ToastDuration Duration { get; private init; }

        public static IToast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14) =>
            new Toast { Text = message, Duration = duration };

        public Task Show(CancellationToken token = default)
        {
            Displayed?.Invoke(Text, Duration);
            return Task.CompletedTask;
        }
    }
}
