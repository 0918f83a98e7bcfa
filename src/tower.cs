/*
 * Plain data for one tower: a Type value, reload count, Target index with a Has_Target flag,
 * rotation, position and colour, with no behaviour.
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
    class tower
    {
        public bool Has_Target;
        public int Type, Reload, Target;
        public float Rotation;
        public Vector2 Position;
        public Color Colour;
    }
}
