/*
 * Plain data for one blood item: life and its maximum, speed, rotation, position, direction,
 * texture and colour, with no behaviour.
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
    class blood
    {
        public float Life, Life_Max, Speed, Rotation;
        public Vector2 Position, Direction;
        public Texture2D Image;
        public Color Colour;
    }
}
