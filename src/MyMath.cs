/*
 * Static helpers for angles, directions and random values, all sharing one Random. GetAngle and
 * GetVector invert each other, with angle zero pointing toward negative Y and angles growing
 * toward positive X.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Asylum
{
    static class MyMath
    {
        private static Random randomize = new Random();

        public static float GetAngle(Vector2 Vector)
        {
            return (float)Math.Atan2(Vector.X,-Vector.Y);
        }

        public static Vector2 GetVector(float Angle)
        {
            return new Vector2((float)Math.Sin(Angle),-(float)Math.Cos(Angle));
        }

        /// <summary>
        /// Returns the unit vector from Source toward Target; equal points give a zero-length
        /// vector whose normalized components are NaN.
        /// </summary>
        public static Vector2 PointTo(Vector2 Source,Vector2 Target)
        {
            Target -= Source;
            Target.Normalize();
            return Target;
        }

        /// <summary>
        /// Max is inclusive because Next excludes its upper bound, so (1,6) yields 1 to 6.
        /// </summary>
        public static int GetRandomInteger(int Min,int Max)
        {
            return randomize.Next(Min,Max+1);
        }

        public static double GetRandomDouble()
        {
            return randomize.NextDouble();
        }

        public static float GetRandomFloat(float a,float b)
        {
            return MathHelper.Lerp(a,b,(float)randomize.NextDouble());
        }

        /// <summary>
        /// Brings degrees into [0,360) with one correction each way, which holds for inputs from
        /// -360 up to but not including 720.
        /// </summary>
        public static float WrapAngle360(float angle)
        {
            if(angle < 0)angle += 360;
            if(angle >= 360)angle -= 360;
            return angle;
        }

        /// <summary>
        /// Works in radians: the shortest signed gap is clamped to turnSpeed, so current 0, desired
        /// 3 and speed 0.1 return 0.1.
        /// </summary>
        public static float Turn(float currentAngle,float desiredAngle,float turnSpeed)
        {
            float Difference = MathHelper.WrapAngle(desiredAngle - currentAngle);
            Difference = MathHelper.Clamp(Difference,-turnSpeed,turnSpeed);
            return MathHelper.WrapAngle(currentAngle + Difference);
        }

        /// <summary>
        /// Each channel falls between 128 and 255, which keeps colours light; Color_All uses the
        /// full 0 to 255.
        /// </summary>
        public static Color Color_Pastel()
        {
            return new Color((byte)randomize.Next(128,256),(byte)randomize.Next(128,256),(byte)randomize.Next(128,256));
        }

        public static Color Color_All()
        {
            return new Color((byte)randomize.Next(0,256),(byte)randomize.Next(0,256),(byte)randomize.Next(0,256));
        }
    }
}
