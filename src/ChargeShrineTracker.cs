/*
 * Harmony patches that turn game events into counter changes and switch tracking on and off.
 * ChargeShrine Start and Complete raise and lower the shrine counters. The first of
 * GameManager.StartPlaying, TryInit or CreateInstances in a round clears the chest, ShadyGuy and
 * shrine counters and enables tracking, with roundStarted as the guard. Death disables tracking
 * and clears those counters, and GameManager destruction hands over to OverlayManager.SafeCleanup.
 * SpawnPlayerPortal.StartPortal re-enables tracking without clearing anything.
 */
using System;
using HarmonyLib;
using UnityEngine;

namespace MEGABONK_SIMPLE_MOD
{
    [HarmonyPatch]
    public static class ChargeShrineStartPatch
    {
        /// <summary>
        /// ChargeShrine is looked up by name when PatchAll runs, so this class needs no
        /// compile-time reference to it.
        /// </summary>
        static System.Reflection.MethodBase TargetMethod()
        {
            Type type = AccessTools.TypeByName("ChargeShrine");
            return AccessTools.Method(type, "Start");
        }

        static void Postfix()
        {
            // Counting is skipped only when tracking is disabled and no round is active at the
            // same time; if either flag allows it, the shrine is counted. Every counting patch
            // opens with this same guard.
            if (Plugin.disableTracker && !ChargeShrineTracker.IsRoundActive) return;

            // ActiveShrineCount is what remains uncompleted, and total is every shrine started;
            // the overlay shows them as Shrines: active/total.
            ChargeShrineTracker.ActiveShrineCount++;
            ChargeShrineTracker.total++;

            Plugin.log.LogInfo($"[ShrineTracker] A Charge Shrine was counted! Total Shrines: {ChargeShrineTracker.ActiveShrineCount}");
        }
    }

    [HarmonyPatch]
    public static class ChargeShrineCompletePatch
    {
        // Target the Complete method in ChargeShrine
        static System.Reflection.MethodBase TargetMethod()
        {
            Type type = AccessTools.TypeByName("ChargeShrine");
            return AccessTools.Method(type, "Complete");
        }

        static void Postfix()
        {
            if (Plugin.disableTracker && !ChargeShrineTracker.IsRoundActive) return;

            // Clamped at zero: a Complete while the count is 0, for example after a mid-stage
            // reset, leaves 0 rather than -1.
            ChargeShrineTracker.ActiveShrineCount =
                Mathf.Max(0, ChargeShrineTracker.ActiveShrineCount - 1);

            Plugin.log.LogInfo($"[ShrineTracker] A Charge Shrine was completed! Remaining: {ChargeShrineTracker.ActiveShrineCount}");
        }

    }

    [HarmonyPatch(typeof(GameManager))]
    public static class GameManagerPatches
    {
        /// <summary>
        /// Latches the round start, so only the first of the three GameManager postfixes below
        /// resets counters. It is cleared on death and in SafeCleanup, and set by StartPortal.
        /// </summary>
        public static bool roundStarted = false;

        [HarmonyPostfix]
        [HarmonyPatch("StartPlaying")]
        public static void Postfix_StartPlaying()
        {
            // If TryInit and then StartPlaying run in one round, the second call finds
            // roundStarted true and keeps the counts gathered since the first.
            if (!roundStarted)
            {
                ResetAllTrackers();
                Plugin.disableTracker = false; // Enable tracking globally
                ChargeShrineTracker.IsRoundActive = true;
                roundStarted = true;
                Plugin.log.LogInfo("[SpawnLogger] Round started via StartPlaying: Tracking enabled.");
            }
        }

        [HarmonyPostfix]
        [HarmonyPatch("TryInit")]
        public static void Postfix_TryInit()
        {
            if (!roundStarted)
            {
                ResetAllTrackers();
                Plugin.disableTracker = false; // Enable tracking globally
                ChargeShrineTracker.IsRoundActive = true;
                roundStarted = true;
                Plugin.log.LogInfo("[SpawnLogger] Round started via TryInit: Tracking enabled.");
            }
        }

        [HarmonyPostfix]
        [HarmonyPatch("CreateInstances")]
        public static void Postfix_CreateInstances()
        {
            if (!roundStarted)
            {
                ResetAllTrackers();
                Plugin.disableTracker = false; // Enable tracking globally
                ChargeShrineTracker.IsRoundActive = true;
                roundStarted = true;
                Plugin.log.LogInfo("[SpawnLogger] Round started via CreateInstances: Tracking enabled.");
            }
        }

        private static void ResetAllTrackers()
        {
            ChestTracker.Reset();
            ShadyGuyTracker.Reset();
            ChargeShrineTracker.Reset();
        }
    }

    [HarmonyPatch(typeof(GameManager), "OnDied")]
    public static class Patch_GameManager_OnDied
    {
        static void Postfix()
        {
            // Turning both flags off makes the counting guard skip. Clearing roundStarted lets the
            // next round-start postfix reset the counters and re-enable tracking.
            Plugin.disableTracker = true;
            ChargeShrineTracker.IsRoundActive = false;
            ChestTracker.Reset();
            ShadyGuyTracker.Reset();
            ChargeShrineTracker.Reset();
            GameManagerPatches.roundStarted = false;

            Plugin.log.LogInfo("[SpawnLogger] Player died: Tracking paused and counters reset.");
        }
    }

    // Patch the OnDestroy method of GameManager
    [HarmonyPatch(typeof(GameManager), "OnDestroy")]
    public static class Patch_GameManager_OnDestroy
    {
        static void Postfix()
        {
            Plugin.log.LogInfo("[SpawnLogger] GameManager destroyed — hiding overlay and resetting trackers.");

            // SafeCleanup hides the overlay, zeroes all four trackers and clears the round flags,
            // logging any exception instead of throwing.
            OverlayManager.SafeCleanup();
        }
    }

    [HarmonyPatch]
    public static class SpawnPlayerPortal_StartPortal
    {
        static System.Reflection.MethodBase TargetMethod()
        {
            Type type = AccessTools.TypeByName("SpawnPlayerPortal");
            return AccessTools.Method(type, "StartPortal");
        }

        static void Postfix()
        {
            // Re-enables tracking for a new or restarted stage but keeps the counters. Because
            // roundStarted is now true, the GameManager postfixes will not reset them afterwards
            // either.
            ChargeShrineTracker.IsRoundActive = true;
            Plugin.disableTracker = false;
            GameManagerPatches.roundStarted = true;

            Plugin.log.LogInfo("[SpawnLogger] Stage Start/Next Stage/Restart Stage: Shrines reset, tracking enabled.");
        }

    }
}
