/*
 * Postfixes on InteractableShadyGuy that count spawns at Start, successful interactions and
 * disappearances into ShadyGuyTracker, each behind the shared tracking guard. The overlay shows
 * disappeared against total.
 */
using Assets.Scripts.Inventory__Items__Pickups.Items;
using HarmonyLib;
using UnityEngine;

namespace MEGABONK_SIMPLE_MOD
{
    [HarmonyPatch(typeof(InteractableShadyGuy))]
    public static class ShadyGuyPatches
    {
        [HarmonyPostfix]
        [HarmonyPatch("Start")]
        public static void Postfix_Start(InteractableShadyGuy __instance)
        {
            if (Plugin.disableTracker && !ChargeShrineTracker.IsRoundActive) return;
            ShadyGuyTracker.total++;
            Plugin.log.LogInfo($"[ShadyGuy] Spawned new ShadyGuy (Total: {ShadyGuyTracker.total})");
        }

        [HarmonyPostfix]
        [HarmonyPatch("Interact")]
        public static void Postfix_Interact(InteractableShadyGuy __instance, ref bool __result)
        {
            if (Plugin.disableTracker && !ChargeShrineTracker.IsRoundActive) return;
            // __result holds what Interact returned, and only calls that returned true are
            // counted.
            if (!__result)
                return;

            ShadyGuyTracker.interacted++;
            Plugin.log.LogInfo($"[ShadyGuy] Interacted with ShadyGuy! ({ShadyGuyTracker.interacted}/{ShadyGuyTracker.total})");
        }

        [HarmonyPostfix]
        [HarmonyPatch("Disappear")]
        public static void Postfix_Disappear(InteractableShadyGuy __instance)
        {
            if (Plugin.disableTracker && !ChargeShrineTracker.IsRoundActive) return;
            Plugin.log.LogInfo($"[ShadyGuy] A ShadyGuy disappeared (Rarity: {__instance.rarity})");
            // Counted whether or not the ShadyGuy was interacted with first.
            ShadyGuyTracker.disappeared++;
        }
    }
}
