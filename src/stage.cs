/*
 * Plain data for a stage: a ground tile count, a View_X value and a size, held as public fields.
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
    class stage
    {
        public int Ground_Tiles;
        public float View_X,Size;
    }
}
