/*
 * Runs a driving-licence exam as a game script whose whole flow lives in onTick, driven by the
 * SceneActive flag and the SceneID step number. The player pays at a counter marker, answers ten
 * yes/no theory questions in a room, then drives a spawned car for a three-minute countdown
 * without hitting anything. Passing writes the player's typed name, date and a licence type into
 * scripts\DMV.ini. The phone contact then opens a NativeUI menu built from those settings. The ini
 * file is reloaded every tick, so values saved by one step are what the next tick's checks and the
 * menu read.
 */
using System;
using System.Collections.Generic;
using GTA;
using GTA.Math;
using GTA.Native;
using NativeUI;
using iFruitAddon2;
using System.Windows.Forms;
using System.Drawing;







namespace DMV
{
    /// <summary>
    /// Game script whose constructor reads settings and registers handlers; the game then calls
    /// onTick every frame for as long as the script is loaded.
    /// </summary>
    public class DMV : Script
    {
        //Blips
        private Blip dmv;
        /// <summary>
        /// Blip for the theory room while walking there, reused for the driving-test start once the
        /// theory part is passed; removed when the player reaches each spot.
        /// </summary>
        private Blip theory;

        private Ped copped;

        // Exam vehicle 
        private Vehicle dmvvehicle;

        /// <summary>
        /// Parked cars spawned near the test car in step 12; all three are deleted when the test
        /// ends by crash or by passing.
        /// </summary>
        private Vehicle masina1;

        private Vehicle masina2;

        private Vehicle masina3;

        


        /// <summary>
        /// Settings loaded from scripts\DMV.ini; it is replaced by a fresh load on every tick, so
        /// anything saved to the file is seen again on the next frame.
        /// </summary>
        private ScriptSettings config;
        private string firstname;
        private string secondname;
        private string dateborn;
        /// <summary>
        /// Holds "EMPTY" when the player has no licence; that value decides whether the counter
        /// offers the exam or a name change, and whether the phone contact exists.
        /// </summary>
        private string typeoflicense;

        //Cerinte Design Meniu Permis de conducere
        private UIMenu DrivingLicenseMenu;
        private MenuPool LicenseMenuPool;
        private UIMenuItem firstnameitem;
        private UIMenuItem secondnameitem;
        private UIMenuItem datebornitem;
        private UIMenuItem licenseitem;

        //I-Fruit

        iFruitAddon2.CustomiFruit _iFruit;
        /// <summary>
        /// Phone contact whose answer handler shows the licence menu; it is only created when a
        /// licence is held, either at start-up or right after passing.
        /// </summary>
        iFruitContact contactA;


        //Legi si norme.
        private int correctanswers = 0;
        private int incorrectanswers = 0;
        /// <summary>
        /// Current exam step: 0 walk to the room, 1 to 10 questions, 11 scoring, 12 spawning, 13
        /// reaching and entering the car, 14 timed drive. Only read while SceneActive is true.
        /// </summary>
        private int SceneID;
        private bool SceneActive;
        /// <summary>
        /// Name and date typed at the counter; they stay in memory and are written to the ini file
        /// only when the driving test is passed.
        /// </summary>
        private string nume;
        private string prenume;
        private string datanasterii;
        private Ped cop1;
        private Vehicle copveh1;
        private bool urmarit;
        private int Urmaritindex;
        private bool UrmaritActive;

        //Cerinte Practica 
        private int timer = 0;

        //vectors
        private Vector3 plata = new Vector3(441.7724f, -981.3154f, 30.68961f);
        /// <summary>
        /// Theory room spot; the player must stand within 1 unit of it to start the questions.
        /// </summary>
        private Vector3 sala = new Vector3(447.7359f, -975.9363f, 30.68959f);
        /// <summary>
        /// Driving-test start point, used for the route blip, the test car spawn and the spot the
        /// player is put back on after a crash.
        /// </summary>
        private Vector3 traseu = new Vector3(-63.02069f, -996.2662f, 29.01042f);


        /// <summary>
        /// Spawn points for the three parked cars, all near the test car with almost the same
        /// heading.
        /// </summary>
        private Vector3 car1traseu = new Vector3(-68.00735f, -1009.951f, 28.75941f);
        private Vector3 car2traseu = new Vector3(-77.50155f, -1035.599f, 28.07559f);
        private Vector3 car3traseu = new Vector3(-82.4174f, -1048.748f, 27.64618f);
        /// <summary>
        /// Pool that draws the countdown bar; it holds testTimer only between entering the car in
        /// step 13 and the end of step 14.
        /// </summary>
        private TimerBarPool timerBarPool = new TimerBarPool();
        private TextTimerBar testTimer = null;
        /// <summary>
        /// Countdown state: min and sec tick down once per second, newSec is sec padded to two
        /// digits, and time is the "m:ss" text shown on the bar.
        /// </summary>
        private int min = 3; // minute
        private int sec = 0; // secunde
        private string newSec = "00";
        private string time; // timpul

        /// <summary>
        /// Reads the saved licence data, adds the phone contact only if a licence is held, hooks
        /// the tick handler, puts the DMV blip on the counter and builds the licence menu once from
        /// the values just read.
        /// </summary>
        public DMV()
        {
            // The fields are still null when passed as defaults here, so a missing key leaves the
            // field null.
            config = ScriptSettings.Load("scripts\\DMV.ini");

            firstname = config.GetValue<string>("DMV", "FIRSTNAME", firstname);
            secondname = config.GetValue<string>("DMV", "LASTNAME", secondname);
            dateborn = config.GetValue<string>("DMV", "DateBorn", dateborn);
            typeoflicense = config.GetValue<string>("DMV", "License", typeoflicense);

            _iFruit = new CustomiFruit();
            // A null licence type also counts as "held" here, because only the exact string
            // "EMPTY" skips the contact.
            if (typeoflicense != "EMPTY")
            {
                contactA = new iFruitContact("Driving License");
                contactA.Answered += Answered1;
                contactA.DialTimeout = 0;
                contactA.Active = true;
                contactA.Icon = ContactIcon.ChatIcon;
                _iFruit.Contacts.Add(contactA);
            }


            // KeyDown is hooked to an empty handler; all key input is polled inside onTick.
            Tick += onTick;
            KeyDown += onKeyDown;

            // Sprite 137 is cast from a raw number; it is drawn blue and only shows on the minimap
            // when the player is near.
            dmv = World.CreateBlip(plata);
            dmv.Sprite = (BlipSprite)137;
            dmv.Color = BlipColor.Blue;
            dmv.Name = "DMV";
            dmv.IsShortRange = true;

            // The pool must exist before DrivingLicense runs, because that method adds its menu to
            // it.
            LicenseMenuPool = new MenuPool();
            DrivingLicense();
        }

        /// <summary>
        /// Runs every frame: reloads the settings, handles the counter prompt, advances the exam
        /// one step of the state machine, then draws the counter marker, processes menus and
        /// updates the phone. Every Script.Wait inside blocks this script for that long, so nothing
        /// else in it runs meanwhile.
        /// </summary>
        private void onTick(object sender, EventArgs e)
        {
            // Reloading each frame is how a name change or a newly saved licence reaches the
            // "EMPTY" check below without restarting the script.
            config = ScriptSettings.Load("scripts\\DMV.ini");

            firstname = config.GetValue<string>("DMV", "FIRSTNAME", firstname);
            secondname = config.GetValue<string>("DMV", "LASTNAME", secondname);
            dateborn = config.GetValue<string>("DMV", "DateBorn", dateborn);
            typeoflicense = config.GetValue<string>("DMV", "License", typeoflicense);

            // The counter prompt is skipped while an exam is running, so the exam cannot be bought
            // again mid-test.
            if (Game.Player.Character.Position.DistanceTo(plata) < 2f && !SceneActive)
            {
                if (typeoflicense == "EMPTY")
                {
                    UI.ShowHelpMessage("Press ~INPUT_CONTEXT~ to buy the driver license ! $500", 500, false);
                    // The money check only gates the start; the $500 is taken later, when the
                    // theory test is failed or the driving test ends.
                    if (Game.IsControlJustPressed(2, GTA.Control.Context) && !(Game.Player.Money < 500))
                    {
                        // GetUserInput blocks until the player confirms; the limits are 32
                        // characters for the names and 10 for the date.
                        nume = Game.GetUserInput("First Name", 32);

                        prenume = Game.GetUserInput("Last Name", 32);

                        datanasterii = Game.GetUserInput("Date Born", 10);
                        // Starting at step 0 with a new flashing blip on the room; the blip is
                        // removed again when the player reaches it.
                        SceneActive = true;
                        SceneID = 0;

                        theory = World.CreateBlip(sala);
                        theory.IsFlashing = true;
                    }
                    else if (Game.IsControlJustPressed(2, GTA.Control.Context) && Game.Player.Money < 500)
                    {
                        UI.Notify("~r~You don't have enough money !~r~", true);
                    }
                }
                else
                {
                    // With a licence held, the same control rewrites the saved names straight
                    // away; the menu labels only change when the phone contact rebuilds the menu.
                    UI.ShowHelpMessage("Press ~INPUT_CONTEXT~ to change your name !", 500, false);
                    if (Game.IsControlJustPressed(2, GTA.Control.Context))
                    {
                        string newFirstName = Game.GetUserInput("First Name", 32);
                        // Saving after each name means the first name is kept even if the second
                        // prompt is left unchanged.
                        config.SetValue<string>("DMV", "FIRSTNAME", newFirstName);
                        config.Save();

                        string newLastName = Game.GetUserInput("Last Name", 32);
                        config.SetValue<string>("DMV", "LASTNAME", newLastName);
                        config.Save();

                    }

                }
            } 
            // Only one case runs per tick, so each step waits until a later frame before the next
            // step starts.
            if (SceneActive)
            {
                switch (SceneID)
                {
                    case 0:
                        {
                        
                            //start
                            correctanswers = 0;
                            // These resets run on every frame spent walking to the room, so a new
                            // attempt after failing starts from zero.
                            incorrectanswers = 0;

                            
                            // Success needs the player within 1 unit of the room point; until then
                            // a short subtitle is shown again each frame.
                            if (Game.Player.Character.Position.DistanceTo(sala) > 1f)
                            {
                                UI.ShowSubtitle("~y~Go to the theory test room !~y~", 100);
                            }
                            else
                            {
                                theory.Remove();
                                // The player stays frozen through all ten questions and is
                                // unfrozen in step 11 whether the test is passed or failed.
                                Game.Player.Character.FreezePosition = true;
                                UI.Notify("~g~The theory test begins !~g~");
                                SceneID = 1;
                            }
                        }
                        break;
                    // Each question step polls Y and N every frame, adds one to the matching
                    // counter and moves to the next step. IsKeyPressed reports a held key, so the
                    // 1.5 second wait keeps one press from also answering the following question
                    // on the next frame.
                    case 1:
                        {
                            //1

                            UI.ShowHelpMessage("~y~If to overtake a vehicle you have to exceed the speed limit is it legal?~y~", 100, true);
                            UI.Notify("~g~If the question is true press Y if not press N~g~");
                            // On this question Y counts as incorrect and N as correct; the later
                            // steps flip this per question, so the key that scores lies in each
                            // case's increments.
                            if(Game.IsKeyPressed(Keys.Y))
                            {
                                Script.Wait(1500);
                                incorrectanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 2;
                            }
                            // Both ifs are checked, so holding Y and N together counts both
                            // answers on this frame.
                            if(Game.IsKeyPressed(Keys.N))
                            {
                                Script.Wait(1500);
                                correctanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 2;
                            }
                        }
                        break;
                    case 2:
                        {
                            //2
                            UI.ShowHelpMessage("~y~Is it legal to overtake in a school zone ?~y~", 100, true);
                            if(Game.IsKeyPressed(Keys.Y))
                            {
                                Script.Wait(1500);
                                correctanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 3;
                            }
                            if(Game.IsKeyPressed(Keys.N))
                            {
                                Script.Wait(1500);
                                incorrectanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 3;
                            }
                        }
                        break;
                    case 3:
                        {
                            //3
                            UI.ShowHelpMessage("~y~Is it ilegal to drive with 130 KMH on a highway ?~y~", 100, true);
                            if (Game.IsKeyPressed(Keys.Y))
                            {
                                Script.Wait(1500);
                                incorrectanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 4;
                            }
                            if (Game.IsKeyPressed(Keys.N))
                            {
                                Script.Wait(1500);
                                correctanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 4;
                            }
                        }
                        break;
                    case 4:
                        {
                            //4
                            UI.ShowHelpMessage("~y~Is it legal to drive with 50 KMH in a school zone ?~y~", 100, true);
                            if(Game.IsKeyPressed(Keys.Y))
                            {
                                Script.Wait(1500);
                                incorrectanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 5;
                            }
                            if(Game.IsKeyPressed(Keys.N))
                            {
                                Script.Wait(1500);
                                correctanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 5;
                            }
                        }
                        break;
                    case 5:
                        {
                            //5
                            UI.ShowHelpMessage("~y~Is it ilegal to eat while driving a car ?~y~", 100, true);
                            if (Game.IsKeyPressed(Keys.Y))
                            {
                                Script.Wait(1500);
                                correctanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 6;
                            }
                            if (Game.IsKeyPressed(Keys.N))
                            {
                                Script.Wait(1500);
                                incorrectanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 6;
                            }
                        }
                        break;
                    case 6:
                        {
                            //6
                            UI.ShowHelpMessage("~y~Is it legal to smoke while driving ?~y~", 100, true);
                            if (Game.IsKeyPressed(Keys.Y))
                            {
                                Script.Wait(1500);
                                correctanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 7;
                            }
                            if (Game.IsKeyPressed(Keys.N))
                            {
                                Script.Wait(1500);
                                incorrectanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 7;
                            }
                        }
                        break;
                    case 7:
                        {
                            //7
                            UI.ShowHelpMessage("~y~Is it legal to try concept vehicles on the public roads ?~y~", 100, true);
                            if (Game.IsKeyPressed(Keys.Y))
                            {
                                Script.Wait(1500);
                                incorrectanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 8;
                            }
                            if (Game.IsKeyPressed(Keys.N))
                            {
                                Script.Wait(1500);
                                correctanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 8;
                            }
                        }
                        break;
                    case 8:
                        {
                            //8
                            UI.ShowHelpMessage("~y~Is it legal to drive with 50 KMH in the city ?~y~", 100, true);
                            if (Game.IsKeyPressed(Keys.Y))
                            {
                                Script.Wait(1500);
                                correctanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 9;
                            }
                            if (Game.IsKeyPressed(Keys.N))
                            {
                                Script.Wait(1500);
                                incorrectanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 9;
                            }
                        }
                        break;
                    case 9:
                        {
                            //9
                            UI.ShowHelpMessage("~y~Is it legal to use measuring speed objects ?~y~", 100, true);
                            if (Game.IsKeyPressed(Keys.Y))
                            {
                                Script.Wait(1500);
                                correctanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 10;
                            }
                            if (Game.IsKeyPressed(Keys.N))
                            {
                                Script.Wait(1500);
                                incorrectanswers++;
                                UI.Notify("~y~Next question ...~y~");
                                SceneID = 10;
                            }
                        }
                        break;
                    // The last question shows its help text without the duration and flag passed
                    // to the others, and notifies before waiting rather than after.
                    case 10:
                        {
                            //10
                            UI.ShowHelpMessage("~y~Is it legal to talk to people in the car while driving ?~y~");
                            if (Game.IsKeyPressed(Keys.Y))
                            {
                                correctanswers++;
                                UI.Notify("~y~Theory test is finished ...~y~");
                                Script.Wait(1500);
                                SceneID = 11;
                            }
                            if (Game.IsKeyPressed(Keys.N))
                            {
                                incorrectanswers++;
                                UI.Notify("~y~Theory test is finished ...~y~");
                                Script.Wait(1500);
                                SceneID = 11;
                            }
                        }
                        break;
                    // Four or more wrong answers fail; for example 7 right and 3 wrong passes, 6
                    // right and 4 wrong fails.
                    case 11:
                        {
                            if(incorrectanswers >= 4)
                            {
                                UI.Notify("~r~You have failed the theory test with ~r~" + incorrectanswers + "~r~ incorrect answers !~r~");
                                UI.Notify("Come back when you're ready for the theory test .");
                                Game.Player.Character.FreezePosition = false;
                                // A failed theory test takes the fee and ends the exam; the player
                                // must pay at the counter again to retry.
                                Game.Player.Money -= 500;
                                SceneActive = false;
                                SceneID = 0;
                            }
                            else
                            {
                               
                                UI.Notify("~g~You have passed the theory test with ~g~" + correctanswers + "~g~ correct answers and ~g~" + incorrectanswers + "~g~ incorrect answers !~g~");
                                UI.Notify("~y~Moving onto the driving test !~y~");
                                Game.Player.Character.FreezePosition = false;
                                SceneID = 12;
                            }
                        }
                        break;
                    case 12:
                        {
                            // cream blipul de sters pt theory

                            theory = World.CreateBlip(traseu);
                            // Step 12 runs for one frame only: it creates the route blip, the test
                            // car and the parked cars, then goes straight to step 13 so nothing is
                            // spawned twice.
                            if (theory.Exists())
                            {
                                theory.Sprite = BlipSprite.PersonalVehicleCar;
                                theory.Color = (BlipColor)50;
                                theory.Name = "Driving Test";
                                theory.ShowRoute = true;
                            }

                            // cream vehiculul

                            dmvvehicle = World.CreateVehicle(VehicleHash.Primo, traseu, 159.6664f);
                            if (dmvvehicle.Exists())
                            {
                                dmvvehicle.PrimaryColor = VehicleColor.MetallicTaxiYellow;
                                dmvvehicle.SecondaryColor = VehicleColor.MetallicTaxiYellow;
                                dmvvehicle.NumberPlate = " DMV";
                            }

                            // The parked cars are styled like the test car and face nearly the
                            // same way.
                            masina1 = World.CreateVehicle(VehicleHash.Primo, car1traseu, 159.6664f);
                            masina2 = World.CreateVehicle(VehicleHash.Primo, car2traseu, 159.5451f);
                            masina3 = World.CreateVehicle(VehicleHash.Primo, car3traseu, 159.1879f);
                            if (masina1.Exists())
                            {
                                masina1.PrimaryColor = VehicleColor.MetallicTaxiYellow;
                                masina1.SecondaryColor = VehicleColor.MetallicTaxiYellow;
                                masina1.NumberPlate = " DMV";
                            }
                            if (masina2.Exists())
                            {
                                masina2.PrimaryColor = VehicleColor.MetallicTaxiYellow;
                                masina2.SecondaryColor = VehicleColor.MetallicTaxiYellow;
                                masina2.NumberPlate = " DMV";
                            }
                            if (masina3.Exists())
                            {
                                masina3.PrimaryColor = VehicleColor.MetallicTaxiYellow;
                                masina3.SecondaryColor = VehicleColor.MetallicTaxiYellow;
                                masina3.NumberPlate = " DMV";
                            }
                            // Each Exists check only guards the styling; the vehicle references
                            // are used in later steps either way.
                            SceneID = 13;
                        }
                        break;
                    case 13:
                        {
                            // The marker is drawn 2 units below the start point so the 5-unit
                            // cylinder sits around it; three-argument FromArgb makes it opaque
                            // yellow.
                            if (Game.Player.Character.Position.DistanceTo(traseu) > 3f)
                            {
                                World.DrawMarker(MarkerType.VerticalCylinder, new Vector3(-63.02069f, -996.2662f, 27.01042f), new Vector3(), new Vector3(), new Vector3(5,5,5), Color.FromArgb(255,255,0));
                                UI.ShowSubtitle("~y~Go to the driving test location !~y~", 100);
                            }
                            else
                            {
                                // Inside 3 units the route line is turned off, but the blip stays
                                // until the player sits in the test car.
                                if (theory.Exists())
                                {
                                    theory.ShowRoute = false;
                                }

                                // daca nu stai in masina afiseza text
                                if (!Game.Player.Character.IsInVehicle(dmvvehicle))
                                {
                                    UI.ShowSubtitle("~y~Enter the driving test vehicle !~y~", 100);
                                }
                                else
                                {
                                    // Entering the car starts the countdown: the bar shows "3:00"
                                    // from min=3 and newSec "00", and timer stores the game time
                                    // the first second is counted from.
                                    theory.Remove();
                                    UI.Notify("~y~Drive around carefully with this vehicle until the timer is over !~y~");
                                    time = min.ToString() + ":" + newSec;
                                    testTimer = new TextTimerBar("~g~Driving Test !~g~", time);
                                    timerBarPool.Add(testTimer);
                                    timer = Game.GameTime;
                                    SceneID = 14;

                                }
                            }
                            
                        }
                        break;
                    // Step 14 runs every frame of the drive: it pauses the clock when the player
                    // is outside the car, ends the test on a collision or when the time runs out,
                    // ticks the clock and draws the bar.
                    case 14:
                        {

                            if (!Game.Player.Character.IsInVehicle(dmvvehicle))
                            {
                                UI.ShowSubtitle("~r~Get back in the car !~r~", 100);
                                // Resetting timer every frame outside the car stops the countdown,
                                // since a second is only counted once 1000 ms pass without a
                                // reset.
                                timer = Game.GameTime;
                            }

                            // stop daca a lovit ceva

                            if (dmvvehicle.HasCollidedWithAnything)
                            {
                                // A crash fades out, puts the player back at the start point,
                                // deletes the spawned cars and the bar, restores the 3:00 clock,
                                // charges the fee and returns to the counter state.
                                Game.FadeScreenOut(2000);
                                Script.Wait(2000);
                                Game.Player.Character.Position = traseu;
                                dmvvehicle.Delete();
                                timerBarPool.Remove(testTimer);
                                testTimer = null;
                                min = 3;
                                sec = 0;
                                newSec = "00";
                                masina1.Delete();
                                masina2.Delete();
                                masina3.Delete();
                                if (copped != null)
                                {
                                    copped.Delete();
                                }
                                Game.FadeScreenIn(2000);
                                UI.Notify("~r~The driving test is over, you crashed the car !~r~");
                                // After this the rest of case 14 still runs on this frame, but
                                // with testTimer null the pass check and the countdown are
                                // skipped.
                                Game.Player.Money -= 500;
                                SceneActive = false;
                                SceneID = 0;
                            }

                            // if timer ends
                            if(testTimer != null)
                            {

                            // This zero check runs before the per-second decrement, so 0:00 is
                            // shown for at least one frame before the pass is handled.
                            if(min == 0 && sec == 0)
                            {
                                Game.FadeScreenOut(2000);
                                Script.Wait(2000);
                                // sec and newSec are already 0 and "00" here, so only min needs
                                // resetting for the next attempt.
                                timerBarPool.Remove(testTimer);
                                testTimer = null;
                                min = 3;
                                masina1.Delete();
                                masina2.Delete();
                                masina3.Delete();
                                dmvvehicle.Delete();

                                // setam valorile in config file
                                config.SetValue<string>("DMV", "FIRSTNAME", nume);
                                    // The typed names and date and the licence text are written
                                    // and saved one by one; from the next tick the reload sees a
                                    // licence that is not "EMPTY", so the counter offers a name
                                    // change instead.
                                    config.Save();
                                    config.SetValue<string>("DMV", "LASTNAME", prenume);
                                    config.Save();
                                    config.SetValue<string>("DMV", "DATEBORN", datanasterii);
                                    config.Save();
                                    config.SetValue<string>("DMV", "LICENSE", "Car Driving License");
                                    config.Save();

                                // iFruit

                                _iFruit = new CustomiFruit();
                                    // A new phone object with the licence contact is made here,
                                    // because at start-up it was skipped while the licence was
                                    // "EMPTY".
                                    contactA = new iFruitContact("Driving License");
                                    contactA.Answered += Answered1;
                                    contactA.DialTimeout = 0;
                                    contactA.Active = true;
                                    contactA.Icon = ContactIcon.ChatIcon;
                                    _iFruit.Contacts.Add(contactA);
                                // mai departe

                                Game.Player.Character.Position = plata;
                                // The player is moved back to the counter, and the fee is taken on
                                // passing just as on failing.
                                Game.FadeScreenIn(2000);
                                UI.Notify("~g~Congratulations, you have passed the driving test !~g~");
                                UI.Notify("~y~Driving License +1~y~");
                                Game.Player.Money -= 500;
                                SceneActive = false;
                                SceneID = 0;




                            }
                            }
                            






                            // Counts one second each time more than 1000 ms of game time have
                            // passed since timer, and restarts the wait from the current time, so
                            // late frames do not add up to extra seconds.
                            if (Game.GameTime > timer + 1000 && testTimer != null)
                            {
                                timer = Game.GameTime;
                                // Borrowing a minute at 0 seconds: from 3:00 the first tick gives
                                // 2:59, and 180 ticks reach 0:00.
                                if (sec > 0)
                                {
                                    sec--;
                                }
                                else
                                {
                                    sec = 59;
                                    min--;
                                }
                                // One-digit seconds get a leading zero, so 2:05 is shown instead
                                // of 2:5.
                                if (sec.ToString().Length == 1)
                                {
                                    newSec = "0" + sec.ToString();
                                }
                                else
                                {
                                    newSec = sec.ToString();
                                }
                                time = min.ToString() + ":" + newSec;
                                testTimer.Text = time;
                            }

                            if (timerBarPool != null)
                            {
                                timerBarPool.Draw();
                            }
                        }
                        break;
                }
            }
            // The blue counter marker is drawn every frame, 1 unit below the counter point,
            // whether or not an exam is running.
            World.DrawMarker(MarkerType.VerticalCylinder, new Vector3(441.7724f, -981.3154f, 29.68961f), new Vector3(), new Vector3(), new Vector3(1, 1, 1), Color.FromArgb(0, 0, 255));

            // Processing the pool each frame is what draws the licence menu and handles its input
            // once the phone makes it visible.
            if (LicenseMenuPool != null)
            {
                LicenseMenuPool.ProcessMenus();
            }
            // The phone must be updated every frame for the contact to appear and answer calls.
            _iFruit.Update();

        }
        private void onKeyDown(object sender, KeyEventArgs e)
        {



        }

        /// <summary>
        /// Builds a new menu with four read-only rows, each showing one saved value (names, date,
        /// licence type) as its right label, and adds it to the pool. The labels copy the fields at
        /// call time, so a later config change only shows up after another call.
        /// </summary>
        private void DrivingLicense()
        {
            // Each call makes a new menu and field reference; the previous menu stays in the pool
            // but is no longer the one shown.
            DrivingLicenseMenu = new UIMenu("Driving License", "");
            LicenseMenuPool.Add(DrivingLicenseMenu);

            firstnameitem = new UIMenuItem("First Name", "");
            firstnameitem.SetRightLabel(firstname);

            secondnameitem = new UIMenuItem("Last Name", "");
            secondnameitem.SetRightLabel(secondname);

            datebornitem = new UIMenuItem("Date of Born", "");
            datebornitem.SetRightLabel(dateborn);

            licenseitem = new UIMenuItem("Type of License");
            licenseitem.SetRightLabel(typeoflicense);

            DrivingLicenseMenu.AddItem(firstnameitem);
            DrivingLicenseMenu.AddItem(secondnameitem);

            DrivingLicenseMenu.AddItem(datebornitem);
            DrivingLicenseMenu.AddItem(licenseitem);
        }

        /// <summary>
        /// Handler for the phone contact: when the menu is hidden, rebuilds it from the latest
        /// reloaded settings, shows it and closes the phone.
        /// </summary>
        private void Answered1(iFruitContact contact)
        {
            // While the menu is open, calling the contact again does nothing, so the open menu is
            // never rebuilt under the player.
            if (!DrivingLicenseMenu.Visible)
            {
                DrivingLicense();
                DrivingLicenseMenu.Visible = true;
                _iFruit.Close(0);
            }
        }

        }
    

   
}
