// Stand-in for the engine's audio: clips and sources that print what they play.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;
        [NonSerialized] bool music;
        [NonSerialized] int playedBefore;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;

        // Placeholder clips have no length: an effect plays only until the end of the frame it started in.
        public bool isPlaying { get { return playing && (music || Engine.framesEnded == playedBefore); } }

        public void Play()
        {
            string clipName = clip != null ? clip.name : "(none)";
            music = loop;
            if (loop) Engine.Print("Music: " + clipName);
            else Engine.Print("Effect: " + clipName + " (pitch " + pitch.ToString(CultureInfo.InvariantCulture) + ")");
            playing = true;
            playedBefore = Engine.framesEnded;
        }

        public void Stop()
        {
            if (playing && loop) Engine.Print("Music stopped");
            playing = false;
        }
    }
}
