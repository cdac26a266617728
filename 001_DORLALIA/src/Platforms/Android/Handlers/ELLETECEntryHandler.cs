/*
 * Extends the standard Android Entry handler and keeps the native edit text it creates in
 * _editText, so the rest of the class can reach that view. Connecting and disconnecting defer
 * entirely to the base handler.
 */
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace DORLALIA.Platforms.Android.Handlers;

public class ELLETECEntryHandler : EntryHandler
{
    private MauiAppCompatEditText _editText;

    protected override void ConnectHandler(MauiAppCompatEditText platformView)
    {
        base.ConnectHandler(platformView);
    }

    protected override void DisconnectHandler(MauiAppCompatEditText platformView)
    {
        base.DisconnectHandler(platformView);
    }

    protected override MauiAppCompatEditText CreatePlatformView()
    {
        _editText = base.CreatePlatformView();
        return _editText;
    }
}
