// Stand-in for the Plugin.Maui.Audio package, which no registry here serves. Only the members the app
// calls, written from those calls. The speaker is a device: this player plays nothing.
namespace Plugin.Maui.Audio
{
    public interface IAudioPlayer
    {
        void Play();
    }

    public interface IAudioManager
    {
        IAudioPlayer CreatePlayer(Stream audioStream);
    }

    public class AudioManager : IAudioManager
    {
        public IAudioPlayer CreatePlayer(Stream audioStream) => new SilentPlayer();
    }

    sealed class SilentPlayer : IAudioPlayer
    {
        public void Play() { }
    }
}
