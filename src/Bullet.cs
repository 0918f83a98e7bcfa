using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Asylum
{
    /// <summary>
    /// Holds fields only, with no behaviour. Target and Tower are indices, so they go stale if
    /// those lists are reordered.
    /// </summary>
    class bullet
    {
        public int Target; // The targeted Mannequin's Index.
        public int Tower; // The Tower's Index firing the bullet.
        public float Speed;
        public float Damage;
        public float Rotation;
        public Vector2 Position; // Where the Bullet is in space.
        public Vector2 Direction;
        public Color Colour;
    }
}
