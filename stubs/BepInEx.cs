// Stand-in for BepInEx, the mod loader, which can't be had here: only what the plug-in calls.
using System;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string Name { get; }

        /// <summary>
        /// Drops GUID and Version, which BepInEx keeps as properties.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.Name = Name;
        }
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        protected Logging.ManualLogSource Logger { get; }

        protected BaseUnityPlugin()
        {
            Logger = Logging.Logger.CreateLogSource(((BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin))).Name);
        }
    }
}

namespace BepInEx.Logging
{
    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) => new ManualLogSource(sourceName);
    }

    public class ManualLogSource
    {
        private readonly string sourceName;

        public ManualLogSource(string sourceName)
        {
            this.sourceName = sourceName;
        }

        public void LogInfo(object data) => Log("Info", data);
        public void LogMessage(object data) => Log("Message", data);
        public void LogError(object data) => Log("Error", data);

        /// <summary>
        /// Prints to the console; BepInEx hands logs to listeners instead.
        /// </summary>
        private void Log(string level, object data) => Console.WriteLine("[" + level + ":" + sourceName + "] " + data);
    }
}
