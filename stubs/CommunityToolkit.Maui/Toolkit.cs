// Stand-in for the CommunityToolkit.Maui packages (CommunityToolkit.Maui, .Core, .Markup), which no
// registry here serves. Only the members the app calls, written from those calls. A toast is handed
// to the device's display through Toast.Displayed, which the platform (here the host) shows.
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        /// <summary>
        /// These return the builder unchanged. The real toolkit extensions register the toolkit's
        /// handlers and services here.
        /// </summary>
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
namespace CommunityToolkit.Maui.Views
{
    /// <summary>A bordered circle showing a person's initials or picture.</summary>
    public class AvatarView : Border
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(AvatarView), null,
            propertyChanged: (b, o, n) => ((AvatarView)b).Stroke = (Color)n);
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(AvatarView), 1.0,
            propertyChanged: (b, o, n) => ((AvatarView)b).StrokeThickness = (double)n);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(AvatarView), new CornerRadius(24),
            propertyChanged: (b, o, n) => ((AvatarView)b).StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = (CornerRadius)n });
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(AvatarView), "?",
            propertyChanged: (b, o, n) => ((AvatarView)b)._label.Text = (string)n);

        readonly Label _label = new() { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };

        public AvatarView() => Content = _label;

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public double BorderWidth { get => (double)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    }
}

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

        /// <summary>
        /// textSize is ignored in this stub. The real Toast.Make applies it as the toast's text
        /// size.
        /// </summary>
        public static IToast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14) =>
            new Toast { Text = message, Duration = duration };

        public Task Show(CancellationToken token = default)
        {
            Displayed?.Invoke(Text, Duration);
            return Task.CompletedTask;
        }
    }
}
