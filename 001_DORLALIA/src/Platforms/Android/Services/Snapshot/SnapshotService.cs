/*
 * Captures a MAUI view as an image on Android. TakeSnapshotAsync draws the view's native view onto
 * a bitmap, saves it as a full-quality JPEG in the app's external Pictures folder and builds an
 * image source from that file. A separate half-quality JPEG is encoded in memory as bytes. Both
 * the image source and the bytes are published through the SnapshotReady event and the shared app
 * messenger. CreateImageSourceAsync performs the same save-and-publish steps for a bitmap captured
 * elsewhere.
 */
using System.IO;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Microsoft.Maui.Controls;
using DORLALIA.Helpers.AppEventArgs;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.AppMessaging.Messages.SituationMap;
using DORLALIA.Services.Snapshot;
using Application = Microsoft.Maui.Controls.Application;

namespace DORLALIA.Platforms.Android.Services.Snapshot;

public class SnapshotService : ISnapshotService
{
    public event EventHandler<SnapshotEventArgs>? SnapshotReady;

    internal void RaiseSnapshotReady(byte[] byteArr, ImageSource? imageSource)
    {
        // Event subscribers run first; then the message goes out on AppMessenger.Shared with this
        // service as the sender.
        SnapshotReady?.Invoke(this, new SnapshotEventArgs(byteArr, imageSource));

        AppMessenger.Shared.Send(new SnapshotTakenNotification(byteArr, imageSource), this);
    }

    internal async Task CreateImageSourceAsync(Bitmap screenshot, string screenshotPath)
    {
        using var screenshotOutputStream = new FileStream(screenshotPath, FileMode.Create);

        screenshot.Compress(Bitmap.CompressFormat.Jpeg, 100, screenshotOutputStream);

        screenshotOutputStream.Flush();

        screenshotOutputStream.Close();

        // The stream is flushed and closed before FromFile, so the source refers to a fully
        // written file.
        var source = ImageSource.FromFile(screenshotPath);
        
        var byteArr = await GetByteArrayFromBitmapAsync(screenshot);

        RaiseSnapshotReady(byteArr, source);
    }

    public async Task TakeSnapshotAsync(Microsoft.Maui.Controls.View view, string fileName)
    {
        var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;

        var directory = activity!.ApplicationContext!.GetExternalFilesDir(global::Android.OS.Environment.DirectoryPictures);

        var screenshotPath = directory!.AbsolutePath + Java.IO.File.Separator + fileName;

        await Task.Delay(1);

        var nativeView = (global::Android.Views.View)view.Handler!.PlatformView!;

        // Width and Height are truncated to whole numbers, e.g. 320.6 becomes 320.
        using var screenshot = Bitmap.CreateBitmap((int)view.Width, (int)view.Height, Bitmap.Config.Argb8888!);

        var canvas = new Canvas(screenshot);

        // Draws the native view's current rendering onto the bitmap through the canvas.
        nativeView.Draw(canvas);

        // FileMode.Create truncates an existing file, so reusing a fileName overwrites the earlier
        // snapshot.
        using var screenshotOutputStream = new FileStream(screenshotPath, FileMode.Create);

        await screenshot.CompressAsync(Bitmap.CompressFormat.Jpeg!, 100, screenshotOutputStream);

        screenshotOutputStream.Flush();

        screenshotOutputStream.Close();

        var source = ImageSource.FromFile(screenshotPath);

        // Re-encodes the same bitmap at quality 50, so these bytes differ from the saved file.
        var byteArr = await GetByteArrayFromBitmapAsync(screenshot);

        RaiseSnapshotReady(byteArr, source);
    }

    private async Task<byte[]> GetByteArrayFromBitmapAsync(Bitmap image)
    {
        using var ms = new MemoryStream();

        await image.CompressAsync(Bitmap.CompressFormat.Jpeg, 50, ms);

        return ms.ToArray();
    }
}
