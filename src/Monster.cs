/*
 * Plain data for one monster: flags, type and protector values, animation frame counters and
 * speeds, life, speed, fade values and a position, with no behaviour of its own.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Asylum
{
    class Monster
    {
        public bool Active, Is_Protected, Is_Dying;

        public int Type, Protected_By, Frame, Counter, Frame_Walk_End, Frame_Death_End,
                    Frame_Walk_Speed, Frame_Death_Speed;

        /// <summary>
        /// Fade_Max starts at 120 for every instance, while Fade starts at zero.
        /// </summary>
        public float Life, Speed, Fade_Max = 120,Fade;

        public Vector2 Position;
    }
}
