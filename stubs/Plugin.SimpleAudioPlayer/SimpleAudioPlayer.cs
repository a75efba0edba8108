// Stand-in for Plugin.SimpleAudioPlayer (package not served here): no speaker is driven. Load
// reads the sound into memory; Play prints "[sound] played N bytes" on the host's text screen and
// raises the SoundPlayed event, which a host or a test can listen to.
using System;
using System.IO;
using Xamarin.Forms.Platform.Android;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer
    {
        bool Load(Stream audioStream);
        void Play();
    }

    public static class CrossSimpleAudioPlayer
    {
        /// <summary>Raised with the size in bytes of each sound played.</summary>
        public static event Action<int> SoundPlayed;

        public static ISimpleAudioPlayer Current { get; } = new SimpleAudioPlayer();

        internal static void OnPlayed(int bytes)
        {
            TextScreen.Start().Print($"[sound] played {bytes} bytes");
            SoundPlayed?.Invoke(bytes);
        }
    }

    class SimpleAudioPlayer : ISimpleAudioPlayer
    {
        byte[] _sound;

        public bool Load(Stream audioStream)
        {
            if (audioStream == null)
                return false;
            using (var buffer = new MemoryStream())
            {
                audioStream.CopyTo(buffer);
                _sound = buffer.ToArray();
            }
            return true;
        }

        public void Play()
        {
            if (_sound != null)
                CrossSimpleAudioPlayer.OnPlayed(_sound.Length);
        }
    }
}
