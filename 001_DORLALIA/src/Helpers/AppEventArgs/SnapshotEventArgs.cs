/*
 * Event payload holding a snapshot both as raw bytes and as a MAUI ImageSource; the two are set
 * independently and never checked against each other.
 */
using Microsoft.Maui.Controls;

namespace DORLALIA.Helpers.AppEventArgs;

public class SnapshotEventArgs : EventArgs
{
    public byte[] ByteArray { get; set; }
    public ImageSource ImageSource { get; set; }

    public SnapshotEventArgs()
        : base()
    { }

    public SnapshotEventArgs(byte[] byteArr, ImageSource source)
        : this()
    {
        ByteArray = byteArr;
        ImageSource = source;
    }
}
