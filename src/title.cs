/*
 * Public state for title: a stage number, a counter, a scale, a door value with Door_Max of 60,
 * and two positions.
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
    class title
    {
        public int Stage;

        public float Counter,Scale,Door,Door_Max=60;

        public Vector2 Hand, Splat;
    }
}
