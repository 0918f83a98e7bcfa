/*
 * Gameplay tuning tables kept as public fields with initial values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Asylum
{
    class stats
    {
        public int Button_Delay;

        /// <summary>
        /// The three Man_ arrays run in parallel, with six entries each, so one index reads all of
        /// them.
        /// </summary>
        public float[] Man_Life = new float[] { 100,200,50,100,100,100 };
        public float[] Man_Speed = new float[] { 2,1,4,2,2,1.5f };
        public int[] Man_Cost = new int[] { 100,100,100,200,200,700 };

        /// <summary>
        /// The four Tower_ arrays run in parallel, with eight entries each.
        /// </summary>
        public int[] Tower_Targets = new int[]{ 1,1,1,1,0,0,0,0 };
        public int[] Tower_Reload = new int[]{ 30,120,10,60,30,100,10,60 };
        public float[] Tower_Damage = new float[]{ 7,300,8,14,2,2,2,4 };
        public float[] Tower_Range = new float[]{ 200,200,50,300,200,900,120,300 };

        /// <summary>
        /// Level_Money and Level_Saved run in parallel, with 34 entries each.
        /// </summary>
        public int[] Level_Money = new int[] { 1000,1000,1000,2000,2000,10000,5000,6000,1000,6000,5000,6000,15000,6000,5000,13000,6000,5000,20000,10000,9000,10000,20000,20000,20000,20000,10000,30000,30000,30000,10000,10000,10000,30000};

        public int[] Level_Saved = new int[] { 5,5,5,5,5,5,8,20,5,8,30,8,1,17,1,2,2,20,20,35,28,30,25,36,6,36,55,70,45,30,12,36,25,20};

        public float Regenerate = 0.5f;

        /// <summary>
        /// Button_Delay_Max defaults to 30, while Button_Delay starts at zero.
        /// </summary>
        public int Button_Delay_Max = 30;
    }
}
