/*
 * Static counters written by the Harmony patches and read by ChestOverlay on every OnGUI pass;
 * each Reset zeroes its own counters.
 */
namespace MEGABONK_SIMPLE_MOD
{
    public static class ChestTracker
    {
        public static int totalChests = 0;
        public static int unopenedChests = 0;

        public static void Reset()
        {
            totalChests = 0;
            unopenedChests = 0;
        }

    }

    public static class ShadyGuyTracker
    {
        public static int total = 0;
        public static int interacted = 0;
        public static int disappeared = 0;

        public static void Reset()
        {
            total = 0;
            interacted = 0;
            disappeared = 0;
        }
    }

    public static class ChargeShrineTracker
    {
        public static int ActiveShrineCount = 0;
        /// <summary>
        /// Reset does not clear this flag; the round patches and SafeCleanup set it, and every
        /// counting guard reads it together with Plugin.disableTracker.
        /// </summary>
        public static bool IsRoundActive = false;

        public static int interacted = 0;
        public static int total = 0;

        public static void Reset()
        {
            ActiveShrineCount = 0;
            interacted = 0;
            total = 0;
        }
    }

    public static class MoaiTracker
    {
        public static int total = 0;
        public static int interacted = 0;

        /// <summary>
        /// Called from SafeCleanup, not from the GameManager round-start or death patches.
        /// </summary>
        public static void Reset()
        {
            total = 0;
            interacted = 0;
        }
    }

}
