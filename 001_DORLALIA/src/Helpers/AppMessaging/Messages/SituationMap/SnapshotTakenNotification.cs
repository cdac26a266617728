using Microsoft.Maui.Graphics;

namespace DORLALIA.Helpers.AppMessaging.Messages.SituationMap
{
    /// <summary>
    /// The parameterless form means the snapshot was cancelled or not taken.
    /// </summary>
    public class SnapshotTakenNotification : BaseMessage
    {
        // 1. Data Properties
        public bool WasTaken { get; set; } = false;
        public byte[]? SnapshotBytes { get; set; } = null;
        public ImageSource? SnapshotImage { get; set; } = null;
        public SnapshotTakenNotification()
        {
            // Initialize with default state (The "cancellation" state)
            WasTaken = false;
            SnapshotBytes = null;
            SnapshotImage = null;
        }

        /// <summary>
        /// Sets WasTaken true without checking either argument for null.
        /// </summary>
        public SnapshotTakenNotification(byte[] snapshotBytes, ImageSource snapshotImage)
        {
            // Initialize with the data from a successful snapshot
            WasTaken = true; // Explicitly set to true since we have data
            SnapshotBytes = snapshotBytes;
            SnapshotImage = snapshotImage;
        }
    }
}
