// Plain stand-in for the Unity engine's Application, Debug and Resources: only what FrameworkUI calls.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        WindowsPlayer,
        Android,
        IPhonePlayer,
    }

    // The host decides where the program runs, so both can be set; by default a Linux player.
    public static class Application
    {
        public static bool isEditor { get; set; }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Resources
    {
        // Reads Resources/<path>.txt beside the program: one line an object, "<path> <component>... [inactive]",
        // each object's parent on a line before it. Null when there is no such file.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file))
            {
                return null;
            }

            GameObject root = null;
            foreach (string line in File.ReadLines(file).Where(line => line.Trim().Length > 0))
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                string[] names = words[0].Split('/');
                Type[] components = words.Skip(1).Where(word => word != "inactive")
                    .Select(word => typeof(Object).Assembly.GetTypes().First(type => type.Name == word)).ToArray();
                GameObject obj = new GameObject(names[names.Length - 1], components);
                obj.SetActive(!words.Contains("inactive"));

                Transform parent = root?.transform;
                for (int i = 1; i < names.Length - 1; i++)
                {
                    parent = parent.Find(names[i]);
                }
                obj.transform.SetParent(parent);
                root = root ?? obj;
            }
            return root as T;
        }
    }
}
