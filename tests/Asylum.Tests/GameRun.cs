using System;
using System.IO;
using System.Reflection;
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
        public bool Exited;

        public GameRun()
        {
            DataHome = Directory.CreateTempSubdirectory("asylum-test").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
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
        /// its door is open.
        /// </summary>
        public void UntilShown(state shown)
        {
            Until(() => State == shown && Get<int>("Fade") == 0 && Get<int>("FadeTarget") == 0 && (shown != state.Title || Get<title>("Title").Door == 0));
        }

        public void WriteSave(string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
            File.WriteAllText(SaveFile, text);
        }

        public void Dispose()
        {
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
}
