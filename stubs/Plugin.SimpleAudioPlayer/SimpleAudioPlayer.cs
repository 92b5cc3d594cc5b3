// Stand-in for Plugin.SimpleAudioPlayer (audio is a device): it records the file it is asked to
// load and prints each one played, e.g. "sound: Beep1.wav", so a run shows every beep.
using System;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer
    {
        bool Load(string fileName);
        void Play();
    }

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = new RecordingAudioPlayer();

        private class RecordingAudioPlayer : ISimpleAudioPlayer
        {
            private string _loaded;

            public bool Load(string fileName)
            {
                _loaded = fileName;
                return true;
            }

            public void Play()
            {
                if (_loaded != null) Console.WriteLine($"sound: {_loaded}");
            }
        }
    }
}
