// A stand-in for the Unity engine: Time, Input, Debug, PlayerPrefs, AudioSource and VideoPlayer.
// No audio device or video: sources keep what they were told to play for the host to show.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return SceneState.deltaTime; } }
        public static float time { get { return (float)SceneState.time; } }
    }

    /// <summary>The pointer; the host sets mousePosition and mousePressed frame by frame.</summary>
    public static class Input
    {
        private static bool pressedLastFrame;

        public static Vector3 mousePosition { get; set; }
        public static bool mousePressed { get; set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mousePressed && !pressedLastFrame;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !mousePressed && pressedLastFrame;
        }

        internal static void EndFrame()
        {
            pressedLastFrame = mousePressed;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    /// <summary>
    /// Kept in a file so that it survives a restart: $PLAYERPREFS_FILE, else playerprefs.txt in the
    /// user's local application data.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "playerprefs.txt");
                return path;
            }
        }

        private static Dictionary<string, int> Read()
        {
            Dictionary<string, int> values = new Dictionary<string, int>();
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int split = line.LastIndexOf('=');
                    if (split > 0 && int.TryParse(line.Substring(split + 1), out int value))
                        values[line.Substring(0, split)] = value;
                }
            }
            return values;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Read().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Read();
            values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        public AudioClip clip;
        // What the source was told to play and whether it was stopped, for the host to show.
        public List<AudioClip> started = new List<AudioClip>();
        public bool stopped;

        public void Play()
        {
            started.Add(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            started.Add(clip);
        }

        public void Stop()
        {
            stopped = true;
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
