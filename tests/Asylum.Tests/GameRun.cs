using System;
using System.IO;
using System.Reflection;
using Asylum;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Asylum.Tests
{
    /// <summary>
    /// Runs Game1 itself a frame at a time under Xvfb, with its saves in a temporary
    /// XDG_DATA_HOME, and reads its private state by reflection.
    /// </summary>
    sealed class GameRun : IDisposable
    {
        public readonly Game1 Game;
        public readonly string DataHome;
        public bool Exited;

        public GameRun()
        {
            DataHome = Directory.CreateTempSubdirectory("asylum-test").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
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

        /// <summary>
        /// From the first frame to the title with the door open at Press Start.
        /// </summary>
        public void ToPressStart()
        {
            Until(() => State == state.Title && Get<title>("Title").Door == 0 && Get<int>("Fade") == 0);
        }

        public void Dispose()
        {
            Game.Dispose();
            Guide.IsTrialMode = true;
            Directory.Delete(DataHome, true);
        }
    }
}
