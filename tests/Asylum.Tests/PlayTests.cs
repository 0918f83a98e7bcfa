/*
 * Drives Game1 into a level through GameRun and checks play. It covers buying monsters with each
 * button against Level_Money and the button delay, the cap of a hundred monsters, towers killing a
 * monster, and winning with its save. It also covers failing and resetting, the Back dialog, the
 * Start pause, scrolling the view and the trial's stop at level index 12. Every test runs its
 * GameRuns inside using, so Dispose deletes the save folder, clears the held pad state and turns
 * trial mode back on. Game1's private fields are read and set by name, so renaming one breaks
 * these tests only when they run.
 */
using System.Collections.Generic;
using System.Linq;
using Asylum;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Asylum.Tests
{
    public class PlayTests
    {
        [Fact]
        public void Buying_TakesEachTypesCost_WaitsOutTheButtonDelay_AndNeedsTheMoney()
        {
            using (GameRun run = new GameRun())
            {
                // ToLevel(0) writes a save holding -1 and chooses Continue, so play begins at
                // level index 0 with its 1000 money.
                run.ToLevel(0);
                // In this order the buttons buy types 0 to 4, as the Type check in the loop
                // confirms; Y buys type 5 further down.
                Buttons[] buttons = { Buttons.A, Buttons.X, Buttons.B, Buttons.LeftShoulder, Buttons.RightShoulder };
                int money = 1000;
                for (int type = 0; type < buttons.Length; type++)
                {
                    // Buy waits until Button_Delay is back at zero and lets the pad go for a
                    // frame, so each of these buys is taken.
                    run.Buy(buttons[type]);
                    // Each buy takes Stats.Man_Cost for its type and fills the first free slot of
                    // Man, which is slot type here because the earlier buys filled the slots
                    // before it.
                    money -= run.Get<stats>("Stats").Man_Cost[type];
                    Assert.Equal(money, run.Get<int>("Level_Money"));
                    Assert.True(run.Men[type].Active);
                    Assert.Equal(type, run.Men[type].Type);

                    // This press comes straight after a buy, before Button_Delay has run out, so
                    // the test expects no money taken and no monster in the next slot.
                    run.Press(Buttons.A);
                    Assert.Equal(money, run.Get<int>("Level_Money"));
                    Assert.False(run.Men[type + 1].Active);
                }

                // The five buys leave 300, short of what Y costs, so the press buys nothing and
                // slot 5 stays free.
                run.Buy(Buttons.Y);
                Assert.Equal(300, run.Get<int>("Level_Money"));
                Assert.False(run.Men[5].Active);

                // With 700, buying Y leaves 0, so Y costs 700 here. A plain Press is enough
                // because the refused Y left Button_Delay at zero, and the test relies on that.
                run.Set("Level_Money", 700);
                run.Press(Buttons.Y);
                Assert.Equal(0, run.Get<int>("Level_Money"));
                Assert.Equal(5, run.Men[5].Type);
            }
        }

        [Fact]
        public void Buying_NeverHoldsMoreThanAHundredMonsters()
        {
            using (GameRun run = new GameRun())
            {
                run.ToLevel(0);
                // Every slot of Man is made active, so a buy with money to spare finds no free
                // slot.
                foreach (Monster man in run.Men)
                {
                    man.Active = true;
                    man.Type = 1;
                    man.Speed = 0;
                }
                run.Set("Level_Money", 10000);
                run.Press(Buttons.A);
                // The count stays at 100 and no slot turned into type 0, so the A press bought
                // nothing.
                Assert.Equal(100, run.Get<int>("Number_Of_Men"));
                Assert.All(run.Men, man => Assert.Equal(1, man.Type));
            }
        }

        [Fact]
        public void Fighting_TowersShootABoughtMonster_WhichDiesFadesAndFreesItsSlot()
        {
            using (GameRun run = new GameRun())
            {
                run.ToLevel(0);
                run.Press(Buttons.A);
                Monster man = run.Men[0];
                // Target is an index into Man, so 0 is the monster just bought into slot 0.
                run.Until(() => run.Towers.Any(t => t.Has_Target && t.Target == 0));
                run.Until(() => run.Get<List<bullet>>("Bullet").Count > 0);
                run.Until(() => man.Life < 100);
                Assert.NotEmpty(run.Get<List<blood>>("Blood"));
                run.Until(() => man.Is_Dying);
                // Once the monster is dying, no tower keeps it as its target.
                Assert.All(run.Towers, t => Assert.False(t.Has_Target && t.Target == 0));
                // The monster is still active when its death frames end; it goes inactive only
                // afterwards, with Fade at 0.
                run.Until(() => man.Frame == man.Frame_Death_End);
                Assert.True(man.Active);
                run.Until(() => !man.Active);
                Assert.Equal(0, man.Fade);

                // The freed slot 0 is used by the next buy, with Is_Dying cleared.
                run.Buy(Buttons.A);
                Assert.True(run.Men[0].Active);
                Assert.False(run.Men[0].Is_Dying);
            }
        }

        [Fact]
        public void Winning_SavesTheLevel_AndAStartsTheNext_UntilTheLastReturnsToTheTitle()
        {
            using (GameRun run = new GameRun())
            {
                run.ToLevel(0);
                // Every active monster is moved to this x after each buy, and the test expects
                // each one to count as saved. Five saved win level index 0.
                float exit = run.Get<stage>("Stage").Size + 128 - 64 + 150;
                for (int i = 0; i < 5; i++)
                {
                    run.Buy(Buttons.A);
                    foreach (Monster man in run.Men.Where(man => man.Active))
                        man.Position.X = exit;
                }
                run.Until(() => run.Get<bool>("Win_Level"));
                Assert.Equal(5, run.Get<int>("Saved"));
                // Winning requests a save; once it has been written, the file holds index 0.
                Assert.True(run.Get<int>("SaveGameRequested") > 0);
                run.Until(() => run.Get<int>("SaveGameRequested") == 0);
                Assert.Equal(0, run.SavedLevel);

                // After one idle frame, A starts the next level, index 1, with Win_Level cleared.
                run.Frames(1);
                run.Press(Buttons.A);
                run.UntilShown(state.Play);
                Assert.Equal(1, run.Get<int>("Level"));
                Assert.False(run.Get<bool>("Win_Level"));
            }
            using (GameRun run = new GameRun())
            {
                // Trial mode is off so the game doesn't stop at level index 12; Dispose turns it
                // back on.
                Guide.IsTrialMode = false;
                run.ToLevel(33);
                // The test expects LeftStick alone to win level index 33 at once, without a save
                // request; A then leads to the title with Press_Start off.
                run.Press(Buttons.LeftStick);
                Assert.True(run.Get<bool>("Win_Level"));
                Assert.Equal(0, run.Get<int>("SaveGameRequested"));
                run.Press(Buttons.A);
                run.UntilShown(state.Title);
                Assert.False(run.Get<bool>("Press_Start"));
            }
        }

        [Fact]
        public void Failing_ShowsLevelFailed_AndBackResetsTheLevel()
        {
            using (GameRun run = new GameRun())
            {
                run.ToLevel(0);
                run.Press(Buttons.A);
                // Money is cut only once bullets are in flight, so the reset below must clear them
                // too.
                run.Until(() => run.Get<List<bullet>>("Bullet").Count > 0);
                // With one monster and 300 money, the failure sum falls short of the 5 needed (see
                // RulesTests), so one frame is enough for the failure.
                run.Set("Level_Money", 300);
                run.Frames(1);
                Assert.True(run.Get<bool>("Level_Failed"));

                // Back resets the level: money is back to 1000, no monster is active, no bullets
                // remain, no tower has a target, every tower points at pi and Reset_Timer is
                // running.
                run.Press(Buttons.Back);
                Assert.False(run.Get<bool>("Level_Failed"));
                Assert.Equal(1000, run.Get<int>("Level_Money"));
                Assert.All(run.Men, man => Assert.False(man.Active));
                Assert.Empty(run.Get<List<bullet>>("Bullet"));
                Assert.All(run.Towers, t => Assert.False(t.Has_Target));
                Assert.All(run.Towers, t => Assert.Equal(MathHelper.Pi, t.Rotation, 3));
                Assert.True(run.Get<float>("Reset_Timer") > 0);
            }
        }

        [Fact]
        public void BackDialog_PausesPlay_AndItsAnswersKeepPlayingResetOrReturnToTheTitle()
        {
            using (GameRun run = new GameRun())
            {
                run.ToLevel(0);
                run.Press(Buttons.A);
                Monster man = run.Men[0];

                // "1" picks the dialog's first button and "" cancels it; each answer must resume
                // play.
                foreach (string keep in new[] { "1", "" })
                {
                    run.Press(Buttons.Back);
                    // Pause turns on while the message box waits, and five frames then leave the
                    // monster where it was.
                    run.Until(() => run.Get<bool>("Pause"));
                    float x = man.Position.X;
                    run.Frames(5);
                    Assert.Equal(x, man.Position.X);
                    // Dialog feeds the line to the message box's background read of Console.In, so
                    // the game sees the answer within a few frames.
                    run.Dialog.Type(keep);
                    run.Until(() => !run.Get<bool>("Pause"));
                    run.Frames(1);
                    Assert.True(man.Position.X > x);
                }

                run.Press(Buttons.Back);
                // "2" resets the level, and with it the money and the monster.
                run.Dialog.Type("2");
                run.Until(() => !man.Active);
                Assert.Equal(1000, run.Get<int>("Level_Money"));
                Assert.False(run.Get<bool>("Pause"));

                run.Press(Buttons.Back);
                // "3" fades back to the title.
                run.Dialog.Type("3");
                run.UntilShown(state.Title);
            }
        }

        [Fact]
        public void Pause_StartStopsEverything_AndStartResumes()
        {
            using (GameRun run = new GameRun())
            {
                run.ToLevel(0);
                run.Press(Buttons.A);
                Monster man = run.Men[0];
                run.Press(Buttons.Start);
                Assert.True(run.Get<bool>("Pause"));
                float x = man.Position.X;
                // Pause_Counter keeps changing while paused, even though the monster stays still.
                int counter = run.Get<int>("Pause_Counter");
                run.Frames(10);
                Assert.Equal(x, man.Position.X);
                Assert.NotEqual(counter, run.Get<int>("Pause_Counter"));

                run.Press(Buttons.Start);
                Assert.False(run.Get<bool>("Pause"));
                run.Frames(1);
                Assert.True(man.Position.X > x);
            }
        }

        [Fact]
        public void View_RightStickScrollsFifty_LeftStickTen_WithinTheStage()
        {
            using (GameRun run = new GameRun())
            {
                run.ToLevel(0);
                stage view = run.Get<stage>("Stage");
                // Full right on the right stick scrolls View_X by 50 in one frame, and full right
                // on the left stick by 10, so 50 then 60.
                run.Hold(0, right: new Vector2(1, 0));
                run.Frames(1);
                Assert.Equal(50, view.View_X);
                run.Hold(0, left: new Vector2(1, 0));
                run.Frames(1);
                Assert.Equal(60, view.View_X);
                run.Frames(200);
                // Scrolling stops at Size - 1024, and 100 frames of full left on the right stick
                // bring it back to 0.
                Assert.Equal(view.Size - 1024, view.View_X);
                run.Hold(0, right: new Vector2(-1, 0));
                run.Frames(100);
                Assert.Equal(0, view.View_X);
            }
        }

        [Fact]
        public void TrialEnd_AtLevelThirteen_StopsBuying_AndAReachesTheMarketplace()
        {
            using (GameRun run = new GameRun())
            {
                run.ToLevel(12);
                // At level index 12 in trial, A buys nothing and prints the marketplace line
                // instead. The marketplace answers unpaid, so trial mode stays on, the money stays
                // at that level's table value and no monster is active.
                Assert.Contains("MARKETPLACE", run.Printed(() => run.Press(Buttons.A)));
                Assert.True(Guide.IsTrialMode);
                Assert.Equal(run.Get<stats>("Stats").Level_Money[12], run.Get<int>("Level_Money"));
                Assert.All(run.Men, man => Assert.False(man.Active));
            }
        }
    }
}
