/*
 * Shows any MAUI view inside an Android Material bottom sheet over a page.
 */
using Android.Content;
using Google.Android.Material.BottomSheet;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using IElement = Microsoft.Maui.IElement;
using Platform = Microsoft.Maui.ApplicationModel.Platform;
using IView = Microsoft.Maui.IView;

namespace DORLALIA.Platforms.Android.Extensions
{
    public static class PageExtensions
    {
        public static void ShowBottomSheet(this Page page, IView bottomSheetContent, bool dimDismiss )
        {
            // The dialog is built on the context of the current activity's content root view. If
            // any link in that chain is null, a null context is passed.
            var dialog = new BottomSheetDialog(Platform.CurrentActivity?.Window?.DecorView.FindViewById(global::Android.Resource.Id.Content)?.RootView?.Context);
            // The page needs a handler, because its MauiContext converts the shared view into a
            // native Android view.
            var nativeContext = page.Handler?.MauiContext ?? throw new Exception("MauiContext is null");
            dialog.SetContentView(((IElement)bottomSheetContent).ToPlatform(nativeContext));
            // dimDismiss decides whether the user may hide the sheet.
            dialog.Behavior.Hideable = dimDismiss;
            dialog.Behavior.FitToContents = true;
            dialog.Show();
        }

    }
}
