// Stand-in for the console's controller, taken over MonoGame's own GamePad (warning CS0436 is
// silenced in the project file): pad one is read from the game window's keyboard, pads two to
// four are disconnected. Keys: Enter Start, Escape Back, arrows the D-pad, A B X Y the buttons
// A B X Y, Q LB, E RB, Tab the left-stick click, J/L and K/I the left stick's x and y, U/O the
// right stick's x.
namespace Microsoft.Xna.Framework.Input
{
    public static class GamePad
    {
        /// <summary>
        /// Pad one's state while a test holds its buttons and sticks; only tests set it.
        /// </summary>
        internal static GamePadState? Held;

        static readonly Keys[] ButtonKeys = { Keys.Enter, Keys.Escape, Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.A, Keys.B, Keys.X, Keys.Y, Keys.Q, Keys.E, Keys.Tab };
        static readonly Buttons[] KeyButtons = { Buttons.Start, Buttons.Back, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight, Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.LeftStick };

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            if (playerIndex != PlayerIndex.One)
                return GamePadState.Default;
            if (Held.HasValue)
                return Held.Value;

            KeyboardState keyboard = Keyboard.GetState();
            Buttons buttons = 0;
            for (int i = 0; i < ButtonKeys.Length; i++)
                if (keyboard.IsKeyDown(ButtonKeys[i]))
                    buttons |= KeyButtons[i];

            Vector2 left = new Vector2(Axis(keyboard, Keys.J, Keys.L), Axis(keyboard, Keys.K, Keys.I));
            Vector2 right = new Vector2(Axis(keyboard, Keys.U, Keys.O), 0);
            return new GamePadState(left, right, 0, 0, buttons);
        }

        static float Axis(KeyboardState keyboard, Keys negative, Keys positive)
        {
            return (keyboard.IsKeyDown(positive) ? 1 : 0) - (keyboard.IsKeyDown(negative) ? 1 : 0);
        }
    }
}
