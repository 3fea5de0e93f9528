using Xunit;

// The trackers are statics and Load() patches once for the whole run, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MEGABONK_SIMPLE_MOD.Tests
{
    /// <summary>
    /// Loads the plug-in once, as BepInEx does, then plays the game's calls on the stand-ins so
    /// that Harmony runs the real postfixes.
    /// </summary>
    public class PluginTests
    {
        static PluginTests() => new Plugin().Load();

        private readonly GameManager game = new GameManager();
        private readonly SpawnInteractables spawner = new SpawnInteractables();

        [Fact]
        public void LoadedPluginCountsSpawnedChests()
        {
            game.StartPlaying();
            int before = ChestTracker.totalChests;

            spawner.numChests = 3;
            spawner.SpawnChests();

            Assert.Equal(before + 3, ChestTracker.totalChests);
        }
    }
}
