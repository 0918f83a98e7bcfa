using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Asylum;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Asylum.Tests
{
    public class TitleTests
    {
        [Fact]
        public void Start_LoadsEveryTexture_ShowsTheSplash_AndOpensTheDoor()
        {
            using (GameRun run = new GameRun())
            {
                run.Until(() => run.State != state.Load);
                Assert.Equal(48, run.Get<int>("Load_Counter"));
                foreach (FieldInfo field in typeof(Game1).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                {
                    if (field.FieldType == typeof(Texture2D))
                        Assert.NotNull(field.GetValue(run.Game));
                    else if (field.FieldType == typeof(Texture2D[]))
                        Assert.All((Texture2D[])field.GetValue(run.Game), Assert.NotNull);
                }

                Assert.Equal(state.Splash, run.State);
                run.Until(() => run.State != state.Splash);
                Assert.Equal(120, run.Get<int>("Splash_Counter"));

                run.ToPressStart();
                Assert.Equal(state.Title, run.State);
                Assert.True(run.Get<bool>("Press_Start"));
                Assert.Equal(0, run.Get<title>("Title").Door);
            }
        }

        [Fact]
        public void PressStart_SignsIn_CreatesTheSave_WritesIt_AndShowsTheMenu()
        {
            using (GameRun run = new GameRun())
            {
                run.ToPressStart();
                run.Press(Buttons.Start);
                Assert.False(run.Get<bool>("Press_Start"));

                run.Until(() => run.Get<int>("SaveGameRequested") > 0);
                Assert.True(run.Get<bool>("Signed_In"));
                Assert.True(run.Get<bool>("DataLoaded"));
                Assert.Equal(0, new FileInfo(run.SaveFile).Length);

                run.Until(() => run.Get<int>("SaveGameRequested") == 0);
                using (FileStream file = File.OpenRead(run.SaveFile))
                    Assert.Equal(-1, ((Game1.SaveGameData)new XmlSerializer(typeof(Game1.SaveGameData)).Deserialize(file)).Level);
            }
        }

        [Fact]
        public void BackAtPressStart_EndsTheGame()
        {
            using (GameRun run = new GameRun())
            {
                run.ToPressStart();
                run.Press(Buttons.Back);
                Assert.True(run.Exited);
            }
        }

        [Fact]
        public void Menu_MovesAndWraps_AtSevenItemsInTrial_SixInTheFullGame_AndBackReturnsToPressStart()
        {
            using (GameRun run = new GameRun())
            {
                run.ToMenu();
                run.Press(Buttons.DPadUp);
                Assert.Equal(6, run.Get<int>("Menu_Selection"));
                run.Press(Buttons.DPadDown);
                Assert.Equal(0, run.Get<int>("Menu_Selection"));
                run.Press(Buttons.DPadDown);
                Assert.Equal(1, run.Get<int>("Menu_Selection"));

                Guide.IsTrialMode = false;
                run.Frames(1);
                run.Press(Buttons.DPadUp);
                Assert.Equal(5, run.Get<int>("Menu_Selection"));
                run.Press(Buttons.DPadDown);
                Assert.Equal(0, run.Get<int>("Menu_Selection"));

                run.Press(Buttons.Back);
                Assert.True(run.Get<bool>("Press_Start"));
            }
        }
    }
}
