/*
 * Declares capturing a View under a file name, plus a SnapshotReady event.
 */
using DORLALIA.Helpers.AppEventArgs;

namespace DORLALIA.Services.Snapshot
{
    public interface ISnapshotService
    {
        public event EventHandler<SnapshotEventArgs> SnapshotReady;

        public Task TakeSnapshotAsync(View view, string fileName);
    }
}
