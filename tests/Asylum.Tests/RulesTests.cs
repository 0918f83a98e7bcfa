/*
 * Checks the game's rules: the angle helpers in MyMath as plain calls, and in running levels how
 * towers choose targets, which glow colour a tower skips, how a defender shields another monster,
 * and the sum that fails a level. The level tests place monsters by setting Position.X on the
 * bought Monster objects, which the game goes on using, and then run frames until the effect
 * shows.
 */
using System.Collections.Generic;
using System.Linq;
using Asylum;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Asylum.Tests
{
    public class RulesTests
    {
        [Fact]
        public void Angles_RunClockwiseFromUp_AndGetVectorInvertsGetAngle()
        {
            // Angles are in radians, clockwise from up in screen coordinates where y grows
            // downward: (0,-1) is 0, (1,0) is pi/2 and (0,1) is pi.
            Assert.Equal(0f, MyMath.GetAngle(new Vector2(0, -1)), 5);
            Assert.Equal(MathHelper.PiOver2, MyMath.GetAngle(new Vector2(1, 0)), 5);
            Assert.Equal(MathHelper.Pi, MyMath.GetAngle(new Vector2(0, 1)), 5);
            Vector2 right = MyMath.GetVector(MathHelper.PiOver2);
            Assert.Equal(1f, right.X, 5);
            Assert.Equal(0f, right.Y, 5);
            // PointTo gives the unit vector from the first point to the second: (4,5) minus (1,1)
            // is (3,4), of length 5, so (0.6, 0.8).
            Assert.Equal(new Vector2(0.6f, 0.8f), MyMath.PointTo(new Vector2(1, 1), new Vector2(4, 5)));
        }

        [Fact]
        public void Turn_GoesTheShorterWayRound_AtMostTheTurnSpeed()
        {
            // Turn moves the angle toward the target by at most the turn speed, and lands on the
            // target when it is closer than that, as with 0.05.
            Assert.Equal(0.1f, MyMath.Turn(0, 1, 0.1f), 5);
            Assert.Equal(-0.1f, MyMath.Turn(0, -1, 0.1f), 5);
            Assert.Equal(0.05f, MyMath.Turn(0, 0.05f, 0.1f), 5);
            // From 3 to -3 the short way crosses pi, so 3 + 0.2 wraps round past -pi.
            Assert.Equal(3.2f - MathHelper.TwoPi, MyMath.Turn(3, -3, 0.2f), 4);
        }

        [Fact]
        public void OneTargetTower_TakesTheMonsterFurthestBackInRange_AndDropsItOutOfRange()
        {
            using (GameRun run = new GameRun())
            {
                run.ToLevel(0);
                for (int i = 0; i < 4; i++)
                    run.Buy(Buttons.A);
                Monster[] men = run.Men;
                tower first = run.Towers[0];
                // The first tower stands at 800 with a range of 200.
                men[0].Position.X = 700;
                // In range, from 600 to 1000, are 700, 650 and 680, but not 550. The tower takes
                // slot 1 at 650, the lowest x in range.
                men[1].Position.X = 650;
                men[2].Position.X = 680;
                men[3].Position.X = 550;
                run.Frames(1);
                Assert.True(first.Has_Target);
                Assert.Equal(1, first.Target);

                // At 1100 the monster is out of range, so the tower drops it and takes the next
                // one furthest back, slot 2 at 680.
                men[1].Position.X = 1100;
                run.Until(() => !first.Has_Target || first.Target != 1);
                run.Frames(1);
                Assert.Equal(2, first.Target);
            }
        }

        [Fact]
        public void AllTargetTower_FiresAtEveryMonsterInRange_AndNoneOutside()
        {
            using (GameRun run = new GameRun())
            {
                // On level index 1 the first tower has both monsters at 300 and 350 in range, but
                // not the one at 0.
                run.ToLevel(1);
                for (int i = 0; i < 3; i++)
                    run.Buy(Buttons.A);
                Monster[] men = run.Men;
                men[0].Position.X = 300;
                men[1].Position.X = 350;
                men[2].Position.X = 0;
                List<bullet> bullets = run.Get<List<bullet>>("Bullet");
                // Only bullets fired after this point count.
                bullets.Clear();
                run.Until(() => bullets.Any(b => b.Tower == 0));
                // The first shots of tower 0 are exactly one bullet at each monster in range.
                Assert.Equal(new[] { 0, 1 }, bullets.Where(b => b.Tower == 0).Select(b => b.Target).OrderBy(t => t));
                Assert.DoesNotContain(bullets, b => b.Target == 2);
            }
        }

        [Fact]
        public void Colours_BlueIgnoresBlueGlowTowers_GreenIgnoresGreenGlowTowers_NotEachOthers()
        {
            // Level index 3 has blue-glow towers that fire at all in range, index 4 green-glow
            // towers that fire at one; LB buys a blue monster, RB a green one.
            foreach (int level in new[] { 3, 4 })
            {
                using (GameRun run = new GameRun())
                {
                    run.ToLevel(level);
                    run.Buy(level == 3 ? Buttons.LeftShoulder : Buttons.RightShoulder);
                    run.Buy(level == 3 ? Buttons.RightShoulder : Buttons.LeftShoulder);
                    // The first monster bought has the towers' glow colour.
                    Monster immune = run.Men[0], other = run.Men[1];
                    immune.Position.X = 590;
                    other.Position.X = 600;
                    List<bullet> bullets = run.Get<List<bullet>>("Bullet");
                    // A shot at the immune monster appears and then goes, and its life stays full.
                    run.Until(() => bullets.Any(b => b.Target == 0));
                    run.Until(() => !bullets.Any(b => b.Target == 0));
                    Assert.Equal(100, immune.Life);
                    // The other monster's damage is checked only on index 3, whose towers fire at
                    // every monster in range.
                    if (level == 3)
                        Assert.True(other.Life < 100);
                }
            }
        }

        [Fact]
        public void Shield_PassesTheDamageToTheDefender_WhichRegenerates_AndExplodesWhenItsLifeEnds()
        {
            using (GameRun run = new GameRun())
            {
                run.ToLevel(0);
                // Y buys the defender into slot 0 and A a plain monster into slot 1, placed just
                // behind it.
                run.Buy(Buttons.Y);
                run.Buy(Buttons.A);
                Monster defender = run.Men[0], man = run.Men[1];
                defender.Position.X = 720;
                man.Position.X = 700;
                // Shots at the shielded monster take the defender's life instead, and the shielded
                // one keeps 100.
                run.Until(() => defender.Life < 100);
                Assert.True(man.Is_Protected);
                Assert.Equal(100, man.Life);

                float life = defender.Life;
                run.Frames(1);
                // The defender gets back 0.5 life each frame.
                Assert.Equal(life + 0.5f, defender.Life);

                // Spent beyond what regeneration gives back before the next shot.
                defender.Life = -100;
                run.Until(() => !defender.Active);
                // Each of the 12 body pieces once, and 8 more of them, among the blood.
                List<blood> blood = run.Get<List<blood>>("Blood");
                Texture2D[] pieces = run.Get<Texture2D[]>("image_piece");
                Assert.Equal(12 + 8, blood.Count(b => pieces.Contains(b.Image)));
                Assert.Contains(blood, b => !pieces.Contains(b.Image));
                // A frame after the explosion the shield is gone, and the shielded monster is
                // still active.
                run.Frames(1);
                Assert.False(man.Is_Protected);
                Assert.True(man.Active);
            }
        }

        [Fact]
        public void FailureSum_MonstersAndMoneyOverAHundred_MustStillReachTheTargetLessTheSaved()
        {
            using (GameRun run = new GameRun())
            {
                run.ToLevel(0);
                // With one monster, the sum is monsters plus money over a hundred. At 400 money
                // that is 1 + 4 = 5, which meets level index 0's five to save.
                run.Buy(Buttons.A);
                run.Set("Level_Money", 400);
                run.Frames(1);
                Assert.False(run.Get<bool>("Level_Failed"));

                // At 300 money the sum is 1 + 3 = 4, which is enough only because one monster
                // already counts as saved, lowering the target to 4.
                run.Set("Level_Money", 300);
                run.Set("Saved", 1);
                run.Frames(1);
                Assert.False(run.Get<bool>("Level_Failed"));

                // With none saved, 4 is short of 5 and the level fails.
                run.Set("Saved", 0);
                run.Frames(1);
                Assert.True(run.Get<bool>("Level_Failed"));
            }
        }
    }
}
