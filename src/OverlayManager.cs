/*
 * Owns the overlay GameObject that hosts ChestOverlay, along with the global teardown routine.
 * CreateOverlay builds the object once and reactivates it on later calls, while HideOverlay and
 * DestroyOverlay deactivate or remove it. SafeCleanup hides it, zeroes every tracker and switches
 * tracking off.
 */
using System;
using BepInEx.Unity.IL2CPP;
using Il2CppInterop.Runtime.Injection;
using UnityEngine;



namespace MEGABONK_SIMPLE_MOD
{
    public static class OverlayManager
    {
        public static GameObject overlayObject;


        public static void CreateOverlay()
        {
            // Reusing an existing object means the IL2CPP type registration and DontDestroyOnLoad
            // run once per created object.
            if (overlayObject != null)
            {
                overlayObject.SetActive(true);
                return;
            }

            // Register the MonoBehaviour type with IL2CPP
            ClassInjector.RegisterTypeInIl2Cpp<ChestOverlay>();

            // Create GameObject
            overlayObject = new GameObject("ChestOverlay");

            // PREVENT destruction when scenes change
            UnityEngine.Object.DontDestroyOnLoad(overlayObject);

            // Add component
            overlayObject.AddComponent<ChestOverlay>();

            Plugin.log.LogInfo("[OverlayManager] Created overlay GUI");
        }

        public static void HideOverlay()
        {
            if (overlayObject != null)
            {
                overlayObject.SetActive(false);
                Plugin.log.LogInfo("[OverlayManager] Overlay hidden.");
            }
        }

        public static void DestroyOverlay()
        {
            if (overlayObject != null)
            {
                UnityEngine.Object.DestroyImmediate(overlayObject);
                // Nulling the field makes the next CreateOverlay build a new object instead of
                // touching the destroyed one.
                overlayObject = null;
            }
        }

        public static void SafeCleanup()
        {
            // This runs from Unity callbacks and Harmony postfixes. The catch logs a failure so
            // the exception does not leave the calling callback.
            try
            {
                HideOverlay();
                ChestTracker.Reset();
                ShadyGuyTracker.Reset();
                ChargeShrineTracker.Reset();
                MoaiTracker.Reset();
                Plugin.disableTracker = true;
                ChargeShrineTracker.IsRoundActive = false;
                GameManagerPatches.roundStarted = false;

                Plugin.log.LogInfo("[OverlayManager] All trackers reset and overlay hidden.");
            }
            catch (Exception e)
            {
                Plugin.log.LogError($"[OverlayManager] SafeCleanup failed: {e}");
            }
        }

    }

}
