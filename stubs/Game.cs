// Stand-ins for the game's own types, with the members the patches name. Their bodies are plain:
// the game's work isn't rebuilt. Patched methods are NoInlining so no caller skips a patch.
using System.Runtime.CompilerServices;

public class GameManager
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartPlaying()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TryInit()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CreateInstances()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDied()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
    }
}

public class SpawnInteractables
{
    public int numChests;
    public int numShrines;
    public int numRails;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SpawnChests()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SpawnShrines()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SpawnShit()
    {
    }
}

/// <summary>
/// Interact answers true the first time and false once the shrine is used.
/// </summary>
public class InteractableShrineMoai
{
    private bool used;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Interact()
    {
        if (used) return false;
        used = true;
        return true;
    }
}

/// <summary>
/// Interact answers true the first time and false once the shady guy is used.
/// </summary>
public class InteractableShadyGuy
{
    public Assets.Scripts.Inventory__Items__Pickups.Items.EItemRarity rarity;
    private bool used;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Interact()
    {
        if (used) return false;
        used = true;
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Disappear()
    {
    }
}

public class ChargeShrine
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Complete()
    {
    }
}

public class SpawnPlayerPortal
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartPortal()
    {
    }
}

namespace Assets.Scripts.Inventory__Items__Pickups.Items
{
    public enum EItemRarity { Common }
}

namespace Assets.Scripts.Saves___Serialization.Progression.Stats
{
    public static class TrackStats
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnChestOpened()
        {
        }
    }
}
