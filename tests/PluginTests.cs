using System;
using System.IO;
using Assets.Scripts.Saves___Serialization.Progression.Stats;
using UnityEngine;
using Xunit;

// The trackers are statics and Load() patches once for the whole run, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MEGABONK_SIMPLE_MOD.Tests
{
    /// <summary>
    /// Loads the plug-in once, as BepInEx does, then plays the game's calls on the stand-ins so
    /// that Harmony runs the real postfixes. Each test starts from teardown and a round start.
    /// </summary>
    public class PluginTests
    {
        /// <summary>
        /// A static constructor runs once, before the first instance is built, so Load patches the
        /// game methods exactly once however many tests run.
        /// </summary>
        static PluginTests() => new Plugin().Load();

        private readonly GameManager game = new GameManager();
        /// <summary>
        /// Three chests per SpawnChests call is where every 3 in the expected totals and in the
        /// "Chests: 2/3" line comes from.
        /// </summary>
        private readonly SpawnInteractables spawner = new SpawnInteractables { numChests = 3 };

        public PluginTests()
        {
            // OnDestroy resets the trackers and stops tracking, and StartPlaying turns tracking
            // back on, so each test starts counting from zero whatever the last one left.
            game.OnDestroy();
            game.StartPlaying();
        }

        /// <summary>
        /// Spawns 3 chests, a shady guy, a charge shrine and a Moai shrine, and uses the Moai.
        /// </summary>
        private void PlayOneOfEach()
        {
            // One pass adds 3 chests and one each of shady guy, charge shrine and Moai to Totals,
            // and marks the Moai as used.
            spawner.SpawnChests();
            new InteractableShadyGuy().Start();
            new ChargeShrine().Start();
            spawner.SpawnShrines();
            var moai = new InteractableShrineMoai();
            moai.Start();
            // This successful Interact is what the death test expects MoaiTracker.interacted to
            // keep as 1.
            moai.Interact();
        }

        /// <summary>
        /// Unopened chests and the interacted or disappeared counts are left out; the tests that
        /// need them read them directly.
        /// </summary>
        private static (int chests, int shadyGuys, int shrines, int moai) Totals() =>
            (ChestTracker.totalChests, ShadyGuyTracker.total, ChargeShrineTracker.total, MoaiTracker.total);

        /// <summary>
        /// Console.Out is put back in finally, so a throwing action cannot leave later tests
        /// writing into this discarded StringWriter.
        /// </summary>
        private static string Capture(Action action)
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try { action(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        [Fact]
        public void FirstRoundStartHookResetsAndEnablesTrackingLaterOnesResetNothing()
        {
            // Each hook is tried alone after a fresh teardown, since whichever fires first must do
            // the reset and the others must then do nothing.
            foreach (Action roundStart in new Action[] { game.StartPlaying, game.TryInit, game.CreateInstances })
            {
                game.OnDestroy();
                roundStart();
                // Chests spawned right after the hook are counted, so the hook alone turned
                // tracking on.
                spawner.SpawnChests();
                Assert.Equal(3, ChestTracker.totalChests);

                game.OnDestroy();
                // As Load leaves it: tracking on, and no round started yet.
                Plugin.disableTracker = false;
                PlayOneOfEach();
                roundStart();
                // The first round start wipes what was counted before it, except Moai, which gives
                // (0, 0, 0, 1).
                Assert.Equal((0, 0, 0, 1), Totals());

                PlayOneOfEach();
                // Once a round has started, no hook resets again: the second pass just adds 3
                // chests and one of each, and Moai goes from 1 to 2.
                game.StartPlaying();
                game.TryInit();
                game.CreateInstances();
                Assert.Equal((3, 1, 1, 2), Totals());
            }
        }

        [Fact]
        public void LoadedPluginCountsSpawnedAndOpenedChests()
        {
            spawner.SpawnChests();
            Assert.Equal((3, 3), (ChestTracker.totalChests, ChestTracker.unopenedChests));

            TrackStats.OnChestOpened();
            Assert.Equal((3, 2), (ChestTracker.totalChests, ChestTracker.unopenedChests));

            // Four opens against three chests must leave unopened at 0, not -1, while the total
            // stays 3.
            for (int i = 0; i < 3; i++) TrackStats.OnChestOpened();
            Assert.Equal((3, 0), (ChestTracker.totalChests, ChestTracker.unopenedChests));
        }

        [Fact]
        public void ShadyGuyCountsStartsSuccessfulInteractsAndDisappears()
        {
            var shady = new InteractableShadyGuy();
            shady.Start();
            shady.Interact();
            shady.Interact();
            shady.Disappear();

            Assert.Equal((1, 1, 1), (ShadyGuyTracker.total, ShadyGuyTracker.interacted, ShadyGuyTracker.disappeared));
        }

        [Fact]
        public void ChargeShrineCompleteLowersOnlyTheActiveCountAndNotBelowZero()
        {
            var first = new ChargeShrine();
            var second = new ChargeShrine();
            first.Start();
            second.Start();
            first.Complete();
            Assert.Equal((1, 2), (ChargeShrineTracker.ActiveShrineCount, ChargeShrineTracker.total));

            // Three Completes against two shrines must not push ActiveShrineCount below 0, while
            // total, the shrines started, stays 2.
            second.Complete();
            first.Complete();
            Assert.Equal((0, 2), (ChargeShrineTracker.ActiveShrineCount, ChargeShrineTracker.total));
        }

        [Fact]
        public void MoaiCountsEachMoaiShrineStartedAndSuccessfulInteracts()
        {
            // One spawn call places several shrines, two of them Moai.
            spawner.numShrines = 4;
            spawner.SpawnShrines();
            var moai = new InteractableShrineMoai();
            moai.Start();
            new InteractableShrineMoai().Start();
            // Two Moai Starts and one used shrine are expected to read (1, 2); the repeated
            // Interact fails and is not counted.
            moai.Interact();
            moai.Interact();

            Assert.Equal((1, 2), (MoaiTracker.interacted, MoaiTracker.total));
        }

        [Fact]
        public void DeathResetsAllButMoaiAndStopsTracking()
        {
            PlayOneOfEach();
            // Death clears chests, shady guys and charge shrines but keeps both the Moai total and
            // its interacted count.
            game.OnDied();
            Assert.Equal((0, 0, 0, 1), Totals());
            Assert.Equal(1, MoaiTracker.interacted);

            // Tracking stays off after death, so a whole second pass changes nothing.
            PlayOneOfEach();
            Assert.Equal((0, 0, 0, 1), Totals());
        }

        [Fact]
        public void PortalResumesTrackingAndKeepsCountsThroughRoundStartHooks()
        {
            PlayOneOfEach();
            game.OnDied();
            // The portal turns tracking back on without resetting, so the zeros and the kept Moai
            // count remain.
            new SpawnPlayerPortal().StartPortal();
            Assert.Equal((0, 0, 0, 1), Totals());

            PlayOneOfEach();
            // Round-start hooks after the portal reset nothing, so the second pass stays counted
            // as (3, 1, 1, 2).
            game.StartPlaying();
            game.TryInit();
            game.CreateInstances();
            Assert.Equal((3, 1, 1, 2), Totals());
        }

        [Fact]
        public void TeardownResetsEveryTrackerAndStopsTracking()
        {
            PlayOneOfEach();
            // Unlike death, teardown also clears the Moai total and its interacted count.
            game.OnDestroy();
            Assert.Equal((0, 0, 0, 0), Totals());
            Assert.Equal(0, MoaiTracker.interacted);

            // Tracking stays off after teardown, so another pass counts nothing until a round
            // starts.
            PlayOneOfEach();
            Assert.Equal((0, 0, 0, 0), Totals());
        }

        [Fact]
        public void TeardownHidesTheOverlayAndTheNextChestSpawnShowsItAgain()
        {
            spawner.SpawnChests();
            ChestOverlay overlay = GameObject.FindObjectOfType<ChestOverlay>();
            Assert.NotNull(overlay);

            // FindObjectOfType skips inactive objects, so a null here followed by the same
            // instance later shows teardown hid the overlay rather than destroying it, and a chest
            // spawn in the new round brings it back.
            string log = Capture(game.OnDestroy);
            Assert.Null(GameObject.FindObjectOfType<ChestOverlay>());
            Assert.Contains("Overlay hidden.", log);

            game.StartPlaying();
            spawner.SpawnChests();
            Assert.Same(overlay, GameObject.FindObjectOfType<ChestOverlay>());
        }

        [Fact]
        public void OverlayFrameDrawsTheCountsAndWaitsOnlyWhileNothingIsCounted()
        {
            PlayOneOfEach();
            TrackStats.OnChestOpened();
            new InteractableShadyGuy().Disappear();
            GameObject overlay = GameObject.FindObjectOfType<ChestOverlay>().gameObject;
            string Frame() => Capture(() => overlay.SendMessage("OnGUI"));

            // After one open, "Chests: 2/3" is two unopened of three spawned; RGBA(1, 1, 1, 1) is
            // the label's white text as the stub prints it.
            string frame = Frame();
            Assert.Contains("RGBA(1, 1, 1, 1) Chests: 2/3", frame);
            Assert.Contains("ShadyGuys: 1/1", frame);
            Assert.Contains("Shrines: 1/1", frame);
            Assert.Contains("Moai: 1/1", frame);

            // Moai counts alone still wait; a chest, a shady guy or an active charge shrine ends it.
            foreach (Action spawn in new Action[] { spawner.SpawnChests, new InteractableShadyGuy().Start, new ChargeShrine().Start })
            {
                // Each round dies first so every count but Moai is zero. The portal is needed
                // because tracking is off after death; without it the spawn would not be counted.
                game.OnDied();
                Assert.Contains("Waiting for spawns...", Frame());
                new SpawnPlayerPortal().StartPortal();
                spawn();
                Assert.DoesNotContain("Waiting for spawns...", Frame());
            }
        }

        [Fact]
        public void DestroyedOverlayResetsEveryTrackerAndIsBuiltAnew()
        {
            spawner.SpawnChests();
            ChestOverlay overlay = GameObject.FindObjectOfType<ChestOverlay>();
            game.OnDestroy();
            game.StartPlaying();
            // These give DestroyOverlay counts to clear without a chest spawn, which would show
            // the overlay again.
            new InteractableShadyGuy().Start();
            spawner.SpawnShrines();

            // No chest spawn showed the overlay again, so only its OnDestroy runs.
            OverlayManager.DestroyOverlay();
            // Destroying the overlay resets every tracker, Moai included, and leaves tracking off,
            // so the next pass counts nothing.
            Assert.Equal((0, 0, 0, 0), Totals());
            PlayOneOfEach();
            Assert.Equal((0, 0, 0, 0), Totals());

            // The old overlay was taken out of the live list, so the one found now must be newly
            // built and active.
            OverlayManager.CreateOverlay();
            Assert.NotSame(overlay, GameObject.FindObjectOfType<ChestOverlay>());
            Assert.NotNull(GameObject.FindObjectOfType<ChestOverlay>());
        }
    }
}
