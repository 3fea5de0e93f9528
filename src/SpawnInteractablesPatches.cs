/*
 * Postfixes on SpawnInteractables that add spawned chests to ChestTracker, bring up the overlay,
 * and log shrine and combined totals. Within these postfixes only SpawnChests changes state;
 * shrine counts come from ChargeShrine.Start instead.
 */
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace MEGABONK_SIMPLE_MOD
{
    // Track spawned Chest & Shrines across whole rounds
    [HarmonyPatch(typeof(SpawnInteractables))]
    public static class SpawnInteractablesPatches
    {
        /// <summary>
        /// Set on the first overlay creation and never cleared; after that the FindObjectOfType
        /// check decides whether CreateOverlay runs again.
        /// </summary>
        private static bool overlaySpawned = false;

        [HarmonyPostfix]
        [HarmonyPatch("SpawnChests")]
        public static void Postfix_SpawnChests(SpawnInteractables __instance)
        {
            if (Plugin.disableTracker && !ChargeShrineTracker.IsRoundActive) return;
            // Increment trackers
            ChestTracker.totalChests += __instance.numChests;
            // Both counters grow by numChests per call, so two calls with numChests 5 show Chests:
            // 10/10 before any chest is opened.
            ChestTracker.unopenedChests += __instance.numChests;

            // Log for debug
            Plugin.log.LogInfo($"[SpawnLogger] Chests spawned: {__instance.numChests}");

            // Create overlay only if not spawned
            bool needsOverlay = !overlaySpawned ||
                               GameObject.FindObjectOfType<ChestOverlay>() == null;

            // FindObjectOfType skips inactive objects, so a hidden overlay counts as missing and
            // comes back on the next chest spawn.
            if (needsOverlay)
            {
                overlaySpawned = true;

                // Creates OverlayManager.overlayObject once, or reactivates it after SafeCleanup
                // hid it.
                OverlayManager.CreateOverlay();

                Plugin.log.LogInfo("[SpawnLogger] Chest overlay GUI spawned.");
            }
        }

        [HarmonyPostfix]
        [HarmonyPatch("SpawnShrines")]
        public static void Postfix_SpawnShrines(SpawnInteractables __instance)
        {
            // These last two postfixes only log and leave every counter untouched.
            if (Plugin.disableTracker && !ChargeShrineTracker.IsRoundActive) return;
            Plugin.log.LogInfo(
                $"[SpawnLogger] Shrines spawned: {__instance.numShrines}"
            );
        }

        [HarmonyPostfix]
        [HarmonyPatch("SpawnShit")]
        public static void Postfix_SpawnShit(SpawnInteractables __instance)
        {
            if (Plugin.disableTracker && !ChargeShrineTracker.IsRoundActive) return;
            Plugin.log.LogInfo(
                $"[SpawnLogger] Totals -> Chests: {__instance.numChests}, Shrines: {__instance.numShrines}, Rails: {__instance.numRails}"
            );
        }
    }
}
