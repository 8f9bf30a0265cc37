/*
 * Runs DMV on the stub host and checks what its frames show and what it leaves in the world and in
 * DMV.ini. Each test starts from Host.Reset and a fresh temporary game folder holding a copy of
 * scripts/DMV.ini from next to the test binaries, so no test reads settings another test wrote.
 * The helpers play the player's path in order: Buy at the counter, TakeTheoryTest in the theory
 * room, then StartDrivingTest in the car at the test place. Each helper relies on the state the
 * one before it left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using Xunit;

// The script as the game runs it: on the stand-in host, in a game folder of its own for each test.
// The host is static, so the tests stay in this one class and run one at a time.
public class DMVTests
{
    private static readonly Vector3 Counter = new Vector3(441.7724f, -981.3154f, 30.68961f);
    private static readonly Vector3 TheoryRoom = new Vector3(447.7359f, -975.9363f, 30.68959f);
    private static readonly Vector3 TestPlace = new Vector3(-63.02069f, -996.2662f, 29.01042f);
    /// <summary>
    /// One letter per question, in the order the questions come: Y means the right answer is yes, N
    /// means no.
    /// </summary>
    private const string RightAnswers = "NYNNYYNYYY";

    private readonly string ini;

    public DMVTests()
    {
        // The host is static, so the world, clock, input and screen left by an earlier test are
        // cleared before this test's script is created.
        Host.Reset();
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(folder, "scripts"));
        // Relative paths the script opens now point into this test's own folder.
        Directory.SetCurrentDirectory(folder);
        ini = Path.Combine(folder, "scripts", "DMV.ini");
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scripts", "DMV.ini"), ini);
    }

    private static List<string> Run(int frames)
    {
        List<string> seen = new List<string>();
        for (int i = 0; i < frames; i++)
        {
            Host.Frame();
            seen.AddRange(Host.Screen);
        }
        return seen;
    }

    private void WriteLicence()
    {
        // Replaces the copied settings with a licence already held; tests call it before new
        // DMV.DMV().
        File.WriteAllText(ini, "[DMV]\nFIRSTNAME=Ann\nLASTNAME=Lee\nDateBorn=03.04.1985\nLicense=Car Driving License\n");
    }

    private static void Buy()
    {
        Host.Go(Counter);
        // Queued in the order the tests expect them to be asked: first name, last name, date of
        // birth. Each GetUserInput call takes the next one.
        Host.Typed.Enqueue("John");
        Host.Typed.Enqueue("Smith");
        Host.Typed.Enqueue("01.02.1990");
        Host.Pressed = GTA.Control.Context;
        Run(1);
    }

    // Answers the ten questions, the first ones wrong; returns what the answers' frames show.
    private static List<string> TakeTheoryTest(int wrongAnswers)
    {
        Host.Go(TheoryRoom);
        List<string> seen = Run(1);
        for (int i = 0; i < RightAnswers.Length; i++)
        {
            // XOR flips the right answer for the first wrongAnswers questions. With wrongAnswers
            // 3, question 0 (right answer N) is answered Y, and from question 3 on every answer is
            // right.
            bool yes = RightAnswers[i] == 'Y' ^ i < wrongAnswers;
            Host.Key = yes ? Keys.Y : Keys.N;
            seen.AddRange(Run(1));
        }
        return seen;
    }

    // Buys, passes the theory test and sits in the DMV car at the test place; returns the frame after the timer starts.
    private static List<string> StartDrivingTest()
    {
        Buy();
        TakeTheoryTest(0);
        // Lets the result of the theory test and the setting-up of the driving test happen before
        // the player moves.
        Run(3);
        Host.Go(TestPlace);
        Host.Enter();
        return Run(2);
    }

    [Fact]
    public void LoadsAndMarksTheDmvOnTheMap()
    {
        new DMV.DMV();
        List<string> seen = Run(1);

        Assert.Contains(Host.Blips, b => b.Name == "DMV" && b.Color == BlipColor.Blue && b.IsShortRange && b.Position.Equals(Counter));
        // Z is the counter's 30.68961 minus one, giving 29.68961, printed by Vector3.ToString.
        Assert.Contains("marker: VerticalCylinder 441.7724 -981.3154 29.68961", seen);
    }

    [Fact]
    public void BuyingTheLicenceLeadsToTheTheoryRoom()
    {
        new DMV.DMV();
        Buy();

        Assert.Contains(Host.Blips, b => b.Position.Equals(TheoryRoom) && b.IsFlashing);
    }

    [Fact]
    public void WithoutFiveHundredDollarsTheLicenceIsNotSold()
    {
        new DMV.DMV();
        Host.Player.Money = 499;
        Host.Go(Counter);
        Host.Pressed = GTA.Control.Context;

        Assert.Contains("notify: ~r~You don't have enough money !~r~", Run(1));
        // Only the DMV blip exists, so no theory-room blip was made.
        Assert.Single(Host.Blips);
    }

    [Fact]
    public void TheTenQuestionsComeInOrderAndThreeWrongAnswersPass()
    {
        new DMV.DMV();
        Buy();
        // Distinct, because a question's help line can show on more than one frame.
        List<string> questions = TakeTheoryTest(3).Where(line => line.StartsWith("help:")).Distinct().ToList();

        Assert.True(Host.Player.Character.FreezePosition);
        Assert.Equal(10, questions.Count);
        Assert.Contains("overtake a vehicle", questions[0]);
        Assert.Contains("school zone", questions[1]);
        Assert.Contains("talk to people", questions[9]);
        Assert.Contains(Run(1), line => line.Contains("You have passed the theory test"));
        Run(1);
        Assert.Contains(Host.Blips, b => b.Name == "Driving Test" && b.ShowRoute);
        Assert.Equal(4, Host.Vehicles.Count);
    }

    [Fact]
    public void FourWrongAnswersFailTheTheoryTest()
    {
        new DMV.DMV();
        Buy();
        TakeTheoryTest(4);

        Assert.Contains(Run(1), line => line.Contains("You have failed the theory test"));
        Run(1);
        // Reset gives 1000; 500 left means the fee is kept after a failed theory test.
        Assert.Equal(500, Host.Player.Money);
        Assert.False(Host.Player.Character.FreezePosition);
        Assert.Empty(Host.Vehicles);
    }

    [Fact]
    public void PassingTheDrivingTestSavesTheLicenceAndTheContactShowsIt()
    {
        new DMV.DMV();
        Assert.Contains(StartDrivingTest(), line => line.EndsWith(" 3:00"));
        // 11 frames of 100 ms are 1.1 s, enough for the timer to reach 2:59.
        Assert.Contains(Run(11), line => line.EndsWith(" 2:59"));
        Host.Leave();
        // 30 frames are 3 s out of the car, yet 2:58 never shows, so the timer stops while the
        // player is away.
        List<string> away = Run(30);
        Assert.Contains("subtitle: ~r~Get back in the car !~r~", away);
        Assert.DoesNotContain(away, line => line.EndsWith(" 2:58"));
        Host.Enter();

        Assert.Contains(Run(2000), line => line.Contains("you have passed the driving test"));
        string settings = File.ReadAllText(ini);
        Assert.Contains("FIRSTNAME=John", settings);
        Assert.Contains("LASTNAME=Smith", settings);
        Assert.Contains("DateBorn=01.02.1990", settings);
        Assert.Contains("License=Car Driving License", settings);
        Assert.Equal(500, Host.Player.Money);
        Assert.Equal(Counter, Host.Player.Character.Position);
        Assert.Null(Host.Player.Character.CurrentVehicle);
        Assert.Empty(Host.Vehicles);

        Host.Dial("Driving License");
        Assert.Contains("menu: First Name: John", Run(2));
    }

    [Fact]
    public void ACrashFailsTheDrivingTestAndTheRetakeStartsAtThreeMinutes()
    {
        new DMV.DMV();
        StartDrivingTest();
        Run(30);
        Host.Crash();

        Assert.Contains(Run(1), line => line.Contains("you crashed the car"));
        Assert.Empty(Host.Vehicles);
        Assert.Equal(500, Host.Player.Money);
        Assert.Contains("License=EMPTY", File.ReadAllText(ini));
        // The retake buys and passes again, and its timer starts at 3:00, not where the crashed
        // run stopped.
        Assert.Contains(StartDrivingTest(), line => line.EndsWith(" 3:00"));
    }

    [Fact]
    public void ChangingTheNameSavesIt()
    {
        WriteLicence();
        new DMV.DMV();
        Host.Go(Counter);
        Host.Typed.Enqueue("Jane");
        Host.Typed.Enqueue("Doe");
        Host.Pressed = GTA.Control.Context;
        Run(1);

        string settings = File.ReadAllText(ini);
        Assert.Contains("FIRSTNAME=Jane", settings);
        Assert.Contains("LASTNAME=Doe", settings);
    }

    [Fact]
    public void TheContactShowsTheLicenceUntilBack()
    {
        WriteLicence();
        new DMV.DMV();
        Host.Dial("Driving License");
        List<string> seen = Run(2);

        Assert.Contains("menu: First Name: Ann", seen);
        Assert.Contains("menu: Last Name: Lee", seen);
        Assert.Contains("menu: Date of Born: 03.04.1985", seen);
        Assert.Contains("menu: Type of License: Car Driving License", seen);
        Host.Pressed = GTA.Control.FrontendCancel;
        // MenuPool.ProcessMenus closes the menu on the back control, so this frame draws no menu
        // line.
        Assert.DoesNotContain(Run(1), line => line.StartsWith("menu:"));
    }
}
