// Stand-in for the Mopups package (not served by any registry here). Only the members the app
// calls, written from those calls. A pushed popup is shown as a modal page of the app's window.
using Mopups.Animations.Base;
using Mopups.Enums;
using Mopups.Pages;

namespace Mopups.Constants { internal static class Namespace { } }

namespace Mopups.Hosting
{
    public static class AppHostBuilderExtensions
    {
        /// <summary>On a phone this hooks the popup layer into the platform; here the host draws popups.</summary>
        public static MauiAppBuilder ConfigureMopups(this MauiAppBuilder builder) => builder;
    }
}

namespace Mopups.Enums
{
    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }
}

namespace Mopups.Animations.Base
{
    public interface IPopupAnimation { }
}

namespace Mopups.Animations
{
    public class ScaleAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
    }
}

namespace Mopups.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
        public bool HasKeyboardOffset { get; set; } = true;
        public bool HasSystemPadding { get; set; } = true;
        public bool IsAnimationEnabled { get; set; } = true;
        public IPopupAnimation Animation { get; set; }

        public event EventHandler BackgroundClicked;

        protected virtual void OnAppearingAnimationEnd() { }
        protected virtual Task OnAppearingAnimationEndAsync() => Task.CompletedTask;

        internal async Task Appear()
        {
            OnAppearing();
            OnAppearingAnimationEnd();
            await OnAppearingAnimationEndAsync();
        }

        internal void Disappear() => OnDisappearing();
    }
}

namespace Mopups.Services
{
    public interface IPopupNavigation
    {
        /// <summary>The popups on screen, the last on top.</summary>
        IReadOnlyList<PopupPage> PopupStack { get; }
        event EventHandler<PopupPage> Pushed;
        event EventHandler<PopupPage> Popped;
        Task PushAsync(PopupPage page, bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
        Task PopAllAsync(bool animate = true);
    }

    public static class MopupService
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigation();
    }

    /// <summary>
    /// Shows popups over the app's window, outside its navigation: a popup belongs to the window's
    /// page and the platform draws the stack on top of it.
    /// </summary>
    internal sealed class PopupNavigation : IPopupNavigation
    {
        readonly List<PopupPage> _stack = new();
        public IReadOnlyList<PopupPage> PopupStack => _stack;
        public event EventHandler<PopupPage> Pushed;
        public event EventHandler<PopupPage> Popped;

        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            page.Parent = Application.Current.Windows[0].Page;
            _stack.Add(page);
            Pushed?.Invoke(this, page);
            await page.Appear();
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (_stack.Remove(page))
            {
                page.Disappear();
                page.Parent = null;
                Popped?.Invoke(this, page);
            }
            return Task.CompletedTask;
        }

        public async Task PopAllAsync(bool animate = true)
        {
            foreach (var page in _stack.ToList())
                await RemovePageAsync(page, animate);
        }
    }
}
