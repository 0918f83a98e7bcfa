namespace Asylum
{
    /// <summary>
    /// Plain data holder for one screen's view. Every field is public and mutable, and nothing here
    /// enforces ranges, so callers must keep timers and indices in bounds.
    /// </summary>
    class GameViewState
    {
        public bool A_Pressed; // Whether A is pressed.
        public bool B_Pressed; // Whether B is pressed.
        /// <summary>
        /// Left at the default of 50 frames, the stick must be held for 50 updates before the view
        /// pans.
        /// </summary>
        public int Duration_Max = 50; // The number of frames the thumbstick has to be in motion for for movement to occur.
        public bool Is_Zoomed; // Whether the screen is currently zoomed.
        public int Move_Speed; // The speed with which to move the screen around with.
        public int Speed_Dpad = 5; // The speed with which the dpad will move the scene at.
        public int Speed_LS = 10; // The speed with which the Left Stick will move the scene at.
        public int Image = 0; // The current index of the screen exhibited.
        public int Move_Duration; // How long the thumbstick has been in motion for.
        public int Move_Amount; // The amount of motion by which the thumbstick is in motion.
        /// <summary>
        /// The maximum is a float to match Zoom_Timer, so the two compare without a cast.
        /// </summary>
        public float Zoom_Timer_Max = 20; // The maximum amount for the timer.
        public float Zoom_Timer; // Counts how long the screen will zoom for.
        public float Scale; // The scale of the zoom.
        public float Width; // The width of the zoomed screen.
    }
}
