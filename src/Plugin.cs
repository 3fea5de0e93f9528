using BepInEx;
using BepInEx.Unity.IL2CPP;
using BepInEx.Logging; // optional if using Logger
using Il2CppInterop.Runtime;
using System.Runtime.ConstrainedExecution;

namespace MEGABONK_SIMPLE_MOD
{
    /// <summary>
    /// BepInEx loads the plugin through this attribute. GUID must stay unique and free of spaces,
    /// because it also names the Harmony instance.
    /// </summary>
    [BepInPlugin(GUID, MODNAME, VERSION)]
    public class Plugin : BasePlugin
    {
        // --- Identity ---
        public const string MODNAME = "SpawnLogger";          // Pretty name shown in BepInEx console
        public const string AUTHOR  = "Evnelia";           // Your name
        public const string GUID    = "Evnelia_SpawnLogger"; // Unique ID for BepInEx (no spaces)
        public const string VERSION = "0.5.3";

        // --- Logging ---
        public static BepInEx.Logging.ManualLogSource log;      // static logger for easy access

        // --- Feature toggles ---
        public static bool disableTracker = false;            // true = skip everything (no tracking)


        /// <summary>
        /// Log is an instance property. Copying it into the static field here, before Load runs,
        /// lets the static Harmony patches and trackers log.
        /// </summary>
        public Plugin() => log = Log; // Assign logger when BepInEx constructs the plugin

        public override void Load()
        {
            // --- Startup log ---
            log.LogInfo($"Loading {MODNAME} v{VERSION} by {AUTHOR}");

            // --- Apply Harmony patches ---
            var harmony = new HarmonyLib.Harmony(GUID);
            // New [HarmonyPatch] classes need no extra registration.
            harmony.PatchAll(); // Patches all [HarmonyPatch] classes in this assembly

            // --- Done ---
            log.LogInfo($"{MODNAME} loaded successfully!");
        }
    }
}
