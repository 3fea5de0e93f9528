using HarmonyLib;
using System.Reflection;
using UnityEngine;

namespace MEGABONK_SIMPLE_MOD
{
    // ------------------------------
    // Track interacted Moais
    // ------------------------------
    [HarmonyPatch(typeof(InteractableShrineMoai))]
    public static class MoaiPatches
    {
        [HarmonyPostfix]
        [HarmonyPatch("Interact")]
        public static void Postfix_Interact(InteractableShrineMoai __instance, ref bool __result)
        {
            // Events are skipped only when tracking is disabled and no round is active. Either
            // flag alone keeps counting. Every patch repeats this guard.
            if (Plugin.disableTracker && !ChargeShrineTracker.IsRoundActive)
                return;

            // Only calls where Interact returned true are counted.
            if (!__result)
                return;

            MoaiTracker.interacted++;
            Plugin.log.LogInfo($"[Moai] Interacted with Moai Shrine! ({MoaiTracker.interacted}/{MoaiTracker.total})");
        }
    }

    // ------------------------------
    // Track spawned Moais
    // ------------------------------
    [HarmonyPatch]
    public static class MoaiSpawnPatch
    {
        static MethodBase TargetMethod()
        {
            // Resolved by name when patching. AccessTools.Method returns null if the method is
            // absent. Start runs once per Moai shrine, however many one spawn call places.
            return AccessTools.Method(typeof(InteractableShrineMoai), "Start");
        }

        static void Postfix()
        {
            if (Plugin.disableTracker && !ChargeShrineTracker.IsRoundActive)
                return;

            MoaiTracker.total++;
            Plugin.log.LogInfo($"[Moai] Spawned a Moai Shrine! (Total: {MoaiTracker.total})");
        }
    }
}
