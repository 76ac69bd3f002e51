// Stand-in for the Unity engine (not Unity's code): animation, sound, microphone, textures and
// materials. Nothing is drawn or heard: what would be is printed, one short line each.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        internal string state = string.Empty;
        double since;

        public float speed = 1;

        public void SetTrigger(string name)
        {
            // The state changes at once here, while in Unity a trigger waits for a transition to
            // take it.
            state = name;
            since = Engine.now;
            Engine.Print("animator " + gameObject.name + " " + name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = (float)(Engine.now - since) };
        }
    }

    public struct AnimatorStateInfo
    {
        // Seconds in the state over a one-second clip.
        public float normalizedTime { get; internal set; }
    }

    public sealed class Animation : Behaviour
    {
        public bool Play()
        {
            Engine.Print("animation " + gameObject.name);
            return true;
        }
    }

    public sealed class ParticleSystem : Component
    {
        public void Play() { Engine.Print("particles " + gameObject.name); }
    }

    public sealed class GUIText : Behaviour
    {
        public string text;
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public static class Resources
    {
        // A Material named after the file when Resources/<path>.* lies beside the build.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Path.GetFileName(path);
            // The type argument is ignored and any match gives a Material, where Unity returns
            // only an asset of the asked type.
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, file + ".*").Length == 0) return null;
            return new Material { name = file };
        }
    }

    public enum TextureFormat { RGB24 }

    // No picture: nothing renders, so a screenshot is only its size.
    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public sealed class AudioClip : Object
    {
        float[] data;

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return (float)samples / frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }

        // Both wrap around the end of the clip.
        public bool GetData(float[] buffer, int offsetSamples)
        {
            for (int i = 0; i < buffer.Length; i++) buffer[i] = data[(offsetSamples * channels + i) % data.Length];
            return true;
        }

        public bool SetData(float[] buffer, int offsetSamples)
        {
            for (int i = 0; i < buffer.Length; i++) data[(offsetSamples * channels + i) % data.Length] = buffer[i];
            return true;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        double endAt;

        public AudioClip clip;
        public float pitch = 1;

        // Playing for the clip's length over the pitch, in game time.
        public bool isPlaying { get { return Engine.now < endAt; } }

        public void Play()
        {
            // A null clip throws here, where Unity just plays nothing. PlayOneShot below leaves
            // isPlaying false, though in Unity it makes it true.
            Engine.Print("sound " + clip.name + (pitch != 1 ? " pitch " + pitch : ""));
            endAt = Engine.now + clip.length / pitch;
        }

        public void PlayOneShot(AudioClip one)
        {
            if (one) Engine.Print("sound " + one.name);
        }
    }

    /// <summary>Hears Engine.MicLevel: a 440 Hz tone of that amplitude, written round the clip as
    /// frames pass.</summary>
    public static class Microphone
    {
        static AudioClip clip;
        static bool recording;
        static int position;
        static double due;

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            recording = true;
            position = 0;
            due = 0;
            return clip;
        }

        public static void End(string deviceName) { recording = false; }
        public static int GetPosition(string deviceName) { return position; }

        internal static void Step()
        {
            if (!recording) return;
            due += clip.frequency * Time.deltaTime;
            float[] one = new float[1];
            for (; due >= 1; due--)
            {
                one[0] = Engine.MicLevel * Mathf.Sin(2 * Mathf.PI * 440 * position / clip.frequency);
                clip.SetData(one, position);
                position = (position + 1) % clip.samples;
            }
        }
    }
}
