/*
 * Walks Game1 from its first frame through the title: loading and splash, Press Start with sign-in
 * and the first save, and the main menu with its items. The menu has seven items in trial and six
 * in the full game. The tests cover where each item leads: a new game, Continue, random levels,
 * help, music, the catalogue and the marketplace, and also the error shown for a corrupt save.
 * Choose counts DPadDown presses from item 0, so the indices 0 to 6 used here follow the menu's
 * order. Each GameRun starts with an empty data folder, so without WriteSave there is no save
 * file.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Asylum;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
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
                // Loading is done when Load_Counter reaches 48. The loop then checks that every
                // Texture2D field and every entry of every Texture2D[] field of Game1 is set.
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
                // The splash leaves once Splash_Counter has reached 120.
                Assert.Equal(120, run.Get<int>("Splash_Counter"));

                run.ToPressStart();
                Assert.Equal(state.Title, run.State);
                // With the fade done and the door at 0, the title waits at Press Start.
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
                // Start clears Press_Start at once; sign-in and loading follow in later frames.
                Assert.False(run.Get<bool>("Press_Start"));

                run.Until(() => run.Get<int>("SaveGameRequested") > 0);
                Assert.True(run.Get<bool>("Signed_In"));
                Assert.True(run.Get<bool>("DataLoaded"));
                // Without a save, the file first exists empty while the save request is pending.
                // After the write it holds level -1, so Continue starts at index 0.
                Assert.Equal(0, new FileInfo(run.SaveFile).Length);

                run.Until(() => run.Get<int>("SaveGameRequested") == 0);
                Assert.Equal(-1, run.SavedLevel);
            }
        }

        [Fact]
        public void BackAtPressStart_EndsTheGame()
        {
            using (GameRun run = new GameRun())
            {
                run.ToPressStart();
                run.Press(Buttons.Back);
                // Exited is set from the game's Exiting event in GameRun.
                Assert.True(run.Exited);
            }
        }

        [Fact]
        public void Menu_MovesAndWraps_AtSevenItemsInTrial_SixInTheFullGame_AndBackReturnsToPressStart()
        {
            using (GameRun run = new GameRun())
            {
                run.ToMenu();
                // Up from item 0 wraps to the last item, 6 in trial, and down from 6 wraps to 0.
                run.Press(Buttons.DPadUp);
                Assert.Equal(6, run.Get<int>("Menu_Selection"));
                run.Press(Buttons.DPadDown);
                Assert.Equal(0, run.Get<int>("Menu_Selection"));
                run.Press(Buttons.DPadDown);
                Assert.Equal(1, run.Get<int>("Menu_Selection"));

                // In the full game the last item is 5, so up from 0 wraps there.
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

        [Fact]
        public void NewGame_StartsLevelOne_WithItsTowersMoneyAndVoice()
        {
            using (GameRun run = new GameRun())
            {
                run.ToMenu();
                // Item 0 starts level index 0 as a fixed level with six towers and 1000 money. Its
                // voice cue "vo (0)" is created, but IsPrepared is false.
                run.Choose(0);
                run.UntilShown(state.Play);
                Assert.Equal(0, run.Get<int>("Level"));
                Assert.False(run.Get<bool>("Is_Random"));
                Assert.Equal(6, run.Towers.Count);
                Assert.Equal(1000, run.Get<int>("Level_Money"));
                Cue voice = run.Get<Cue>("Help");
                Assert.Equal("vo (0)", voice.Name);
                Assert.False(voice.IsPrepared);
            }
        }

        [Fact]
        public void Continue_StartsTheLevelAfterTheSavedOne_OrLevelOneWithoutASave()
        {
            using (GameRun run = new GameRun())
            {
                // ToLevel(5) writes a save holding 4; Continue keeps it in savegamedata and starts
                // index 5 with that level's money from the table.
                run.ToLevel(5);
                Assert.Equal(4, run.Get<Game1.SaveGameData>("savegamedata").Level);
                Assert.Equal(5, run.Get<int>("Level"));
                Assert.Equal(Stats(run).Level_Money[5], run.Get<int>("Level_Money"));
            }
            using (GameRun run = new GameRun())
            {
                run.ToMenu();
                // With no save, Continue starts index 0 like a new game.
                run.Choose(1);
                run.UntilShown(state.Play);
                Assert.Equal(0, run.Get<int>("Level"));
            }
        }

        static stats Stats(GameRun run)
        {
            // Reads Game1's private level tables.
            return run.Get<stats>("Stats");
        }

        [Fact]
        public void RandomLevels_AreLockedInTrial_AndInTheFullGameBuildSevenToThirteenTowers()
        {
            using (GameRun run = new GameRun())
            {
                run.ToMenu();
                // In trial, item 2 does nothing: 20 frames later the state is still Title and
                // FadeTarget is still 0.
                run.Choose(2);
                run.Frames(20);
                Assert.Equal(state.Title, run.State);
                Assert.Equal(0, run.Get<int>("FadeTarget"));

                // As after winning the last fixed level: the random level's index is past the
                // fixed levels' tables, and it needs 5 saved like every random level.
                Guide.IsTrialMode = false;
                run.Set("Level", 33);
                run.Frames(1);
                run.Choose(2);
                run.UntilShown(state.Play);
                Assert.True(run.Get<bool>("Is_Random"));
                int towers = run.Towers.Count;
                // A random level builds 7 to 13 towers and gives 1000 money for each one.
                Assert.InRange(towers, 7, 13);
                Assert.Equal(towers * 1000, run.Get<int>("Level_Money"));
                // Even the smallest random level, 7 towers with 7000 money, gives a failure sum of
                // 70 against the 5 needed, so five frames with nothing bought don't fail it.
                run.Frames(5);
                Assert.False(run.Get<bool>("Level_Failed"));
            }
        }

        [Fact]
        public void HowToPlay_ShowsHelp_AndBackOrB_ReturnToTheTitle()
        {
            using (GameRun run = new GameRun())
            {
                run.ToMenu();
                // Both Back and B leave help for the title, and Press_Start stays off.
                foreach (Buttons leave in new[] { Buttons.Back, Buttons.B })
                {
                    run.Choose(3);
                    run.UntilShown(state.Help);
                    run.Press(leave);
                    run.UntilShown(state.Title);
                    Assert.False(run.Get<bool>("Press_Start"));
                }
            }
        }

        [Fact]
        public void Music_TogglesItsLabelAndTheMusicCategoryVolume()
        {
            using (GameRun run = new GameRun())
            {
                run.ToMenu();
                // The Music category's volume is the first entry of AudioCategory's private
                // _volume array.
                AudioCategory music = run.Get<AudioEngine>("MyAudioEngine").GetCategory("Music");
                FieldInfo volume = typeof(AudioCategory).GetField("_volume", BindingFlags.Instance | BindingFlags.NonPublic);

                // Choosing item 4 turns the music off, so it starts on; A on the same item turns
                // it on again.
                run.Choose(4);
                Assert.False(run.Get<bool>("Music_Is_On"));
                Assert.Equal(0f, ((float[])volume.GetValue(music))[0]);
                run.Press(Buttons.A);
                Assert.True(run.Get<bool>("Music_Is_On"));
                Assert.Equal(1f, ((float[])volume.GetValue(music))[0]);
            }
        }

        [Fact]
        public void Catalogue_SlidesWrapsAndZooms_AndBOrBackLeave()
        {
            using (GameRun run = new GameRun())
            {
                run.ToMenu();
                run.Choose(5);
                run.UntilShown(state.Options);
                // The catalogue opens at image 13, and Image changes only once a slide's
                // Move_Duration has run down to 0.
                GameViewState view = run.Get<GameViewState>("MIROVIA");
                Assert.Equal(13, view.Image);

                run.Press(Buttons.DPadRight);
                run.Until(() => view.Move_Duration == 0);
                Assert.Equal(14, view.Image);
                // A left stick pushed full left for one frame moves back one image, like DPadLeft.
                run.Hold(0, new Vector2(-1, 0));
                run.Frames(1);
                run.Release();
                run.Until(() => view.Move_Duration == 0);
                Assert.Equal(13, view.Image);

                // 25 is the last image: right from 25 wraps to 0, and left from 0 wraps back to
                // 25.
                view.Image = 25;
                run.Press(Buttons.DPadRight);
                run.Until(() => view.Move_Duration == 0);
                Assert.Equal(0, view.Image);
                run.Press(Buttons.DPadLeft);
                run.Until(() => view.Move_Duration == 0);
                Assert.Equal(25, view.Image);

                // A zooms in until Zoom_Timer reaches Zoom_Timer_Max, and A again zooms back out
                // to 0.
                run.Press(Buttons.A);
                run.Until(() => view.Zoom_Timer == view.Zoom_Timer_Max);
                run.Press(Buttons.A);
                run.Until(() => view.Zoom_Timer == 0);
                Assert.False(view.Is_Zoomed);

                run.Press(Buttons.A);
                run.Frames(5);
                // B while zoomed only zooms out and stays in Options; once the zoom is done, Back
                // leaves.
                run.Press(Buttons.B);
                Assert.False(view.Is_Zoomed);
                Assert.Equal(state.Options, run.State);
                run.Until(() => view.Zoom_Timer == 0);
                run.Press(Buttons.Back);
                run.UntilShown(state.Title);

                run.Choose(5);
                run.UntilShown(state.Options);
                // B alone also leaves when the view is not zoomed.
                run.Press(Buttons.B);
                run.UntilShown(state.Title);
            }
        }

        [Fact]
        public void UnlockFullGame_ReachesTheMarketplace_WhichAnswersUnpaid()
        {
            using (GameRun run = new GameRun())
            {
                run.ToMenu();
                // Item 6 prints the marketplace line. The answer is unpaid, so trial mode stays
                // on, the selection goes back to 0 and up still wraps to item 6.
                Assert.Contains("MARKETPLACE", run.Printed(() => run.Choose(6)));
                run.Frames(1);
                Assert.True(Guide.IsTrialMode);
                Assert.Equal(0, run.Get<int>("Menu_Selection"));
                run.Press(Buttons.DPadUp);
                Assert.Equal(6, run.Get<int>("Menu_Selection"));
            }
        }

        [Fact]
        public void CorruptSave_ShowsFileLoadError_ResetsProgress_AndReturnsToPressStart()
        {
            using (GameRun run = new GameRun())
            {
                // The save holds text that is not XML, so reading it fails.
                run.WriteSave("not a save");
                run.ToPressStart();
                run.Press(Buttons.Start);
                // A failed read shows FILE LOAD ERROR, undoes the sign-in, sets Level to -1 and
                // leaves the title at Press Start.
                run.Until(() => run.Get<error>("Error").Show);
                Assert.Equal("FILE LOAD ERROR", run.Get<error>("Error").Title);
                Assert.True(run.Get<bool>("Press_Start"));
                Assert.False(run.Get<bool>("Signed_In"));
                Assert.Equal(-1, run.Get<int>("Level"));
                // "1" answers the error's message box and closes it.
                run.Dialog.Type("1");
                run.Until(() => !run.Get<error>("Error").Show);
                Assert.True(run.Get<bool>("Press_Start"));
            }
        }
    }
}
