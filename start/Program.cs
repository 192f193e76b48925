// The console start: registers the game's scenes with the engine stand-in's player loop, loads
// scene 0 ("Splash") and runs frames.   usage: Start [--frames N] [--realtime] [--data DIR]
using System;
using System.IO;
using UnityEngine;

namespace Start
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = 300;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--frames" && i + 1 < args.Length)
                    frames = int.Parse(args[++i]);
                else if (args[i] == "--realtime")
                    PlayerLoopHost.RealTime = true;
                else if (args[i] == "--data" && i + 1 < args.Length)
                    PlayerLoopHost.PersistentDataPath = Path.GetFullPath(args[++i]);
            }
            RegisterScenes();
            PlayerLoopHost.LoadScene(0);
            int ran = PlayerLoopHost.Run(frames);
            PlayerLoopHost.Quit();
            Console.WriteLine("Ran " + ran + " frames (" + Time.time.ToString("F1") + " s of game time), scene '" + Application.loadedLevelName + "'.");
            return 0;
        }

        // The scenes and the game's components in them; each part joins its components here as it compiles.
        private static void RegisterScenes()
        {
            PlayerLoopHost.RegisterScene("Splash", 0, delegate
            {
                new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            });
        }
    }
}
