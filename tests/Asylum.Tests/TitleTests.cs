using System.Linq;
using System.Reflection;
using Asylum;
using Microsoft.Xna.Framework.Graphics;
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
    }
}
