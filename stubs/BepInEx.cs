// Stand-in for BepInEx 6 (IL2CPP), the mod loader that constructs the plug-in and calls Load().
// Only the members the plug-in uses; the log writes to the console.
using System;
using System.Reflection;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }

        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public string SourceName { get; }

        public ManualLogSource(string sourceName) => SourceName = sourceName;

        public void LogInfo(object data) => Console.WriteLine($"[Info   :{SourceName}] {data}");

        public void LogError(object data) => Console.WriteLine($"[Error  :{SourceName}] {data}");
    }
}

namespace BepInEx.Unity.IL2CPP
{
    public abstract class BasePlugin
    {
        /// <summary>
        /// Set here, before the derived constructor runs, and named after the plug-in's attribute.
        /// </summary>
        public Logging.ManualLogSource Log { get; }

        protected BasePlugin() => Log = new Logging.ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>()?.Name);

        public abstract void Load();
    }
}
