// Example host: does ScriptHookVDotNet's part for DMV on the stand-in in stubs/ScriptHookVDotNet. It loads
// the script as the game would and plays the player's part from the commands on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

public static class Program
{
    public static void Main()
    {
        // Makes relative paths the script opens resolve against the folder the program runs from,
        // not the shell's current folder.
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        // The Script constructor adds the instance to Host.Scripts, so it needs no variable; every
        // Host.Frame runs it.
        new DMV.DMV();
        List<string> shown = new List<string>();
        string line;
        while ((line = Console.ReadLine()) != null && line != "quit")
        {
            string[] words = line.Split(' ');
            // Everything after the command word, trimmed, so "type John Smith" queues "John Smith"
            // as one input.
            string rest = line.Substring(words[0].Length).Trim();
            // Stays 0 for every command but wait, so the loop below runs exactly one frame.
            int time = 0;
            switch (words[0])
            {
                case "go":
                    // Number parses with a dot as decimal point whatever the machine's culture;
                    // fewer than three coordinates throws and ends the program.
                    Host.Go(new Vector3(Number(words[1]), Number(words[2]), Number(words[3])));
                    break;
                case "context":
                    Host.Pressed = GTA.Control.Context;
                    break;
                case "back":
                    Host.Pressed = GTA.Control.FrontendCancel;
                    break;
                case "key":
                    Host.Key = (Keys)Enum.Parse(typeof(Keys), rest, true);
                    break;
                case "type":
                    Host.Typed.Enqueue(rest);
                    break;
                case "money":
                    Host.Player.Money = int.Parse(rest);
                    break;
                case "enter":
                    Host.Enter();
                    break;
                case "leave":
                    Host.Leave();
                    break;
                case "crash":
                    Host.Crash();
                    break;
                case "dial":
                    Host.Dial(rest);
                    break;
                case "wait":
                    // Seconds to milliseconds: "wait 1.5" gives 1500, so frames run until GameTime
                    // has moved 1500 ms, 15 frames of 100 ms if no script calls Script.Wait.
                    time = (int)(Number(rest) * 1000);
                    break;
                case "map":
                    Map();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    // Skips the frame loop, so an unknown command costs no game time.
                    continue;
            }
            int end = Host.GameTime + time;
            // Runs at least one frame, so each command takes effect in the frame right after it.
            do
            {
                Host.Frame();
                foreach (string thing in Host.Screen)
                {
                    // Prints only lines not on the previous frame's screen, so a menu or timer
                    // drawn every frame is printed once until it changes or goes away.
                    if (!shown.Contains(thing))
                    {
                        Console.WriteLine(thing);
                    }
                }
                shown = new List<string>(Host.Screen);
            }
            while (Host.GameTime < end);
        }
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prints the world from the host's lists without running a frame.
    /// </summary>
    private static void Map()
    {
        foreach (Blip blip in Host.Blips)
        {
            Console.WriteLine("blip {0}: sprite {1}, colour {2}, at {3}, short range {4}, flashing {5}, route {6}", blip.Name, blip.Sprite, blip.Color, blip.Position, blip.IsShortRange, blip.IsFlashing, blip.ShowRoute);
        }
        foreach (Vehicle vehicle in Host.Vehicles)
        {
            Console.WriteLine("vehicle {0}: at {1}, colours {2}/{3}, plate '{4}'", vehicle.Model, vehicle.Position, vehicle.PrimaryColor, vehicle.SecondaryColor, vehicle.NumberPlate);
        }
        Ped player = Host.Player.Character;
        Console.WriteLine("player: at {0}, cash ${1}, frozen {2}, in a vehicle {3}", player.Position, Host.Player.Money, player.FreezePosition, player.CurrentVehicle != null);
    }
}
