using System;
using System.IO;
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
        static PluginTests() => new Plugin().Load();

        private readonly GameManager game = new GameManager();
        private readonly SpawnInteractables spawner = new SpawnInteractables { numChests = 3 };

        public PluginTests()
        {
            game.OnDestroy();
            game.StartPlaying();
        }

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
        public void LoadedPluginCountsSpawnedChests()
        {
            spawner.SpawnChests();

            Assert.Equal(3, ChestTracker.totalChests);
        }

        [Fact]
        public void TeardownHidesTheOverlayAndTheNextChestSpawnShowsItAgain()
        {
            spawner.SpawnChests();
            ChestOverlay overlay = GameObject.FindObjectOfType<ChestOverlay>();
            Assert.NotNull(overlay);

            string log = Capture(game.OnDestroy);
            Assert.Null(GameObject.FindObjectOfType<ChestOverlay>());
            Assert.Contains("Overlay hidden.", log);

            game.StartPlaying();
            spawner.SpawnChests();
            Assert.Same(overlay, GameObject.FindObjectOfType<ChestOverlay>());
        }
    }
}
