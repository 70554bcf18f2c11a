/*
 * BepInEx plugin entry point that loads an embedded asset bundle, pulls the intro and loop audio
 * clips from it, and only then applies every Harmony patch in the assembly. The clips, the logger
 * and the level flag are static so the patch classes can read them, and if the bundle fails to
 * load, no patches are applied.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;
using System.Reflection;
using System.IO;
using System;

namespace ShesDefrosting
{
    [BepInPlugin(MyGUID, PluginName, VersionString)]
    public class Plugin : BaseUnityPlugin
    {
        private const string MyGUID = "ralsator.ultrakill.shesdefrosting";
        private const string PluginName = "ShesDefrosting";
        private const string VersionString = "1.0.0";
        internal static AssetBundle bundle;

        public static AudioClip introAudio;
        public static AudioClip loopAudio;
        private static readonly Harmony Harmony = new Harmony(MyGUID);
        public static ManualLogSource Log = BepInEx.Logging.Logger.CreateLogSource(PluginName);

        internal static Assembly thisAssembly = Assembly.GetExecutingAssembly();

        // used by the seasonal hat patch
        public static bool isSisyphusLevel = false;

        // method to return asset bundle from name
        public static AssetBundle LoadBundle(string name)
        {
            AssetBundle finalBundle;
            try
            {
                using (Stream s = thisAssembly.GetManifestResourceStream(name))
                {
                    if (s == null) { Debug.LogError("Bundle stream is null!!!"); return null; }
                    // The buffer is sized to the full resource length so the bundle can be loaded
                    // from memory in one piece.
                    Byte[] buffer = new Byte[s.Length];
                    s.Read(buffer, 0, buffer.Length);
                    finalBundle = AssetBundle.LoadFromMemory(buffer);
                }

                return finalBundle;
            }
            catch (Exception e)
            {
                // Any exception from reading or loading is logged and turned into a null return,
                // which Awake treats as failure.
                Log.LogError("Couldn't load bundle!!! " + e);
                return null;
            }
        }

        private void Awake()
        {
            bool fail = false;
            Logger.LogInfo("ShesDefrosting is loading...");
            bundle = LoadBundle("ShesDefrosting.shesdefrosting.bundle");
            if (bundle == null) { Log.LogInfo("Bundle is null!"); fail = true; }
            if (!fail)
            {
                introAudio = bundle.LoadAsset<AudioClip>("intro.ogg");
                loopAudio = bundle.LoadAsset<AudioClip>("loop.ogg");
            }
            if (fail) { Logger.LogError("Couldn't load ShesDefrosting. Patches won't be applied."); Log = Logger; return; }

            // Patching runs only after the clips are loaded because the scene-load patch assigns
            // them to audio sources.
            Harmony.PatchAll();
            Logger.LogInfo("ShesDefrosting is loaded.");
            Log = Logger; // make logger accessable from anywhere in this plugin
        }
    }
}
