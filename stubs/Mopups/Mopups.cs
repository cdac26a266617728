// Stand-in for the Mopups package (not served by any registry here). Only the members the app
// calls, written from those calls. A pushed popup is shown as a modal page of the app's window.
using Mopups.Animations.Base;
using Mopups.Enums;
using Mopups.Pages;

namespace Mopups.Constants { internal static class Namespace { } }

namespace Mopups.Hosting { internal static class Namespace { } }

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

        internal async Task AppearingAnimationEnded()
        {
            OnAppearingAnimationEnd();
            await OnAppearingAnimationEndAsync();
        }
    }
}

namespace Mopups.Services
{
    public interface IPopupNavigation
    {
        Task PushAsync(PopupPage page, bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
        Task PopAllAsync(bool animate = true);
    }

    public static class MopupService
    {
        public static IPopupNavigation Instance { get; } = new ModalPopupNavigation();
    }

    /// <summary>Shows each popup as a modal page over the app's window, in push order.</summary>
    internal sealed class ModalPopupNavigation : IPopupNavigation
    {
        readonly List<PopupPage> _stack = new();

        static INavigation Navigation => Application.Current.Windows[0].Page.Navigation;

        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            _stack.Add(page);
            await Navigation.PushModalAsync(page, false);
            await page.AppearingAnimationEnded();
        }

        public async Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (!_stack.Remove(page))
                return;
            // A modal page under others can only leave by popping those above it; they go back after.
            var above = new List<Page>();
            while (Navigation.ModalStack.Count > 0 && Navigation.ModalStack[^1] != page)
                above.Insert(0, await Navigation.PopModalAsync(false));
            if (Navigation.ModalStack.Count > 0)
                await Navigation.PopModalAsync(false);
            foreach (var p in above)
                await Navigation.PushModalAsync(p, false);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            foreach (var page in _stack.ToList())
                await RemovePageAsync(page, animate);
        }
    }
}
