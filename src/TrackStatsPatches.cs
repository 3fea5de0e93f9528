/*
 * Lowers the unopened-chest count each time the game's TrackStats records a chest opening.
 */
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace MEGABONK_SIMPLE_MOD
{
    [HarmonyPatch(typeof(Assets.Scripts.Saves___Serialization.Progression.Stats.TrackStats))]
    public static class TrackStatsPatches
    {

        [HarmonyPostfix]
        [HarmonyPatch("OnChestOpened")]
        public static void Postfix_OnChestOpened()
        {
            if (Plugin.disableTracker && !ChargeShrineTracker.IsRoundActive) return;
            // Clamped at zero, so more openings than spawns (3 spawned, 4 opened) leave 0 rather
            // than -1.
            ChestTracker.unopenedChests = Mathf.Max(0, ChestTracker.unopenedChests - 1);
            Plugin.log.LogInfo($"[ChestTracker] Chest opened! Remaining unopened: {ChestTracker.unopenedChests}");

        }
    }
}
