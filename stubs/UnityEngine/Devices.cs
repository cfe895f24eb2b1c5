// Engine stand-in (not Unity): time, logging, sound and the phone's devices. Each keeps what the
// scripts set, and the host sets their input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        S
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Here this is a fixed 1080 that scripts may set, whereas Unity's Screen.width is
        /// read-only and reports the real display.
        /// </summary>
        public static int width { get; set; } = 1080;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static Gyroscope gyro { get; private set; } = new Gyroscope();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        internal static void Press(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key))
            {
                down.Add(key);
            }
            else if (!pressed)
            {
                held.Remove(key);
            }
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            down.Clear();
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
            gyro = new Gyroscope();
        }
    }

    public static class Handheld
    {
        /// <summary>
        /// This does nothing here; Unity vibrates the device.
        /// </summary>
        public static void Vibrate()
        {
        }
    }

    public class AudioClip : Object
    {
        readonly float[] samples;

        internal AudioClip(string name, int length)
        {
            this.name = name;
            samples = new float[length];
        }

        internal int length
        {
            get { return samples.Length; }
        }

        internal void SetSample(int index, float value)
        {
            samples[index] = value;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = samples[(offsetSamples + i) % samples.Length];
            }
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Play only sets isPlaying here, and it stays true until Pause. In Unity it also turns
            // false when a clip that does not loop ends.
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>
    /// One device, unless the host unplugs it, that records into a looping clip; the host feeds the
    /// samples it hears.
    /// </summary>
    public static class Microphone
    {
        static AudioClip recording;
        static int position;

        /// <summary>
        /// Host side: whether the device is there.
        /// </summary>
        public static bool plugged = true;

        public static string[] devices
        {
            get { return plugged ? new[] { "Microphone" } : new string[0]; }
        }

        /// <summary>
        /// The loop argument is ignored: Hear always wraps round the clip. Unity stops recording at
        /// the end when loop is false.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            recording = new AudioClip(deviceName, lengthSec * frequency);
            position = 0;
            return recording;
        }

        public static void End(string deviceName)
        {
            recording = null;
            position = 0;
        }

        public static bool IsRecording(string deviceName)
        {
            return recording != null;
        }

        public static int GetPosition(string deviceName)
        {
            return position;
        }

        /// <summary>
        /// Host side: writes what the microphone hears at the write head, wrapping round the clip.
        /// </summary>
        public static void Hear(float[] samples)
        {
            foreach (float sample in samples)
            {
                recording.SetSample(position, sample);
                position = (position + 1) % recording.length;
            }
        }

        internal static void Clear()
        {
            End(null);
            plugged = true;
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
    }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
    }
}

namespace UnityEngine.SceneManagement
{
    // Only imported by the scripts; nothing in it is called.
    public static class SceneManager
    {
    }
}
