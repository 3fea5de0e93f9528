using System;
using Assets.Scripts.Saves___Serialization.Progression.Stats;
using UnityEngine;

namespace MEGABONK_SIMPLE_MOD.Example
{
    /// <summary>
    /// Does the host's part: loads the plug-in as BepInEx does, makes the game call that each word
    /// on the command line names, and on "frame" draws the overlay once, as Unity's loop does.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            new Plugin().Load();

            var game = new GameManager();
            var spawner = new SpawnInteractables();
            var portal = new SpawnPlayerPortal();
            var shady = new InteractableShadyGuy();
            var charge = new ChargeShrine();
            var moai = new InteractableShrineMoai();

            foreach (string word in args)
            {
                // chests=N, shrines=N and rails=N need a number after the '='.
                int eq = word.IndexOf('=');
                string name = eq < 0 ? word : word.Substring(0, eq);
                int n = 0;
                bool number = eq >= 0 && int.TryParse(word.Substring(eq + 1), out n);

                switch (name)
                {
                    case "start": game.StartPlaying(); break;
                    case "init": game.TryInit(); break;
                    case "create": game.CreateInstances(); break;
                    case "chests" when number: spawner.numChests = n; spawner.SpawnChests(); break;
                    case "shrines" when number:
                        spawner.numShrines = n;
                        spawner.SpawnShrines();
                        moai = new InteractableShrineMoai();
                        moai.Start();
                        break;
                    case "rails" when number: spawner.numRails = n; spawner.SpawnShit(); break;
                    case "open": TrackStats.OnChestOpened(); break;
                    case "shady": shady = new InteractableShadyGuy(); shady.Start(); break;
                    case "buy": shady.Interact(); break;
                    case "leave": shady.Disappear(); break;
                    case "charge": charge = new ChargeShrine(); charge.Start(); break;
                    case "charged": charge.Complete(); break;
                    case "moai": moai.Interact(); break;
                    case "portal": portal.StartPortal(); break;
                    case "die": game.OnDied(); break;
                    case "quit": game.OnDestroy(); break;
                    // Only an active overlay is found, and at most one is active.
                    case "frame": GameObject.FindObjectOfType<ChestOverlay>()?.gameObject.SendMessage("OnGUI"); break;
                    default: Console.WriteLine($"Unknown word, skipped: {word}"); break;
                }
            }
        }
    }
}
