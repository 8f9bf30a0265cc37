// Stand-in for GTA V and ScriptHookVDotNet 2 (assembly ScriptHookVDotNet2): not the game, only a plain host
// with the members DMV calls. GTA.Native.Host holds the world, runs the frames and takes the player's input;
// the example host and the tests drive it and read what each frame shows on the screen.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTA.Math;
using GTA.Native;

namespace GTA
{
    public abstract class Script
    {
        public event EventHandler Tick;
        public event KeyEventHandler KeyDown;

        protected Script()
        {
            Host.Scripts.Add(this);
        }

        // The script waits while the game goes on.
        public static void Wait(int ms)
        {
            // Unlike ScriptHookVDotNet, whose Wait pauses the script while the game keeps running
            // frames, this stub returns at once and only moves the clock forward by ms.
            Host.GameTime += ms;
        }

        internal void Run()
        {
            if (Host.Key != Keys.None)
            {
                KeyDown?.Invoke(this, new KeyEventArgs(Host.Key));
            }
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }

    // An INI file: sections and keys are case-insensitive, as on Windows.
    public class ScriptSettings
    {
        private string path;
        private List<string> lines = new List<string>();

        public static ScriptSettings Load(string path)
        {
            ScriptSettings settings = new ScriptSettings();
            settings.path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (File.Exists(settings.path))
            {
                settings.lines.AddRange(File.ReadAllLines(settings.path));
            }
            return settings;
        }

        public T GetValue<T>(string section, string name, T defaultValue)
        {
            int end;
            int line = Find(section, name, out end);
            if (line < 0)
            {
                return defaultValue;
            }
            string value = lines[line].Substring(lines[line].IndexOf('=') + 1).Trim();
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public void SetValue<T>(string section, string name, T value)
        {
            int end;
            int line = Find(section, name, out end);
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (line >= 0)
            {
                lines[line] = lines[line].Substring(0, lines[line].IndexOf('=') + 1) + text;
                return;
            }
            if (end < 0)
            {
                lines.Add("[" + section + "]");
                end = lines.Count;
            }
            lines.Insert(end, name + "=" + text);
        }

        public void Save()
        {
            File.WriteAllLines(path, lines);
        }

        // The line of the key, or -1; end is the line after the section's last one, or -1 without the section.
        private int Find(string section, string name, out int end)
        {
            string current = null;
            end = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    current = line.Trim('[', ']');
                }
                if (line.Length > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase))
                {
                    end = i + 1;
                    if (string.Equals(line.Split('=')[0].Trim(), name, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }

    public enum BlipSprite
    {
        PersonalVehicleCar = 1
    }

    public enum BlipColor
    {
        Blue = 1
    }

    public enum MarkerType
    {
        VerticalCylinder
    }

    public enum VehicleHash
    {
        Primo
    }

    public enum VehicleColor
    {
        MetallicTaxiYellow
    }

    public enum Control
    {
        Context,
        FrontendCancel
    }

    public class Blip
    {
        public Vector3 Position;
        public BlipSprite Sprite;
        public BlipColor Color;
        public string Name;
        public bool IsShortRange;
        public bool IsFlashing;
        public bool ShowRoute;

        public bool Exists()
        {
            return Host.Blips.Contains(this);
        }

        public void Remove()
        {
            Host.Blips.Remove(this);
        }
    }

    public class Vehicle
    {
        public VehicleHash Model;
        public Vector3 Position;
        public VehicleColor PrimaryColor;
        public VehicleColor SecondaryColor;
        public string NumberPlate;
        public bool HasCollidedWithAnything;

        public bool Exists()
        {
            return Host.Vehicles.Contains(this);
        }

        public void Delete()
        {
            Host.Vehicles.Remove(this);
            if (Host.Player.Character.CurrentVehicle == this)
            {
                Host.Player.Character.CurrentVehicle = null;
            }
        }
    }

    public class Ped
    {
        public Vector3 Position;
        public bool FreezePosition;
        public Vehicle CurrentVehicle;

        public bool IsInVehicle(Vehicle vehicle)
        {
            return CurrentVehicle == vehicle;
        }

        // No ped but the player is in this world.
        public void Delete()
        {
        }
    }

    public class Player
    {
        public Ped Character = new Ped();
        public int Money;
    }

    public static class World
    {
        public static Blip CreateBlip(Vector3 position)
        {
            Blip blip = new Blip { Position = position };
            Host.Blips.Add(blip);
            return blip;
        }

        /// <summary>
        /// The heading is ignored here; ScriptHookVDotNet spawns the vehicle facing it.
        /// </summary>
        public static Vehicle CreateVehicle(VehicleHash model, Vector3 position, float heading)
        {
            Vehicle vehicle = new Vehicle { Model = model, Position = position };
            Host.Vehicles.Add(vehicle);
            return vehicle;
        }

        /// <summary>
        /// Direction, rotation, scale and colour are ignored; ScriptHookVDotNet draws the marker
        /// with them, while here it is only a screen line.
        /// </summary>
        public static void DrawMarker(MarkerType type, Vector3 position, Vector3 direction, Vector3 rotation, Vector3 scale, Color color)
        {
            Host.Show("marker", type + " " + position);
        }
    }

    public static class Game
    {
        public static Player Player
        {
            get { return Host.Player; }
        }

        public static int GameTime
        {
            get { return Host.GameTime; }
        }

        /// <summary>
        /// The control group index is ignored here; in ScriptHookVDotNet it picks which input group
        /// is read.
        /// </summary>
        public static bool IsControlJustPressed(int index, Control control)
        {
            return Host.Pressed == control;
        }

        public static bool IsKeyPressed(Keys key)
        {
            return Host.Key == key;
        }

        // The on-screen keyboard: what the player typed, or "" as if cancelled.
        public static string GetUserInput(string prompt, int maxLength)
        {
            string text = Host.Typed.Count > 0 ? Host.Typed.Dequeue() : "";
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }

        /// <summary>
        /// Nothing fades here; ScriptHookVDotNet fades the screen over ms milliseconds.
        /// </summary>
        public static void FadeScreenOut(int ms)
        {
            Host.Show("fade", "out " + ms);
        }

        public static void FadeScreenIn(int ms)
        {
            Host.Show("fade", "in " + ms);
        }
    }

    public static class UI
    {
        /// <summary>
        /// blinking is ignored; ScriptHookVDotNet flashes the notification when it is true.
        /// </summary>
        public static void Notify(string message, bool blinking = false)
        {
            Host.Show("notify", message);
        }

        public static void ShowHelpMessage(string message, int duration = 5000, bool sound = true)
        {
            Host.Show("help", message);
        }

        /// <summary>
        /// The duration is ignored: ScriptHookVDotNet keeps the subtitle up for that many
        /// milliseconds, while here it shows only on the frame that calls it.
        /// </summary>
        public static void ShowSubtitle(string message, int duration)
        {
            Host.Show("subtitle", message);
        }
    }
}

namespace GTA.Math
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float DistanceTo(Vector3 other)
        {
            return (float)System.Math.Sqrt((X - other.X) * (X - other.X) + (Y - other.Y) * (Y - other.Y) + (Z - other.Z) * (Z - other.Z));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", X, Y, Z);
        }
    }
}

namespace GTA.Native
{
    // The host's side: the world, the frames, the player's input and the screen.
    public static class Host
    {
        public const int FrameTime = 100;

        public static Player Player;
        public static int GameTime;
        public static List<Script> Scripts;
        public static List<Blip> Blips;
        public static List<Vehicle> Vehicles;
        public static Queue<string> Typed;
        public static Control? Pressed;
        public static Keys Key;
        public static string Dialled;
        public static int DialledAt;
        public static List<string> Screen;

        static Host()
        {
            Reset();
        }

        public static void Reset()
        {
            Player = new Player { Money = 1000 };
            GameTime = 0;
            Scripts = new List<Script>();
            Blips = new List<Blip>();
            Vehicles = new List<Vehicle>();
            Typed = new Queue<string>();
            Pressed = null;
            Key = Keys.None;
            Dialled = null;
            Screen = new List<string>();
        }

        // One frame: each script gets the key pressed, then its tick; a press lasts this frame only.
        public static void Frame()
        {
            Screen.Clear();
            foreach (Script script in Scripts)
            {
                script.Run();
            }
            GameTime += FrameTime;
            Pressed = null;
            Key = Keys.None;
        }

        public static void Show(string kind, object what)
        {
            Screen.Add(kind + ": " + what);
        }

        public static void Go(Vector3 position)
        {
            Ped player = Player.Character;
            if (!player.FreezePosition)
            {
                player.Position = position;
                if (player.CurrentVehicle != null)
                {
                    player.CurrentVehicle.Position = position;
                }
            }
        }

        // Gets into the nearest vehicle within a few metres.
        public static void Enter()
        {
            Ped player = Player.Character;
            player.CurrentVehicle = Vehicles.Where(v => v.Position.DistanceTo(player.Position) < 5f).OrderBy(v => v.Position.DistanceTo(player.Position)).FirstOrDefault();
        }

        public static void Leave()
        {
            Player.Character.CurrentVehicle = null;
        }

        public static void Crash()
        {
            if (Player.Character.CurrentVehicle != null)
            {
                Player.Character.CurrentVehicle.HasCollidedWithAnything = true;
            }
        }

        public static void Dial(string name)
        {
            Dialled = name;
            DialledAt = GameTime;
        }
    }
}
