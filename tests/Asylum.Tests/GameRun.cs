using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Asylum;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Asylum.Tests
{
    /// <summary>
    /// Runs Game1 itself a frame at a time under Xvfb, with its saves in a temporary
    /// XDG_DATA_HOME, reads its private state by reflection and holds pad one's buttons
    /// through the controller stand-in.
    /// </summary>
    sealed class GameRun : IDisposable
    {
        static readonly FieldInfo Held = typeof(Game1).Assembly.GetType("Microsoft.Xna.Framework.Input.GamePad").GetField("Held", BindingFlags.Static | BindingFlags.NonPublic);

        public readonly Game1 Game;
        public readonly string DataHome;
        public readonly Answers Dialog = new Answers();
        public bool Exited;

        public GameRun()
        {
            DataHome = Directory.CreateTempSubdirectory("asylum-test").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            Console.SetIn(Dialog);
            Release();
            Game = new Game1();
            Game.IsFixedTimeStep = false;
            Game.Exiting += (sender, args) => Exited = true;
        }

        /// <summary>
        /// The save file as StorageDevice.OpenContainer places it for this test host.
        /// </summary>
        public string SaveFile
        {
            get { return Path.Combine(DataHome, Assembly.GetEntryAssembly().GetName().Name, "Asylum_Save", "Asylum_Save.sav"); }
        }

        /// <summary>
        /// The level index in the save file.
        /// </summary>
        public int SavedLevel
        {
            get
            {
                using (FileStream file = File.OpenRead(SaveFile))
                    return ((Game1.SaveGameData)new XmlSerializer(typeof(Game1.SaveGameData)).Deserialize(file)).Level;
            }
        }

        public T Get<T>(string name)
        {
            return (T)Field(name).GetValue(Game);
        }

        public void Set(string name, object value)
        {
            Field(name).SetValue(Game, value);
        }

        static FieldInfo Field(string name)
        {
            return typeof(Game1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        public state State { get { return Get<state>("State"); } }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        /// <summary>
        /// Runs frames until the condition holds, failing after a limit.
        /// </summary>
        public void Until(Func<bool> condition, int limit = 3000)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < limit, "the condition was not reached in " + limit + " frames");
                Game.RunOneFrame();
            }
        }

        public void Hold(Buttons buttons, Vector2 left = default(Vector2), Vector2 right = default(Vector2))
        {
            Held.SetValue(null, new GamePadState(left, right, 0, 0, buttons));
        }

        public void Release()
        {
            Held.SetValue(null, new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, (Buttons)0));
        }

        /// <summary>
        /// Holds the buttons for one frame, then releases them for one.
        /// </summary>
        public void Press(Buttons buttons, Vector2 left = default(Vector2))
        {
            Hold(buttons, left);
            Frames(1);
            Release();
            Frames(1);
        }

        /// <summary>
        /// From the first frame to the title with the door open at Press Start.
        /// </summary>
        public void ToPressStart()
        {
            UntilShown(state.Title);
        }

        /// <summary>
        /// Presses Start at the title and waits for the menu, its save read or created.
        /// </summary>
        public void ToMenu()
        {
            ToPressStart();
            Press(Buttons.Start);
            Until(() => Get<bool>("Signed_In") && Get<bool>("DataLoaded") && Get<int>("SaveGameRequested") == 0);
        }

        /// <summary>
        /// Moves the menu's selection down to the item and presses A on it.
        /// </summary>
        public void Choose(int item)
        {
            for (int i = 0; i < item; i++)
                Press(Buttons.DPadDown);
            Press(Buttons.A);
        }

        /// <summary>
        /// Waits until the fade has brought that state in and ended, and on the title until
        /// its door is open; then runs one frame with nothing held, as a player lets go of
        /// the button that chose the screen.
        /// </summary>
        public void UntilShown(state shown)
        {
            Until(() => State == shown && Get<int>("Fade") == 0 && Get<int>("FadeTarget") == 0 && (shown != state.Title || Get<title>("Title").Door == 0));
            Frames(1);
        }

        /// <summary>
        /// What the game prints on standard output while the action runs.
        /// </summary>
        public string Printed(Action action)
        {
            StringWriter output = new StringWriter();
            TextWriter standardOutput = Console.Out;
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(standardOutput);
            }
            return output.ToString();
        }

        public void WriteSave(string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
            File.WriteAllText(SaveFile, text);
        }

        public Monster[] Men { get { return Get<Monster[]>("Man"); } }

        public List<tower> Towers { get { return Get<List<tower>>("Tower"); } }

        /// <summary>
        /// Waits out the button delay with the pad let go, then presses the button.
        /// </summary>
        public void Buy(Buttons button)
        {
            Until(() => Get<stats>("Stats").Button_Delay == 0);
            Frames(1);
            Press(button);
        }

        /// <summary>
        /// Starts the fixed level of that index the way a player does: Continue from a save
        /// that holds the index before it.
        /// </summary>
        public void ToLevel(int index)
        {
            WriteSave("<?xml version=\"1.0\"?><SaveGameData><Level>" + (index - 1) + "</Level></SaveGameData>");
            ToMenu();
            Choose(1);
            UntilShown(state.Play);
        }

        public void Dispose()
        {
            Dialog.End();
            Game.Dispose();
            // Disposing a game shuts OpenAL down but leaves MonoGame's sound system marked as
            // set up, so the next game of this process would have no sound device.
            FieldInfo sound = typeof(SoundEffect).GetField("_systemState", BindingFlags.Static | BindingFlags.NonPublic);
            sound.SetValue(null, Enum.ToObject(sound.FieldType, 0));
            Held.SetValue(null, null);
            Guide.IsTrialMode = true;
            Directory.Delete(DataHome, true);
        }
    }

    /// <summary>
    /// Standard input for the message-box stand-in: each line waits until the test types it.
    /// </summary>
    sealed class Answers : TextReader
    {
        readonly BlockingCollection<string> lines = new BlockingCollection<string>();

        public void Type(string line)
        {
            lines.Add(line);
        }

        public void End()
        {
            lines.CompleteAdding();
        }

        public override string ReadLine()
        {
            string line;
            return lines.TryTake(out line, -1) ? line : null;
        }
    }
}
