/*
 * Runs the whole game as one XNA Game subclass. Update and Draw each branch on State to a pair of
 * per-screen methods: loading, splash, title menu, the MIROVIA game catalogue, help and play.
 * Every screen change starts with FadeTo; FadeScreen, called from Draw, then fades to black,
 * switches State, runs that screen's init method and fades back. While a fade, a pending save, an
 * Error message box or the Guide is up, Update runs no screen handler. Profile sign-in, storage
 * device choice and the save file are handled across several frames by Check_Profile, LoadData and
 * SaveData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace Asylum
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Created in the constructor, where it asks for a 1280 by 720 back buffer. Every draw call
        /// in this class uses literal pixel positions inside that size, with 640,360 as the centre
        /// and margins of 128 and 72 pixels.
        /// </summary>
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Made in LoadContent. Draw calls Begin once and End once per frame, so every *_Draw
        /// method and every overlay must run between those two calls.
        /// </summary>
        SpriteBatch spriteBatch; 
        
        //Controls
        GamePadState Control;

        //Fonts
        SpriteFont Font; //Default Font

        //Data
        bool Uses_Data = true;
        /// <summary>
        /// Holds the one value that is written to and read from the save file. Save_Set copies the
        /// field Level into it before serializing, and Load_Set copies it back after loading. The
        /// title menu's Continue entry and its info line read savegamedata.Level directly.
        /// </summary>
        SaveGameData savegamedata = new SaveGameData();
        /// <summary>
        /// Becomes true at the end of a completed storage device selection in LoadData. The title
        /// menu is drawn and takes input only when this and Signed_In are true and no save is
        /// counting down.
        /// </summary>
        bool DataLoaded = false;
        /// <summary>
        /// Set by Check_Profile once it finds a profile on Primary_Pad, and at that moment the
        /// gamertag is recorded. Pressing Start on the press start screen clears it, so the sign-in
        /// and load sequence runs again.
        /// </summary>
        bool Signed_In = false;

        //Storage Device
        bool StorageDeviceSelected = false; //If true the storage device is currently selected by the user...
        /// <summary>
        /// Filled from the device selector in LoadData. SaveData writes only while it is connected,
        /// and UnPause_Game will not resume while it is missing or disconnected. After loading,
        /// Check_Profile raises a message box each frame it is null or disconnected.
        /// </summary>
        StorageDevice storagedevice; //Used for loading and saving data on the container...
        /// <summary>
        /// Async handle returned by BeginShowStorageDeviceSelector. LoadData polls IsCompleted over
        /// several frames, and SaveData also waits on it before writing.
        /// </summary>
        IAsyncResult iasyncresult; //... Used for the above also...
        /// <summary>
        /// Shared by LoadData and SaveData. Each opens it, uses it and closes it within one call.
        /// </summary>
        FileStream filestream; //... Open the storage device as a FileStream for IO...
        /// <summary>
        /// Used by LoadData only. SaveData opens its own local container under the same name.
        /// </summary>
        StorageContainer container; //Container used for loading and saving data...
        /// <summary>
        /// Names the storage container, and with ".sav" appended it also names the file inside that
        /// container.
        /// </summary>
        string File_Name = "Asylum_Save"; //Filename used to save any data...
        /// <summary>
        /// Frame countdown for a pending save. Setting it to 120 suspends screen handling and
        /// fades, and Draw shows the SAVING bar. Update calls SaveData when the value is 1, so the
        /// write happens on the 120th Update after the request, and the count then reaches 0.
        /// </summary>
        int SaveGameRequested = 0;

        //Profile
        string Primary_Player_Name;

        //Audio
        AudioCategory Volume;
        /// <summary>
        /// The XACT engine, wave bank and sound bank are built in Initialize from files under
        /// Content. MyAudioEngine.Update must run every frame for cues to advance, and Update does
        /// this near its end.
        /// </summary>
        AudioEngine MyAudioEngine;
        WaveBank MyWaveBank;
        SoundBank MySoundBank;
        /// <summary>
        /// These cues are kept so they can be paused, resumed or stopped. Intro and Help are
        /// stopped and swapped for a fresh cue from GetCue before each replay, because an XACT cue
        /// that has been played cannot be played again.
        /// </summary>
        Cue Ambient, Intro, Help;

        //Images
        Texture2D image_title; //Opening screen...
        Texture2D image_help; //Help screen...
        Texture2D image_help2; //Help screen...
        /// <summary>
        /// Stretched to 1280 by 720 at the end of Draw and tinted black with alpha Fade for every
        /// screen transition.
        /// </summary>
        Texture2D image_box; //Screen fade...
        Texture2D image_control_a; //[A] button...
        Texture2D image_control_b; //[B] button...
        Texture2D image_control_x; //[X] button...
        Texture2D image_control_y; //[Y] button...
        Texture2D image_control_lb; //[LB] button...
        Texture2D image_control_back; //[BACK] button...
        /// <summary>
        /// Reused well beyond the catalogue: it is the background of the SAVING and LOADING bars
        /// and of the hint, win, trial and failure panels. Its height also shifts the monster count
        /// and reset label in play.
        /// </summary>
        Texture2D image_mirovia_bar; //Decorative bar...
        Texture2D image_mirovia_back; //MIROVIA main screen...
        Texture2D image_mirovia_arrow; //MIROVIA arrow...
        Texture2D image_mirovia_controls; //MIROVIA controls...
        Texture2D image_mirovia_logo; //MIROVIA Logo...
        Texture2D image_mirovia_coin; //MIROVIA Logo Backdrop...
        /// <summary>
        /// Holds 26 covers, one for each entry in Titles. MIROVIA.Image indexes both arrays, so the
        /// two must keep the same length and order. Cover i is loaded from "MIROVIA/cover (i)".
        /// </summary>
        Texture2D[] image_covers = new Microsoft.Xna.Framework.Graphics.Texture2D[26]; //Game Covers...

        //Booleans
        bool Back_Pressed = false;
        /// <summary>
        /// Edge-trigger flags. Each is set when a press is acted on and cleared when the button
        /// reads as released, so a held button acts only once. Back_Pressed, A_Pressed and
        /// B_Pressed are shared between screens, so the press that changed screens stays blocked on
        /// the next screen.
        /// </summary>
        bool A_Pressed = false;
        bool B_Pressed = false;
        bool X_Pressed = false;
        bool Y_Pressed = false;
        bool LB_Pressed = false;
        bool RB_Pressed = false;
        bool Move_Pressed = false;
        /// <summary>
        /// Set by the player with Start or by Update when the Guide opens. While it is true,
        /// Play_Nav skips spawning and all movement. Play_Draw shows the pause screen unless the
        /// pause came from the Guide.
        /// </summary>
        bool Pause = false;
        /// <summary>
        /// Marks a pause that Update started because the Guide opened. Only this kind of pause is
        /// lifted automatically when the Guide closes.
        /// </summary>
        bool Guide_Paused = false;
        bool Start_Pressed = false;
        /// <summary>
        /// Becomes true on the first frame Check_Trial_Mode sees full mode, which also resets the
        /// menu cursor once. Init_Game clears it again while trial mode is on.
        /// </summary>
        bool I_Bought_The_Game = false;

        //Integers
        int Primary_Pad = 0; //Primary controller the game will look at...
        /// <summary>
        /// Alpha of the black overlay drawn at the end of Draw, from 0 to 255. FadeScreen moves it
        /// 15 per drawn frame toward FadeTarget.
        /// </summary>
        int Fade = 0; //Fade value...
        /// <summary>
        /// 255 while fading out toward a new State and 0 otherwise. Update runs screen handlers
        /// only when both this and Fade are 0.
        /// </summary>
        int FadeTarget = 0; //Fade target...
        /// <summary>
        /// Counts Splash_Nav calls. It is never reset, because the splash screen is entered only
        /// once, from Load.
        /// </summary>
        int Splash_Counter = 0; //... Timer for splash screen...
        /// <summary>
        /// Steps from 1 to 48 through Load. Each value loads one asset or one array, and the
        /// loading text shows the value as a percentage of 48.
        /// </summary>
        int Load_Counter = 0; //Loading counter...

        //Floats
        float Pulse = 0; //Pulse effect...
        /// <summary>
        /// Rotation in degrees, advanced by 1 per Update on the splash and catalogue screens and
        /// drawn as the coin's angle. It rises in whole steps from 0, so the equality test at 360
        /// is enough to wrap it.
        /// </summary>
        float Coin = 0; //Coin rotation...

        //Init title...
        state State = state.Load; //Which part the game is in...
        /// <summary>
        /// The screen that FadeScreen switches State to when the fade reaches full black.
        /// </summary>
        state TargetState; //State entered once the fade completes...
        /// <summary>
        /// A pending Guide message box. Error_Call fills it, Error_Show opens it and then acts on
        /// the chosen button by matching Error.Title. While Error.Show is true, Update runs no
        /// screen handler.
        /// </summary>
        error Error = new error(); //Error popup system...
        /// <summary>
        /// Carousel state for the catalogue screen (state.Options). MIROVIA.Image is the selected
        /// index into both Titles and image_covers.
        /// </summary>
        GameViewState MIROVIA = new GameViewState(); //MIROVIA system...

        //Title Define...
        string[] Titles = { "A Killer's Dream",
                              "Crisis Nuclear Holocaust",
                              "Mirror",
                              "Advanced Rock Paper Scissors",
                              "Arrow Run",
                              "Bed Time Nursery Rhymes",
                              "Blow",
                              "Cassie's Corner",
                              "Drop Zone",
                              "Head Shot",
                              "Head Shot 2",
                              "Johnny's Minefield",
                              "Johnny's Skydiving Lessons",
                              "Reef Rave",
                              "The Drinking Game",
                              "The Headsman",
                              "Wacky Water Fun",
                              "War: The Card Game Advanced",
                              "Who Did I Date Last Night?",
                              "Don't Be Nervous Talking To Girls",
                              "Hotel Danger",
                              "Boom Chick Chick",
                              "Mind Warp",
                              "Murder On Snake Road",
                              "Asylum",
                              "Hockey Fights" };
        //Title Vars...
        bool Press_Start = true; //Press start screen...
        /// <summary>
        /// Toggled by the Music menu entry, which also sets the "Music" category volume to 0 or 1.
        /// Draw_Main_Menu appends "(on)" or "(off)" to the entry based on this flag.
        /// </summary>
        bool Music_Is_On = true; //Music is on...
        /// <summary>
        /// Load counts this down from 3 before loading anything, so the first image loads on the
        /// fourth Load call.
        /// </summary>
        int Load_Wait = 3; //Wait a few frames before loading the game so main update is triggered once...
        /// <summary>
        /// Colour used for the loading text, the title screen texts and the menu entries.
        /// </summary>
        Color Text_Color = Color.White; //Color of press start...
        /// <summary>
        /// Seven entries whose indices are fixed in Title_Nav, from 0 New Game to 6 Unlock Full
        /// Game. Outside trial mode only the first six are shown and reachable. Reordering the
        /// array changes what each selection does.
        /// </summary>
        string[] Menu_Items = { "New Game",
                                  "Continue",
                                  "Halls Of Hell",
                                  "How To Play",
                                  "Music",
                                  "Copper Coin Studio",
                                  "Unlock Full Game" }; //Menu items...

        //All things game...
        int Trial_Level = 12; //Level when trial ends...
        /// <summary>
        /// Frames the reset image stays up after Reset_Level. Its alpha is Reset_Timer / 180 scaled
        /// to 255; for example, 90 frames left gives alpha 127.
        /// </summary>
        float Reset_Timer_Max = 180; //Number of frames Reset Level notice is shown for...
        stage Stage = new stage(); //Stage values...
        stats Stats = new stats(); //All stats for men, towers, and bullets, etc...
        title Title = new title(); //Title screen values...

        //Level vars...
        float ROT = 0;
        /// <summary>
        /// ROT and ROT2 are angles in degrees for the two rotating glow sprites under each tower;
        /// ROT2 also turns the Jon shield. ROT advances 1 and ROT2 0.5 per unpaused play frame.
        /// </summary>
        float ROT2 = 0;
        /// <summary>
        /// Zero-based level index into the Stats tables and into the hard-coded layouts 0 to 33,
        /// where -1 means no level yet. Init_Level increments it, so New Game sets -1 to get level
        /// 0 and Continue sets the saved value to get the level after it. Screens show Level + 1.
        /// </summary>
        int Level; //Current level...
        bool Level_Failed = false; //If too many defenders are killed...
        /// <summary>
        /// Money for the current attempt only. Stage_Init and Reset_Level set it, spawning spends
        /// it, and the failure test counts each full 100 as one more man.
        /// </summary>
        int Level_Money; //Money earned per level...
        bool Level_Reset = false; //Level reset...
        int Menu_Selection =0; //Controls data on the title screen...
        /// <summary>
        /// Chooses random tower layouts in Init_Level. It also replaces Stats.Level_Saved with a
        /// fixed target of 5 saved men.
        /// </summary>
        bool Is_Random = false; //Run random mode...
        /// <summary>
        /// Recounted on every Man_Move from all active slots, dying men included.
        /// </summary>
        int Number_Of_Men; //Counts the number of men in play (not in teleport system)...
        int Pause_Counter = 0; //Counts away frames so 'paused...' label is blinked...
        /// <summary>
        /// Men who have reached the exit in this attempt. Man_Move compares it with the level's
        /// target to set Win_Level.
        /// </summary>
        int Saved; //Number of men saved this round...
        bool Win_Level = false; //If all men are at exit reward player...
        /// <summary>
        /// Counts down from Reset_Timer_Max once Play_Nav sees Level_Reset.
        /// </summary>
        float Reset_Timer; //When player selects reset level text is shown...

        //Level media...
        List<tower> Tower; //All towers...
        /// <summary>
        /// Bullet and Blood are replaced with new empty lists by both Init_Level and Reset_Level.
        /// Tower is rebuilt only by Init_Level, so a reset replays the same layout.
        /// </summary>
        List<bullet> Bullet; //All bullets...
        List<blood> Blood; //All blood splats...
        Texture2D image_ground; //Ground on each level...
        Texture2D image_tower_one; //Tower base for towers shooting one...
        Texture2D image_tower_all; //Tower base for towers shooting all...
        Texture2D image_turret_one; //Tower turret for towers shooting one...
        Texture2D image_turret_all; //Tower turret for towers shooting all...
        Texture2D image_bullet; //Tower bullet...
        Texture2D image_shield; //Defender shield...
        Texture2D image_level; //Background levels effect...
        Texture2D image_foreground; //Screen overlay...
        Texture2D image_hand1; //Title screen hand 1... (section when hand slides up)
        Texture2D image_hand2; //Title screen hand 2... (section where hand is moved forwards a little)
        Texture2D image_hand_splat; //Title screen splat... (section where hand is moved forwards and splat is stretched)
        Texture2D image_inside; //Title screen door background...
        Texture2D image_buttons; //Level buttons in play mode...
        Texture2D image_menu_pointer; //Menu pointer in main menu...
        Texture2D image_lock; //Lock symbol for when man/tower has not been unlocked...
        Texture2D image_exit; //Exit symbol...
        Texture2D image_reset; //Reset text in play view...
        /// <summary>
        /// Blood splats are picked by a random index into this array. Body pieces for the Jon
        /// explosion come from image_piece.
        /// </summary>
        Texture2D[] image_blood = new Microsoft.Xna.Framework.Graphics.Texture2D[12]; //Number of blood splats...
        Texture2D[] image_bud_walk = new Microsoft.Xna.Framework.Graphics.Texture2D[15]; //Number of frames in bud's walk...
        Texture2D[] image_bud_death = new Microsoft.Xna.Framework.Graphics.Texture2D[17]; //Number of frames in bud's death...
        Texture2D[] image_frank_walk = new Microsoft.Xna.Framework.Graphics.Texture2D[15]; //Number of frames in frank's walk...
        Texture2D[] image_frank_death = new Microsoft.Xna.Framework.Graphics.Texture2D[12]; //Number of frames in frank's death...
        Texture2D[] image_jack_walk = new Microsoft.Xna.Framework.Graphics.Texture2D[15]; //Number of frames in jack's walk...
        Texture2D[] image_jack_death = new Microsoft.Xna.Framework.Graphics.Texture2D[17]; //Number of frames in jack's death...
        Texture2D[] image_sam_walk = new Microsoft.Xna.Framework.Graphics.Texture2D[15]; //Number of frames in sam's walk...
        Texture2D[] image_sam_death = new Microsoft.Xna.Framework.Graphics.Texture2D[16]; //Number of frames in sam's death...
        Texture2D[] image_jon_walk = new Microsoft.Xna.Framework.Graphics.Texture2D[15]; //Number of frames in jon's walk...
        Texture2D[] image_piece = new Microsoft.Xna.Framework.Graphics.Texture2D[12]; //Number of body pieces in Jon's death...
        /// <summary>
        /// Indexed by tower Type, so every tower type a layout uses must be from 0 to 7.
        /// </summary>
        Texture2D[] image_symbol = new Microsoft.Xna.Framework.Graphics.Texture2D[8]; //Number of tower symbols...
        /// <summary>
        /// A fixed pool of 100 slots, filled once by Init_Game. Slots are switched on and off with
        /// Active and are never replaced, because towers and bullets refer to a man by slot index.
        /// </summary>
        Monster[] Man = new Monster[100]; //Number of men in play (can have 100 men on stage at any one time)...
        /// <summary>
        /// Hot and Cold are the tints given to towers built with Color.Red and Color.Blue.
        /// Bullet_Move grants immunity by testing a tower's colour for equality with these two
        /// values, so a tower Colour must be exactly one of them or White. Hot is green-tinted,
        /// which matches the level hint about green monsters and green glows.
        /// </summary>
        Color Hot = new Color(164, 255, 164); //Hot tower colour...
        /// <summary>
        /// The blue tint. Blue buds (type 3) are drawn with it and take no direct damage from Cold
        /// towers.
        /// </summary>
        Color Cold = new Color(164, 164, 255); //Cold tower colour...

        /// <summary>
        /// Sets up the graphics device manager, the content root and the gamer services component.
        /// That component is what makes Guide and Gamer.SignedInGamers usable, and Update relies on
        /// both every frame.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            //Resolution
            graphics.PreferredBackBufferWidth = 1280;
            // All layout numbers in this class assume this 1280 by 720 buffer. For example, the
            // 1024 in the camera clamp is 1280 minus two 128-pixel margins.
            graphics.PreferredBackBufferHeight = 720;

            // The Content.Load paths in Load and LoadContent are relative to this folder.
            Content.RootDirectory = "Content";

            //Achievements
            Components.Add(new GamerServicesComponent(this));
       
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            //Audio
            MyAudioEngine = new AudioEngine(@"Content\audio.xgs");
            MyWaveBank = new WaveBank(MyAudioEngine, @"Content\Wave Bank.xwb");
            MySoundBank = new SoundBank(MyAudioEngine, @"Content\Sound Bank.xsb");
            // Volume is the "Music" category, so the menu toggle mutes only the cues that belong
            // to that category.
            Volume = MyAudioEngine.GetCategory("Music");
            // Ambient starts when loading ends. It is paused and resumed together with the play
            // pause.
            Ambient = MySoundBank.GetCue("ambient");
            // Intro is stopped and replaced in Init_Title and whenever the title menu leaves for
            // another screen.
            Intro = MySoundBank.GetCue("vo (intro)");
            // Help starts as cue "vo (0)". Init_Level and Reset_Level replace it with the cue for
            // the current level.
            Help = MySoundBank.GetCue("vo (0)");

            // base.Initialize initialises the components and then calls LoadContent, so the font
            // exists before the first Draw.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            //Init
            spriteBatch = new SpriteBatch(GraphicsDevice);

            //Fonts
            Font = Content.Load<SpriteFont>("Font");
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {

        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            //Error system
            if (Error.Show)
                Error_Show();

            //Make sure that error or guide system is not up...
            if (!Error.Show && !Guide.IsVisible)
            {
                //Saving flag...
                if (SaveGameRequested > 0)
                {
                    //Save the game...
                    if (SaveGameRequested == 1)
                        SaveData();

                    //Decrement timer...
                    SaveGameRequested -= 1;
                }
                else
                {
                    //Does not state change, give chance for everything else to run...
                    if (Fade == 0 && FadeTarget == 0)
                    {
                        //Profile checks and warnings...
                        Check_Profile();
                        // Both checks run only on frames with no save, fade, message box or Guide.
                        // Check_Profile may queue an Error box, which stops the screen handler on
                        // the following frames. The handler below is chosen by State, and play is
                        // the fallback for any State not listed.
                        Check_Trial_Mode();

                        //Main switch to handle code...
                        if (State == state.Load) //Loading...
                            Load();
                        else if (State == state.Splash) //Splash screen...
                            Splash_Nav();
                        else if (State == state.Title) //Title screen...
                            Title_Nav();
                        else if (State == state.Options) //Game catalogue...
                            MIROVIA_Nav();
                        else if (State == state.Help) //Help screen...
                            Help_Nav();
                        else //Play screen...
                            Play_Nav();
                    }
                }
            }

            //Splash coins...
            if (State == state.Splash || State == state.Options)
            {
                // Spins the coin for the splash and catalogue screens in Update rather than in
                // Draw.
                Coin += 1;
                if (Coin == 360)
                    Coin = 0;
            }

            //Pause system...
            if (Guide.IsVisible) //Guide...
            {
                // When the Guide opens during play, the game is paused once, and only if it is not
                // already paused and no level reset is pending. The pause is marked as made by the
                // Guide.
                if (State == state.Play && !Pause && !Level_Reset) //Pause in game...
                {
                    //Auto pause when entering Guide the first time...
                    Guide_Paused = true;

                    //Now pause the game...
                    Pause_Game();
                }
            }

            // Returning from the Guide lifts only a pause the Guide made. UnPause_Game clears the
            // flags only while the storage device is connected, so this test repeats every frame
            // until it succeeds.
            if (!Guide.IsVisible && State == state.Play && Pause && Guide_Paused) //Unpause game when returning from the guide...
                UnPause_Game();

            //Audio engine...
            MyAudioEngine.Update(); 

            // Updates the registered components, including the gamer services component.
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // One sprite batch draws the current screen, then the SAVING or LOADING bar, then runs
            // FadeScreen, then draws the black fade box. Because FadeScreen runs here, fades and
            // State switches advance once per drawn frame, and the fade box uses the Fade value
            // just updated. The loading text maps Load_Counter over 48 to a percentage, so a
            // counter of 24 reads "LOADING 50%".
            GraphicsDevice.Clear(Color.Black);

            //Drawing starts
            spriteBatch.Begin();
          
            //Draws the main game...
            if (State == state.Load) //Loading section...
                spriteBatch.DrawString(Font, "LOADING " + ((int)MathHelper.Lerp(0, 100, (Load_Counter / 48.0f))).ToString() + "%", new Vector2(640, 360), Text_Color, 0, new Vector2(Font.MeasureString("LOADING " + ((int)MathHelper.Lerp(0, 100, (Load_Counter / 48.0f))).ToString() + "%").X / 2, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
            else if (State == state.Title) //Title screen...
                Title_Draw();
            else if (State == state.Splash) //Splash screen...
                Splash_Draw();
            else if (State == state.Options) //Game catalogue...
                MIROVIA_Draw();
            else if (State == state.Help) //Help screen...
                Help_Draw();
            else //Play screen...
                Play_Draw();

            //Saving data icon, not fundamental but nice touch...           
            if (Uses_Data)
            {
                //Saving...
                if (SaveGameRequested > 0)
                {
                    //Background...
                    spriteBatch.Draw(image_mirovia_bar, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1.0f, SpriteEffects.None, 0);

                    //Text...
                    spriteBatch.DrawString(Font, "SAVING", new Vector2(640, 360), Color.White, 0, new Vector2(Font.MeasureString("SAVING").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                }

                //Loading...
                if (Signed_In && !Press_Start && !DataLoaded && !Error.No_Load)
                {
                    //Background...
                    spriteBatch.Draw(image_mirovia_bar, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1.0f, SpriteEffects.None, 0);

                    //Text...
                    spriteBatch.DrawString(Font, "LOADING", new Vector2(640, 360), Color.White, 0, new Vector2(Font.MeasureString("LOADING").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                }
            }

            //Screen effects suchs as wipes and fades etc...
            FadeScreen();

            //Main fade...
            if (Fade > 0)
                spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), new Color(0, 0, 0, (int)Fade));
                       
            //End of drawing
            spriteBatch.End();

            // base.Draw draws the components after the sprite batch has ended.
            base.Draw(gameTime);
        }

        /// <summary>
        /// Spreads content loading over frames so the loading text keeps updating. After the
        /// Load_Wait delay, each call raises Load_Counter and loads the asset or array for that
        /// value. At 48 it calls Init_Game, starts Ambient and fades to Splash. The fade then stops
        /// Update from calling Load, so value 48 runs only once.
        /// </summary>
        void Load()
        {
            //Load and wait a few frames...
            if (Load_Wait > 0)
                Load_Wait -= 1;
            else
            {
                //Start loading everything in single frames and triggering exit from this function...
                //Counter...
                Load_Counter += 1;

                //Images...
                if (Load_Counter == 1)
                    image_title = Content.Load<Texture2D>("title");
                else if (Load_Counter == 2)
                    image_help2 = Content.Load<Texture2D>("help2");
                else if (Load_Counter == 3)
                    image_help = Content.Load<Texture2D>("help");
                else if (Load_Counter == 4)
                    image_box = Content.Load<Texture2D>("box");
                else if (Load_Counter == 5)
                    image_control_a = Content.Load<Texture2D>("control_a");
                else if (Load_Counter == 6)
                    image_control_b = Content.Load<Texture2D>("control_b");
                else if (Load_Counter == 7)
                    image_control_x = Content.Load<Texture2D>("control_x");
                else if (Load_Counter == 8)
                    image_control_y = Content.Load<Texture2D>("control_y");
                else if (Load_Counter == 9)
                    image_control_lb = Content.Load<Texture2D>("control_lb");
                else if (Load_Counter == 10)
                    image_control_back = Content.Load<Texture2D>("back");
                else if (Load_Counter == 11)
                    image_mirovia_bar = Content.Load<Texture2D>("MIROVIA/mirovia_bar");
                else if (Load_Counter == 12)
                    image_mirovia_back = Content.Load<Texture2D>("MIROVIA/mirovia_back");
                else if (Load_Counter == 13)
                    image_mirovia_arrow = Content.Load<Texture2D>("MIROVIA/mirovia_arrow");
                else if (Load_Counter == 14)
                    image_mirovia_controls = Content.Load<Texture2D>("MIROVIA/mirovia_controls");
                else if (Load_Counter == 15)
                    image_mirovia_coin = Content.Load<Texture2D>("MIROVIA/mirovia_coin");
                else if (Load_Counter == 16)
                    image_mirovia_logo = Content.Load<Texture2D>("MIROVIA/mirovia_logo");
                else if (Load_Counter == 17) //Load all game covers...
                {
                    // Covers load as "MIROVIA/cover (0)" up to "(25)", matching the image_covers
                    // indices.
                    for (int i = 0; i < image_covers.Length; i++)
                        image_covers[i] = Content.Load<Texture2D>("MIROVIA/cover (" + i + ")"); 
                }
                else if (Load_Counter == 18)
                    image_ground = Content.Load<Texture2D>("ground");
                else if (Load_Counter == 19)
                    image_tower_one = Content.Load<Texture2D>("tower_one");
                else if (Load_Counter == 20)
                    image_tower_all = Content.Load<Texture2D>("tower_all");
                else if (Load_Counter == 21)
                    image_turret_one = Content.Load<Texture2D>("turret_one");
                else if (Load_Counter == 22)
                    image_turret_all = Content.Load<Texture2D>("turret_all");
                else if (Load_Counter == 23)
                    image_bullet = Content.Load<Texture2D>("bullet");
                else if (Load_Counter == 24)
                    image_shield = Content.Load<Texture2D>("shield");
                else if (Load_Counter == 25)
                    image_level = Content.Load<Texture2D>("level");
                else if (Load_Counter == 26)
                    image_foreground = Content.Load<Texture2D>("foreground");
                else if (Load_Counter == 27)
                    image_hand1 = Content.Load<Texture2D>("hand1");
                else if (Load_Counter == 28)
                    image_hand2 = Content.Load<Texture2D>("hand2");
                else if (Load_Counter == 29)
                    image_hand_splat = Content.Load<Texture2D>("hand_splat");
                else if (Load_Counter == 30)
                    image_inside = Content.Load<Texture2D>("inside");
                else if (Load_Counter == 31)
                    image_buttons = Content.Load<Texture2D>("buttons");
                else if (Load_Counter == 32)
                    image_menu_pointer = Content.Load<Texture2D>("menu_pointer");
                else if (Load_Counter == 33)
                    image_lock = Content.Load<Texture2D>("lock");
                else if (Load_Counter == 34)
                    image_exit = Content.Load<Texture2D>("exit");
                else if (Load_Counter == 35)
                    image_reset = Content.Load<Texture2D>("reset");
                else if (Load_Counter == 36)
                {
                    // Splat images are numbered from 0, while the walk and death frames below are
                    // numbered from 1.
                    for (int i = 0; i < image_blood.Length; i++)
                        image_blood[i] = Content.Load<Texture2D>("splat" + i);
                }
                else if (Load_Counter == 37)
                {
                    // Array index 0 loads "man/bud/bud_walk_1", so each file number is the index
                    // plus 1.
                    for (int i = 0; i < image_bud_walk.Length; i++)
                        image_bud_walk[i] = Content.Load<Texture2D>(@"man/bud/bud_walk_" + (i + 1));
                }
                else if (Load_Counter == 38)
                {
                    for (int i = 0; i < image_bud_death.Length; i++)
                        image_bud_death[i] = Content.Load<Texture2D>(@"man/bud/bud_death_" + (i + 1));
                }
                else if (Load_Counter == 39)
                {
                    for (int i = 0; i < image_frank_walk.Length; i++)
                        image_frank_walk[i] = Content.Load<Texture2D>(@"man/frank/frank_walk_" + (i + 1));
                }
                else if (Load_Counter == 40)
                {
                    for (int i = 0; i < image_frank_death.Length; i++)
                        image_frank_death[i] = Content.Load<Texture2D>(@"man/frank/frank_death_" + (i + 1));
                }
                else if (Load_Counter == 41)
                {
                    for (int i = 0; i < image_jack_walk.Length; i++)
                        image_jack_walk[i] = Content.Load<Texture2D>(@"man/jack/jack_walk_" + (i + 1));
                }
                else if (Load_Counter == 42)
                {
                    for (int i = 0; i < image_jack_death.Length; i++)
                        image_jack_death[i] = Content.Load<Texture2D>(@"man/jack/jack_death_" + (i + 1));
                }
                else if (Load_Counter == 43)
                {
                    for (int i = 0; i < image_sam_walk.Length; i++)
                        image_sam_walk[i] = Content.Load<Texture2D>(@"man/sam/sam_walk_" + (i + 1));
                }
                else if (Load_Counter == 44)
                {
                    for (int i = 0; i < image_sam_death.Length; i++)
                        image_sam_death[i] = Content.Load<Texture2D>(@"man/sam/sam_death_" + (i + 1));
                }
                else if (Load_Counter == 45)
                {
                    for (int i = 0; i < image_jon_walk.Length; i++)
                        image_jon_walk[i] = Content.Load<Texture2D>(@"man/jon/jon_walk_" + (i + 1));
                }
                else if (Load_Counter == 46)
                {
                    // Body pieces and tower symbols are numbered from 0, the same as their array
                    // indices.
                    for (int i = 0; i < image_piece.Length; i++)
                        image_piece[i] = Content.Load<Texture2D>(@"man/piece/piece" + (i));
                }
                else if (Load_Counter == 47)
                {
                    // Symbol i is drawn under every tower whose Type is i.
                    for (int i = 0; i < image_symbol.Length; i++)
                        image_symbol[i] = Content.Load<Texture2D>(@"symbol" + (i));
                }
                else if (Load_Counter == 48)
                {
                    //Load the game...
                    Init_Game();

                    //Now fade to the splash screen...
                    Ambient.Play();
                    // Ambient begins here and stays on for the rest of the session, apart from
                    // pauses.
                    FadeTo(state.Splash);
                }
            }
        }

        /// <summary>
        /// Prepares game-wide state after loading. In trial mode it clears I_Bought_The_Game, so
        /// Check_Trial_Mode can react when the game is unlocked later. It fills every Man slot with
        /// a Monster, and all later code assumes these slots are never null.
        /// </summary>
        void Init_Game()
        {
            //Reset the game in case they are trying to restart the full game...
            if (Guide.IsTrialMode)
                I_Bought_The_Game = false;

            //Init the men...
            for (int i = 0; i < Man.Length; i++)
                Man[i] = new Monster();
        }

        /// <summary>
        /// Runs when a fade lands on the title screen. It puts the title animation back at its
        /// start, with Title.Door at Title.Door_Max so the door zoom plays before input is
        /// accepted. It also resets the menu cursor and restarts the intro voice with a fresh cue.
        /// </summary>
        void Init_Title()
        {
            //General
            Title.Stage = 0;
            // Starting hand position. Stage 0 raises it by 135 to y 265, and the end of stage 4
            // lowers it by 300 to y 565.
            Title.Hand = new Vector2(450, 400);
            Title.Counter = 0;
            // The hand is drawn at 0.75 until stage 3 sets Scale to 1.
            Title.Scale = 0.75f;
            Title.Door = Title.Door_Max;
            Menu_Selection = 0;
            Intro.Stop(AudioStopOptions.Immediate);
            // A fresh cue replaces the stopped one so Play can start it again.
            Intro = MySoundBank.GetCue("vo (intro)");
            Intro.Play();

            //Swap state...
            State = state.Title;
        }

        /// <summary>
        /// Runs when a fade lands on the play screen: for a new game, a continue, a random game or
        /// the next level. It clears the per-attempt flags, advances Level and builds the tower
        /// list, either randomly or from the hard-coded layout for Level. It plays that level's
        /// voice line for levels 0 to 12, then sizes the stage and sets the money through
        /// Stage_Init.
        /// </summary>
        void Init_Level()
        {
            //General
            Level_Failed = false;
            // The reset banner from a previous attempt does not carry into the new level.
            Reset_Timer = 0;
            Level_Reset = false;
            Win_Level = false;
            Saved = 0;
            // With New Game, Level is -1 here and becomes 0. After a win, Play_Nav fades to Play
            // again, so this same increment moves on to the next level.
            Level++; //Cycle to the next level...

            //Now the actual level...
            Tower = new List<tower>();
            // Bullets and particles from the previous level are dropped; Man slots are deactivated
            // just below.
            Bullet = new List<bullet>();
            Blood = new List<blood>();

            //Reset man...
            for (int i = 0; i < Man.Length; i++)
                Man[i].Active = false;

            //Random level?...
            if (Is_Random)
            {
                // Regenerates the whole layout until the last tower's X plus 1000 is at most 8192,
                // which means the last tower stands at 7192 or less. Stage_Init relies on the last
                // tower being the rightmost, and that holds here because X only grows.
                do
                {
                    // Each retry starts from an empty list, so towers from a rejected try are
                    // discarded.
                    Tower = new List<tower>();

                    Color colour;
                    int type, number;
                    // The first random tower is always at X 640.
                    float x = 640;

                    //Build level...
                    number = MyMath.GetRandomInteger(7, 13);
                    // The tower count for this try, taken from MyMath.GetRandomInteger(7, 13).
                    for (int i = 0; i < number; i++)
                    {
                        // Colour choice: 0 gives White, 1 gives Blue (the Cold tint in
                        // Tower_Create), and any other value gives Red (the Hot tint).
                        type = MyMath.GetRandomInteger(0, 2);
                        if (type == 0)
                            colour = Color.White;
                        else if (type == 1)
                            colour = Color.Blue;
                        else
                            colour = Color.Red;

                        // The tower type is drawn from 0 up to the last index of
                        // Stats.Tower_Damage.
                        Tower_Create(x, MyMath.GetRandomInteger(0, Stats.Tower_Damage.Length - 1), colour);

                        // A gap is added only between towers, so the loop condition tests the last
                        // tower's own position. With 13 towers and every gap at 1000, the last X
                        // would be 640 + 12 × 1000 = 12640, well past the limit, so that layout
                        // would be rebuilt.
                        if (i + 1 < number)
                            x += MyMath.GetRandomInteger(200, 1000);
                    }
                } while (Tower[Tower.Count - 1].Position.X + 1000 > 8192);
            }
            else //Use hardcoded level...
            {
                //Decide which level to build...
                if (Level == 0)
                {
                    //Layer 0
                    Tower_Create(800, 0, Color.White);
                    // Each call gives tower X, Type and base colour. Every layout lists X in
                    // ascending order, because Stage_Init takes the last tower as the end of the
                    // stage. Level 0 ends at 1800, which gives a stage size of 2300.
                    Tower_Create(1000, 0, Color.White);
                    Tower_Create(1200, 0, Color.White);
                    Tower_Create(1400, 0, Color.White);
                    Tower_Create(1600, 0, Color.White);
                    Tower_Create(1800, 0, Color.White);
                }
                else if (Level == 1)
                {
                    //Layer 0
                    Tower_Create(400, 4, Color.White);
                    // Level 1 places the type 4 towers 150 pixels apart. The hint drawn for this
                    // level describes this tower type.
                    Tower_Create(550, 4, Color.White);
                    Tower_Create(700, 4, Color.White);
                    Tower_Create(850, 4, Color.White);
                    Tower_Create(1000, 4, Color.White);
                    Tower_Create(1150, 4, Color.White);
                }
                else if (Level == 2)
                {
                    //Layer 0
                    Tower_Create(800, 1, Color.White);
                    Tower_Create(1000, 1, Color.White);
                    Tower_Create(1200, 1, Color.White);
                    Tower_Create(1400, 1, Color.White);
                    Tower_Create(1600, 1, Color.White);
                    Tower_Create(1800, 1, Color.White);
                }
                else if (Level == 3)
                {
                    //Layer 0
                    Tower_Create(600, 4, Color.Blue);
                    // Level 3 uses only Cold towers, so blue buds (type 3) pass unharmed. The
                    // level's hint text explains this.
                    Tower_Create(700, 4, Color.Blue);
                    Tower_Create(800, 4, Color.Blue);
                    Tower_Create(900, 4, Color.Blue);
                    Tower_Create(1000, 4, Color.Blue);
                    Tower_Create(1100, 4, Color.Blue);
                    Tower_Create(1200, 4, Color.Blue);
                    Tower_Create(1300, 4, Color.Blue);
                    Tower_Create(1400, 4, Color.Blue);
                    Tower_Create(1500, 4, Color.Blue);
                    Tower_Create(1600, 4, Color.Blue);
                    Tower_Create(1700, 4, Color.Blue);
                }
                else if (Level == 4)
                {
                    //Layer 0
                    Tower_Create(600, 0, Color.Red);
                    // In level 4, Color.Red becomes the Hot tint, which the hint calls a green
                    // glow. Red buds (type 4) are immune to these towers.
                    Tower_Create(700, 0, Color.Red);
                    Tower_Create(800, 0, Color.Red);
                    Tower_Create(900, 0, Color.Red);
                    Tower_Create(1000, 0, Color.Red);
                    Tower_Create(1100, 0, Color.Red);
                    Tower_Create(1200, 0, Color.Red);
                    Tower_Create(1300, 0, Color.Red);
                    Tower_Create(1400, 0, Color.Red);
                    Tower_Create(1500, 0, Color.Red);
                    Tower_Create(1600, 0, Color.Red);
                    Tower_Create(1700, 0, Color.Red);
                }
                else if (Level == 5)
                {
                    //Layer 0
                    Tower_Create(650, 4, Color.White);
                    Tower_Create(800, 0, Color.White);
                    Tower_Create(950, 4, Color.White);
                    Tower_Create(1100, 0, Color.White);
                    Tower_Create(1250, 4, Color.White);
                    Tower_Create(1400, 0, Color.White);
                    Tower_Create(1550, 4, Color.White);
                    Tower_Create(1700, 0, Color.White);
                    Tower_Create(1850, 4, Color.White);
                    Tower_Create(2000, 0, Color.White);
                    Tower_Create(2150, 4, Color.White);
                    Tower_Create(2300, 0, Color.White);
                }
                else if (Level == 6)
                {
                    //Layer 0
                    Tower_Create(650, 2, Color.White);
                    Tower_Create(800, 2, Color.White);
                    Tower_Create(950, 2, Color.White);
                    Tower_Create(1100, 2, Color.White);
                    Tower_Create(1250, 2, Color.White);
                }
                else if (Level == 7)
                {
                    //Layer 0
                    Tower_Create(600, 0, Color.White);
                    Tower_Create(900, 0, Color.White);
                    Tower_Create(1200, 0, Color.White);
                    // Colours can mix within one layout, because each bullet's immunity check uses
                    // the colour of the tower that fired it.
                    Tower_Create(1500, 5, Color.Blue);
                    Tower_Create(1800, 5, Color.Blue);
                    Tower_Create(2100, 5, Color.Blue);
                    Tower_Create(2400, 0, Color.White);
                    Tower_Create(2700, 0, Color.White);
                    Tower_Create(3000, 0, Color.White);
                }
                else if (Level == 8)
                {
                    //Layer 0
                    Tower_Create(800, 0, Color.White);
                    Tower_Create(950, 1, Color.White);
                    Tower_Create(1100, 0, Color.White);
                    Tower_Create(1500, 0, Color.White);
                    Tower_Create(1650, 1, Color.White);
                    Tower_Create(1800, 0, Color.White);
                    Tower_Create(2200, 0, Color.White);
                    Tower_Create(2350, 1, Color.White);
                    Tower_Create(2500, 0, Color.White);
                }
                else if (Level == 9)
                {
                    //Layer 0
                    Tower_Create(650, 6, Color.Blue);
                    Tower_Create(800, 6, Color.White);
                    Tower_Create(950, 6, Color.White);
                    Tower_Create(1100, 6, Color.Blue);
                    Tower_Create(1250, 6, Color.White);
                    Tower_Create(1400, 6, Color.White);
                    Tower_Create(2000, 1, Color.White);
                    Tower_Create(2300, 1, Color.White);
                }
                else if (Level == 10)
                {
                    //Layer 0
                    Tower_Create(1100, 3, Color.White);
                    Tower_Create(1250, 3, Color.White);
                    Tower_Create(1400, 3, Color.White);
                    Tower_Create(1550, 3, Color.White);
                    Tower_Create(1700, 3, Color.White);
                    Tower_Create(1850, 3, Color.White);
                    Tower_Create(2000, 3, Color.White);
                    Tower_Create(2150, 3, Color.White);
                }
                else if (Level == 11)
                {
                    //Layer 0
                    Tower_Create(1100, 7, Color.White);
                    Tower_Create(1250, 7, Color.White);
                    Tower_Create(1400, 7, Color.White);
                    Tower_Create(1550, 7, Color.White);
                    Tower_Create(1700, 7, Color.White);
                    Tower_Create(1850, 7, Color.White);
                    Tower_Create(2000, 7, Color.White);
                    Tower_Create(2150, 7, Color.White);
                }
                else if (Level == 12)
                {
                    //Layer 0
                    Tower_Create(600, 0, Color.White);
                    Tower_Create(900, 0, Color.White);
                    Tower_Create(1200, 0, Color.White);
                    Tower_Create(2000, 4, Color.Red);
                    Tower_Create(2300, 4, Color.Red);
                    Tower_Create(2600, 4, Color.Red);
                    Tower_Create(3400, 1, Color.White);
                    Tower_Create(3700, 1, Color.White);
                    Tower_Create(4000, 1, Color.White);
                    Tower_Create(4800, 2, Color.White);
                    Tower_Create(5100, 6, Color.White);
                    Tower_Create(5900, 0, Color.Blue);
                    Tower_Create(6200, 0, Color.Blue);
                    // Level 12 equals Trial_Level. In trial mode its layout is still built, but
                    // Play_Nav replaces spawning with the unlock prompt. Its last tower at 6500
                    // gives a stage size of 7000.
                    Tower_Create(6500, 0, Color.Blue);

                }
                else if (Level == 13)
                {
                    // From level 13 onward there is no voice line, and Play_Draw shows no hint
                    // bar.
                    Tower_Create(800, 3, Color.Red);
                    Tower_Create(950, 3, Color.Red);
                    Tower_Create(1100, 3, Color.Red);
                    Tower_Create(1600, 0, Color.Blue);
                    Tower_Create(1750, 0, Color.Blue);
                    Tower_Create(1900, 0, Color.Blue);
                    Tower_Create(2050, 0, Color.Blue);
                    Tower_Create(2550, 0, Color.White);
                    Tower_Create(2700, 0, Color.White);
                    Tower_Create(2850, 0, Color.White);
                    Tower_Create(3350, 3, Color.White);
                    Tower_Create(3500, 3, Color.White);
                    Tower_Create(3650, 3, Color.White);
                }
                else if (Level == 14)
                {
                    Tower_Create(800, 6, Color.White);
                    Tower_Create(1400, 6, Color.White);
                    Tower_Create(2000, 6, Color.Red);
                    Tower_Create(2600, 6, Color.White);
                    Tower_Create(3200, 6, Color.White);
                    Tower_Create(3800, 6, Color.White);
                    Tower_Create(4400, 6, Color.White);
                    Tower_Create(5000, 6, Color.White);
                    Tower_Create(5600, 6, Color.Blue);
                    Tower_Create(6200, 6, Color.White);
                }
                else if (Level == 15)
                {
                    Tower_Create(600, 1, Color.Red);
                    Tower_Create(750, 2, Color.White);
                    Tower_Create(900, 1, Color.Red);
                    Tower_Create(1050, 2, Color.White);
                    Tower_Create(1450, 1, Color.Red);
                    Tower_Create(1600, 2, Color.White);
                    Tower_Create(1750, 1, Color.Red);
                    Tower_Create(1900, 2, Color.White);
                    Tower_Create(2300, 1, Color.Red);
                    Tower_Create(2450, 2, Color.White);
                    Tower_Create(2600, 1, Color.Red);
                    Tower_Create(2750, 2, Color.White);
                    Tower_Create(3150, 1, Color.Red);
                    Tower_Create(3300, 2, Color.White);
                    Tower_Create(3450, 1, Color.Red);
                    Tower_Create(3600, 2, Color.White);
                }
                else if (Level == 16)
                {
                    Tower_Create(600, 1, Color.White);
                    Tower_Create(1400, 0, Color.White);
                    Tower_Create(1600, 0, Color.Blue);
                    Tower_Create(2000, 0, Color.Red);
                    Tower_Create(2800, 5, Color.Blue);
                    Tower_Create(3000, 1, Color.White);
                    Tower_Create(3200, 5, Color.Blue);
                    Tower_Create(4000, 0, Color.White);
                    Tower_Create(4200, 0, Color.Blue);
                    Tower_Create(4400, 0, Color.Red);
                    Tower_Create(5200, 1, Color.White);
                }
                else if (Level == 17)
                {
                    Tower_Create(600, 0, Color.White);
                    Tower_Create(900, 0, Color.White);
                    Tower_Create(1200, 0, Color.White);
                    Tower_Create(1500, 0, Color.White);
                    Tower_Create(2500, 3, Color.White);
                    Tower_Create(2800, 3, Color.White);
                    Tower_Create(3100, 3, Color.White);
                    Tower_Create(3400, 3, Color.White);
                }
                else if (Level == 18)
                {
                    Tower_Create(600, 0, Color.White);
                    Tower_Create(900, 4, Color.White);
                    Tower_Create(1200, 1, Color.White);
                    Tower_Create(1500, 5, Color.Blue);
                    Tower_Create(1800, 2, Color.White);
                    Tower_Create(2100, 6, Color.White);
                    Tower_Create(2400, 3, Color.White);
                    Tower_Create(2700, 7, Color.White);
                    Tower_Create(3000, 0, Color.White);
                    Tower_Create(3300, 4, Color.White);
                    Tower_Create(3600, 1, Color.Red);
                }
                else if (Level == 19)
                {
                    Tower_Create(500, 0, Color.White);
                    Tower_Create(1000, 0, Color.White);
                    Tower_Create(1500, 0, Color.White);
                    Tower_Create(2000, 0, Color.White);
                    Tower_Create(2500, 0, Color.White);
                    Tower_Create(3000, 0, Color.White);
                    Tower_Create(3500, 0, Color.White);
                    Tower_Create(4000, 0, Color.White);
                    Tower_Create(4500, 0, Color.White);
                    Tower_Create(5000, 0, Color.White);
                    Tower_Create(5500, 0, Color.White);
                }
                else if (Level == 20)
                {
                    Tower_Create(600, 0, Color.White);
                    Tower_Create(800, 4, Color.White);
                    Tower_Create(1200, 0, Color.White);
                    Tower_Create(1400, 4, Color.White);
                    Tower_Create(1800, 5, Color.White);
                    Tower_Create(2000, 5, Color.White);
                    Tower_Create(2400, 0, Color.White);
                    Tower_Create(2600, 4, Color.White);
                    Tower_Create(3000, 0, Color.White);
                    Tower_Create(3200, 4, Color.White);
                }
                else if (Level == 21)
                {
                    Tower_Create(800, 2, Color.Red);
                    Tower_Create(1400, 2, Color.Red);
                    Tower_Create(2000, 2, Color.Red);
                    Tower_Create(2600, 7, Color.White);
                    Tower_Create(3200, 7, Color.White);
                    Tower_Create(3800, 7, Color.White);
                    Tower_Create(4400, 3, Color.White);
                    Tower_Create(5000, 3, Color.White);
                    Tower_Create(5600, 3, Color.White);
                }
                else if (Level == 22)
                {
                    Tower_Create(1000, 1, Color.White);
                    Tower_Create(1150, 1, Color.White);
                    Tower_Create(1300, 1, Color.White);
                    Tower_Create(1450, 1, Color.White);
                    Tower_Create(3000, 2, Color.Blue);
                    Tower_Create(3150, 2, Color.Blue);
                    Tower_Create(3300, 2, Color.Blue);
                    Tower_Create(3450, 2, Color.Blue);
                    Tower_Create(3600, 2, Color.Blue);
                }
                else if (Level == 23)
                {
                    Tower_Create(500, 2, Color.White);
                    Tower_Create(700, 1, Color.White);
                    Tower_Create(900, 2, Color.White);
                    Tower_Create(1100, 1, Color.White);
                    Tower_Create(1300, 2, Color.White);
                    Tower_Create(1500, 1, Color.White);
                    Tower_Create(1700, 2, Color.White);
                    Tower_Create(1900, 1, Color.White);
                    Tower_Create(2100, 2, Color.White);
                    Tower_Create(2300, 1, Color.White);
                    Tower_Create(2500, 2, Color.White);
                    Tower_Create(2700, 1, Color.White);
                }
                else if (Level == 24)
                {
                    Tower_Create(2000, 4, Color.White);
                    Tower_Create(2150, 4, Color.White);
                    Tower_Create(2300, 4, Color.White);
                    Tower_Create(2450, 4, Color.White);
                    Tower_Create(2600, 0, Color.White);
                    Tower_Create(2750, 0, Color.White);
                    Tower_Create(2900, 0, Color.White);
                    Tower_Create(3050, 0, Color.White);
                    Tower_Create(3200, 2, Color.Blue);
                    Tower_Create(3350, 6, Color.Red);
                    Tower_Create(3500, 2, Color.Blue);
                    Tower_Create(3650, 6, Color.Red);
                }
                else if (Level == 25)
                {
                    Tower_Create(500, 0, Color.White);
                    Tower_Create(1000, 0, Color.White);
                    Tower_Create(1500, 5, Color.White);
                    Tower_Create(2000, 0, Color.White);
                    Tower_Create(2500, 0, Color.White);
                    Tower_Create(3000, 5, Color.White);
                    Tower_Create(3500, 0, Color.White);
                    Tower_Create(4000, 0, Color.White);
                    Tower_Create(4500, 5, Color.White);
                    Tower_Create(5000, 0, Color.White);
                    Tower_Create(5500, 0, Color.White);
                    Tower_Create(6000, 5, Color.White);
                    Tower_Create(6500, 0, Color.White);
                    // Level 25's last tower at 7000 gives a stage size of 7500 and a camera range
                    // up to 6476.
                    Tower_Create(7000, 0, Color.White);
                }
                else if (Level == 26)
                {
                    Tower_Create(600, 1, Color.Red);
                    Tower_Create(1400, 3, Color.White);
                    Tower_Create(1600, 3, Color.White);
                    Tower_Create(2200, 3, Color.White);
                    Tower_Create(2400, 3, Color.White);
                    Tower_Create(3000, 3, Color.White);
                    Tower_Create(3200, 3, Color.White);
                    Tower_Create(4000, 1, Color.Red);
                    Tower_Create(4200, 1, Color.Red);
                    Tower_Create(4400, 1, Color.Red);
                }
                else if (Level == 27)
                {
                    Tower_Create(800, 5, Color.Blue);
                    Tower_Create(1200, 5, Color.Red);
                    Tower_Create(1600, 5, Color.White);
                    Tower_Create(2000, 5, Color.Blue);
                    Tower_Create(2400, 5, Color.Red);
                    Tower_Create(2800, 5, Color.White);
                    Tower_Create(3200, 5, Color.Blue);
                    Tower_Create(3600, 5, Color.Red);
                    Tower_Create(4000, 5, Color.White);
                    Tower_Create(4400, 5, Color.Blue);
                    Tower_Create(4800, 5, Color.Red);
                    Tower_Create(5200, 5, Color.White);
                    Tower_Create(5600, 5, Color.Blue);
                    Tower_Create(6000, 5, Color.Red);
                    Tower_Create(6400, 5, Color.White);
                }
                else if (Level == 28)
                {
                    Tower_Create(800, 1, Color.White);
                    Tower_Create(1000, 1, Color.White);
                    Tower_Create(1200, 1, Color.White);
                    Tower_Create(1400, 1, Color.White);
                    Tower_Create(1600, 1, Color.White);
                    Tower_Create(2600, 3, Color.White);
                    Tower_Create(2800, 7, Color.White);
                    Tower_Create(3000, 3, Color.White);
                    Tower_Create(3200, 7, Color.White);
                    Tower_Create(3400, 3, Color.White);
                    Tower_Create(3600, 7, Color.White);
                    Tower_Create(3800, 3, Color.White);
                }
                else if (Level == 29)
                {
                    Tower_Create(2000, 1, Color.Red);
                    Tower_Create(2150, 1, Color.Red);
                    Tower_Create(2300, 1, Color.Red);
                    Tower_Create(2450, 0, Color.White);
                    Tower_Create(2600, 0, Color.White);
                    Tower_Create(2750, 0, Color.White);
                    Tower_Create(2900, 2, Color.White);
                    Tower_Create(3050, 2, Color.White);
                    Tower_Create(3200, 2, Color.White);
                    Tower_Create(3350, 3, Color.White);
                    Tower_Create(3500, 3, Color.White);
                    Tower_Create(3650, 3, Color.White);
                    Tower_Create(3800, 1, Color.Blue);
                    Tower_Create(3950, 1, Color.Blue);
                    Tower_Create(4100, 1, Color.Blue);
                    Tower_Create(4250, 2, Color.Red);
                    Tower_Create(4400, 2, Color.Blue);
                }
                else if (Level == 30)
                {
                    Tower_Create(300, 0, Color.White);
                    Tower_Create(500, 0, Color.White);
                    Tower_Create(700, 0, Color.White);
                    Tower_Create(900, 0, Color.White);
                    Tower_Create(1100, 5, Color.White);
                    Tower_Create(1300, 0, Color.White);
                    Tower_Create(1500, 5, Color.White);
                    Tower_Create(1700, 0, Color.White);
                    Tower_Create(1900, 5, Color.White);
                    Tower_Create(2100, 0, Color.White);
                    Tower_Create(2300, 5, Color.White);
                    Tower_Create(2500, 0, Color.White);
                    Tower_Create(2700, 5, Color.White);
                    Tower_Create(2900, 0, Color.White);
                    Tower_Create(3100, 5, Color.White);
                    Tower_Create(3300, 0, Color.White);
                    Tower_Create(3500, 5, Color.White);
                    Tower_Create(3700, 0, Color.White);
                    Tower_Create(3900, 0, Color.White);
                    Tower_Create(4100, 0, Color.White);
                    Tower_Create(4300, 0, Color.White);
                }
                else if (Level == 31)
                {
                    //Layer 0
                    Tower_Create(1000, 3, Color.Red);
                    Tower_Create(1300, 7, Color.Blue);
                    Tower_Create(1600, 3, Color.Red);
                    Tower_Create(1900, 7, Color.Blue);
                    Tower_Create(2200, 3, Color.Red);
                    Tower_Create(2500, 7, Color.Blue);
                    Tower_Create(2800, 3, Color.Red);
                    Tower_Create(3100, 7, Color.Blue);
                    Tower_Create(3400, 3, Color.Red);
                    Tower_Create(3700, 7, Color.Blue);
                    Tower_Create(4000, 3, Color.Red);
                    Tower_Create(4300, 7, Color.Blue);
                }
                else if (Level == 32)
                {
                    Tower_Create(1200, 3, Color.Red);
                    Tower_Create(1400, 3, Color.Red);
                    Tower_Create(1600, 3, Color.Red);
                    Tower_Create(2600, 3, Color.White);
                    Tower_Create(2800, 3, Color.White);
                    Tower_Create(3000, 3, Color.White);
                    Tower_Create(3200, 3, Color.White);
                    Tower_Create(3400, 3, Color.White);
                    Tower_Create(3600, 3, Color.White);
                    Tower_Create(4600, 6, Color.Blue);
                    Tower_Create(4800, 6, Color.Blue);
                    Tower_Create(5000, 6, Color.Blue);
                    Tower_Create(5200, 6, Color.Blue);
                    Tower_Create(5400, 1, Color.White);
                }
                else if (Level == 33)
                {
                    Tower_Create(2000, 0, Color.White);
                    Tower_Create(2150, 4, Color.White);
                    Tower_Create(2300, 1, Color.White);
                    Tower_Create(2450, 5, Color.White);
                    Tower_Create(2600, 2, Color.White);
                    Tower_Create(2750, 6, Color.White);
                    Tower_Create(2900, 3, Color.White);
                    Tower_Create(3050, 7, Color.White);
                    Tower_Create(3200, 0, Color.White);
                    Tower_Create(3350, 4, Color.White);
                    Tower_Create(3500, 1, Color.White);
                    Tower_Create(3650, 5, Color.White);
                    Tower_Create(3800, 2, Color.White);
                    Tower_Create(3950, 6, Color.White);
                    Tower_Create(4100, 3, Color.White);
                    // Level 33 is the last layout. Winning it fades back to the title instead of
                    // starting another level, and that win is not saved.
                    Tower_Create(4250, 7, Color.White);
                }

                //Talk
                if (Level < 13)
                {
                    // The voice for levels 0 to 12 is cue "vo (Level)". The old Help cue is
                    // stopped first so two lines never overlap.
                    Help.Stop(AudioStopOptions.Immediate);
                    Help = MySoundBank.GetCue("vo (" + Level + ")");
                    Help.Play();
                }
            }

            //Init stage
            Stage_Init();

            //Ensure game is not paused...
            Pause = false;
            // Clears any pause carried over from the previous level, including one started by the
            // Guide.
            Guide_Paused = false;
        }

        /// <summary>
        /// Plays the splash cue on the first call and requests the fade to the title at call 120,
        /// about two seconds at XNA's default 60 updates per second.
        /// </summary>
        void Splash_Nav()
        {
            //Counter...
            Splash_Counter += 1;

            //Play introductory sound...
            if (Splash_Counter == 1)           
                MySoundBank.PlayCue("dalsaza");
            

            //Wait a few seconds and then exit...
            if (Splash_Counter == 120)
                FadeTo(state.Title);
        }

        void Splash_Draw()
        {
            // The coin turns behind the logo. Both are centred at 640,360 with their origins at
            // their own centres.
            spriteBatch.Draw(image_mirovia_coin, new Vector2(640, 360), null, Color.White, MathHelper.ToRadians(Coin), new Vector2(image_mirovia_coin.Width / 2, image_mirovia_coin.Height / 2), 1.0f, SpriteEffects.None, 0);

            spriteBatch.Draw(image_mirovia_logo, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_mirovia_logo.Width / 2, image_mirovia_logo.Height / 2), 1.0f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Handles both title modes. On the press start screen, any of the four pads can press
        /// Start to become Primary_Pad, or Back to exit. On the main menu only Primary_Pad is read,
        /// and the cursor moves with edge-triggered D-pad or stick input. After input, each call
        /// advances the door countdown and then the hand animation by one step, and Pulse advances
        /// for the text wobble.
        /// </summary>
        void Title_Nav()
        {
          
            //Define...
            if (Press_Start) //Press start screen...
            {
                // Input waits for the door countdown to end. Back_Pressed is then cleared only
                // when all four pads release Back. The press that brought the player back from the
                // menu is still held and would otherwise call Exit on the next frame.
                if (Title.Door == 0)
                {
                    //Clear any trigger held for the back button...
                    if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Released && GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Released && GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Released && GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Released)
                        Back_Pressed = false;

                    //Any key?...
                    if (!Back_Pressed)
                    {
                        // Pads are checked in order from 0 to 3 and the first one pressing Start
                        // wins. The break stops a later pad from overriding it.
                        for (int i = 0; i < 4; i++)
                        {      
                            // The same Control field is reused later as the primary pad's snapshot
                            // on the other screens.
                            Control = GamePad.GetState((PlayerIndex)i);

                            //Continue and set primary controller...
                            if (Control.Buttons.Start == ButtonState.Pressed)
                            {
                                //Save data...
                                if (Uses_Data)
                                {
                                    // When save data is in use, progress is reset in memory and
                                    // the flags go back to their start. Check_Profile runs only
                                    // once Press_Start is false; it then signs in the profile, and
                                    // LoadData picks a device and reads the save before the menu
                                    // opens.
                                    CreateData();
                                    Signed_In = false;
                                    DataLoaded = false;
                                    StorageDeviceSelected = false;
                                }
                                else
                                {
                                    // Without save data, the menu is marked ready and opens at
                                    // once.
                                    Signed_In = true;
                                    DataLoaded = true;
                                }

                                Menu_Selection = 0;
                                Press_Start = false;
                                // Primary_Pad is the only pad read by the menu, catalogue, help
                                // and play screens. Its index also selects the profile and the
                                // player for Guide dialogs.
                                Primary_Pad = i;
                                MySoundBank.PlayCue("click");
                                break;
                            }
                            else if (Control.Buttons.Back == ButtonState.Pressed) //If they press [BACK] exit the game...
                                Exit();
                        }
                    }
                }
            }
            else //Main menu...
            {
                // Until all three conditions hold, Draw shows the LOADING bar and the menu takes
                // no input.
                if (Signed_In && DataLoaded && SaveGameRequested == 0)
                {
                    if (Title.Door == 0)
                    {
                        Control = GamePad.GetState((PlayerIndex)Primary_Pad);

                        //Clear trigger flags...
                        if (Control.DPad.Down == ButtonState.Released && Control.DPad.Up == ButtonState.Released && Control.ThumbSticks.Left.Y == 0)
                            Move_Pressed = false;
                        if (Control.Buttons.A == ButtonState.Released)
                            A_Pressed = false;
                        if (Control.Buttons.Back == ButtonState.Released)
                            Back_Pressed = false;

                        //Menu...
                        if (Control.DPad.Down == ButtonState.Pressed || Control.ThumbSticks.Left.Y < 0) //Move down...
                        {
                            // Move_Pressed makes each stick or D-pad push move the cursor one
                            // step. It clears only when both D-pad directions are released and the
                            // stick's Y is exactly 0.
                            if (!Move_Pressed)
                            {
                                Menu_Selection += 1;
                                if ((Guide.IsTrialMode && Menu_Selection == 7) || (!Guide.IsTrialMode && Menu_Selection == 6)) //7 or 6 depening on mode...
                                    Menu_Selection = 0;

                                //Play sound...
                                MySoundBank.PlayCue("nav");

                                //End trigger...
                                Move_Pressed = true;
                            }
                        }
                        else if (Control.DPad.Up == ButtonState.Pressed || Control.ThumbSticks.Left.Y > 0) //Move up...
                        {
                            if (!Move_Pressed)
                            {
                                Menu_Selection -= 1;
                                // Moving up from entry 0 wraps to the last visible entry.
                                if (Menu_Selection == -1)
                                {
                                    if (Guide.IsTrialMode)
                                        Menu_Selection = 6; //7 in total...
                                    else
                                        Menu_Selection = 5; //6 in total...
                                }

                                //Play sound...
                                MySoundBank.PlayCue("nav");

                                //End trigger...
                                Move_Pressed = true;
                            }
                        }
                        else if (Control.Buttons.A == ButtonState.Pressed) //Make the selection...
                        {
                            if (!A_Pressed)
                            {
                                // Entry 0 starts a new game, with Level -1 becoming 0 in
                                // Init_Level. The stored save is overwritten only when the next
                                // win triggers a save.
                                if (Menu_Selection == 0)
                                {
                                    Is_Random = false;
                                    Level = -1;
                                    Intro.Stop(AudioStopOptions.Immediate);
                                    Intro = MySoundBank.GetCue("vo (intro)");
                                    FadeTo(state.Play);
                                }
                                else if (Menu_Selection == 1)
                                {
                                    Is_Random = false;
                                    // Continue uses the saved index. A saved value of -1 starts at
                                    // level 0, the same as New Game.
                                    Level = savegamedata.Level;
                                    Intro.Stop(AudioStopOptions.Immediate);
                                    Intro = MySoundBank.GetCue("vo (intro)");
                                    FadeTo(state.Play);
                                }
                                else if (Menu_Selection == 2)
                                {
                                    // Random levels are locked in trial mode, where this press
                                    // only plays the click.
                                    if (!Guide.IsTrialMode)
                                    {
                                        Is_Random = true;
                                        Intro.Stop(AudioStopOptions.Immediate);
                                        Intro = MySoundBank.GetCue("vo (intro)");
                                        FadeTo(state.Play);
                                    }
                                }
                                else if (Menu_Selection == 3)
                                {
                                    FadeTo(state.Help);
                                }
                                else if (Menu_Selection == 4)
                                {
                                    // Mutes or restores the "Music" category, and the Music
                                    // entry's label follows Music_Is_On.
                                    if (Music_Is_On)
                                    {
                                        Music_Is_On = false;
                                        Volume.SetVolume(0.0f);
                                    }
                                    else
                                    {
                                        Music_Is_On = true;
                                        Volume.SetVolume(1f);
                                    }
                                }
                                else if (Menu_Selection == 5)
                                {
                                    // Entry 5 opens the game catalogue. The intro voice is stopped
                                    // and replaced first so it does not run on that screen.
                                    Intro.Stop(AudioStopOptions.Immediate);
                                    Intro = MySoundBank.GetCue("vo (intro)");
                                    FadeTo(state.Options);
                                }
                                else if (Menu_Selection == 6)
                                {
                                    // Entry 6 can be reached only in trial mode. The marketplace
                                    // opens only for a Primary_Pad profile that is signed in to
                                    // LIVE and allowed to purchase content; otherwise a message
                                    // box explains what is needed.
                                    if ((Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent))
                                    {
                                        // The cursor returns to the first entry, because entry 6
                                        // disappears once the game is unlocked.
                                        Menu_Selection = 0;
                                        MySoundBank.PlayCue("click");
                                        Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
                                    }
                                    else //If a profile is not signed in... (should never get here due to full check at title screen)...
                                        Error_Call((PlayerIndex)Primary_Pad, "MESSAGE FOR PLAYER " + ((Primary_Pad) + 1), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", new List<string>() { "Ok" }, MessageBoxIcon.Alert);
                                }

                                //Audio...
                                MySoundBank.PlayCue("click");

                                //Begin trigger...
                                A_Pressed = true;
                            }
                        }
                        else if (Control.Buttons.Back == ButtonState.Pressed) //End press by returning to press start screen...
                        {
                            if (!Back_Pressed)
                            {
                                // Back returns from the menu to the press start screen.
                                // Back_Pressed stops that screen from treating the same press as
                                // Exit.
                                Press_Start = true;
                                MySoundBank.PlayCue("click");
                                Back_Pressed = true;
                            }
                        }
                    }
                }       
            }

            //Transition...
            if (Title.Door > 0)
                Title.Door -= 1;
            else
            {
                // The animation timeline after the door opens. Stage 0 lasts 15 frames, stage 1
                // 60, stage 2 10, stage 3 60 and stage 4 300, so stage 5, the final still picture,
                // begins 445 frames after the door. Each stage counts Title.Counter up and resets
                // it to 0 when it moves on.
                if (Title.Stage == 0) //Hand rising...
                {
                    Title.Counter += 1;
                    if (Title.Counter == 1)
                        MySoundBank.PlayCue("scream");
                    if (Title.Counter == 15)
                    {
                        Title.Counter = 0;
                        Title.Stage = 1;
                        // Stage 0 draws the hand sliding up by as much as 135 pixels. This line
                        // commits that offset to Title.Hand for the stages that follow.
                        Title.Hand.Y -= 135;
                    }
                }
                else if (Title.Stage == 1) //Hand shaking...
                {
                    Title.Counter += 1;
                    if (Title.Counter == 60)
                    {
                        Title.Counter = 0;
                        Title.Stage = 2;
                        // Splat keeps the raised hand position, and the splat image is later drawn
                        // there and stretched downward.
                        Title.Splat = Title.Hand;
                    }
                }
                else if (Title.Stage == 2) //Hand reaching...
                {
                    Title.Counter += 1;
                    if (Title.Counter == 10)
                    {
                        Title.Counter = 0;
                        Title.Stage = 3;
                        Title.Scale = 1f;
                        // Stage 3 switches to the second hand image at full scale and plays the
                        // door sound.
                        MySoundBank.PlayCue("door");
                    }
                }
                else if (Title.Stage == 3) //Hand reaching...
                {
                    Title.Counter += 1;
                    if (Title.Counter == 60)
                    {
                        Title.Counter = 0;
                        Title.Stage = 4;
                    }
                }
                else if (Title.Stage == 4) //Hand scraping...
                {
                    Title.Counter += 1;
                    if (Title.Counter == 300)
                    {
                        Title.Counter = 0;
                        Title.Stage = 5;
                        // The hand moves down 300 when scraping ends. Stage 5 draws only the
                        // splat, stretched by the same 300.
                        Title.Hand.Y += 300;
                    }
                }
            }
        
            //All stages pulse effect...
            Pulse += 0.1f;
            // Pulse is passed to Math.Sin as radians. It makes the press start text scale by 0.75
            // ± 0.05 and moves the menu pointer by ± 1 pixel.
            if (Pulse >= 360)
                Pulse -= 360;
        }

        /// <summary>
        /// Draws the title screen. While Title.Door counts down, the background and title image are
        /// tinted toward black and scaled toward 0.5 by Title.Door over Title.Door_Max; both reach
        /// full colour and size at 0. After that it draws the hand and splat for the current
        /// Title.Stage with the title on top, then the press start or menu text and the [BACK]
        /// label.
        /// </summary>
        void Title_Draw()
        {
            //Draw door...
            spriteBatch.Draw(image_inside, new Vector2(640, 360), null, Color.Lerp(Color.White, Color.Black, Title.Door / Title.Door_Max), 0, new Vector2(image_inside.Width / 2, image_inside.Height / 2), MathHelper.Lerp(1f, 0.5f, Title.Door / Title.Door_Max), SpriteEffects.None, 0);

            //If door closed draw door and title...
            if (Title.Door > 0)
                spriteBatch.Draw(image_title, new Vector2(640, 360), null, Color.Lerp(Color.White, Color.Black, Title.Door / Title.Door_Max), 0, new Vector2(image_title.Width / 2, image_title.Height / 2), MathHelper.Lerp(1f, 0.5f, Title.Door / Title.Door_Max), SpriteEffects.None, 0);
            else //Ready to play the title sequence...
            {
                //Draw hands and title...
                if (Title.Stage == 0)
                {
                    // The stage 0 offset goes from 0 to -135 as Counter goes over 15. This is the
                    // same 135 that Title_Nav then commits.
                    spriteBatch.Draw(image_hand1, Title.Hand + new Vector2(0, MathHelper.Lerp(0, -135, Title.Counter / 15)), null, Color.White, 0, new Vector2(image_hand1.Width / 2, image_hand1.Height / 2), Title.Scale, SpriteEffects.None, 0);
                }
                else if (Title.Stage == 1)
                {
                    // In stage 1 the hand shakes by a random offset from
                    // MyMath.GetRandomInteger(-1, 1) on each axis, chosen anew each frame.
                    spriteBatch.Draw(image_hand1, Title.Hand + new Vector2(MyMath.GetRandomInteger(-1, 1), MyMath.GetRandomInteger(-1, 1)), null, Color.White, 0, new Vector2(image_hand1.Width / 2, image_hand1.Height / 2), Title.Scale, SpriteEffects.None, 0);
                }
                else if (Title.Stage == 2)
                {
                    // In stage 2 the hand grows from 0.75 to 1 over 10 frames, ending at the scale
                    // Title_Nav sets when stage 3 begins.
                    spriteBatch.Draw(image_hand1, Title.Hand, null, Color.White, 0, new Vector2(image_hand1.Width / 2, image_hand1.Height / 2), MathHelper.Lerp(0.75f, 1f, Title.Counter / 10), SpriteEffects.None, 0);
                }
                else if (Title.Stage == 3)
                {
                    // Stage 3 swaps in the second hand image at scale 1. It also draws the splat
                    // for the first time, at the saved Splat position.
                    spriteBatch.Draw(image_hand2, Title.Hand, null, Color.White, 0, new Vector2(image_hand2.Width / 2, image_hand2.Height / 2), 1f, SpriteEffects.None, 0);
                    spriteBatch.Draw(image_hand_splat, Title.Splat, null, Color.White, 0, new Vector2(image_hand_splat.Width / 2, image_hand_splat.Height / 2), 1f, SpriteEffects.None, 0);
                }
                else if (Title.Stage == 4)
                {
                    spriteBatch.Draw(image_hand2, Title.Hand + new Vector2(0, MathHelper.Lerp(0, 200, Title.Counter / 300)), null, Color.White, 0, new Vector2(image_hand2.Width / 2, image_hand2.Height / 2), 1f, SpriteEffects.None, 0);
                    // Stage 4 moves the hand down by up to 200 pixels and stretches the splat
                    // rectangle by up to 300 pixels in height. The splat's top edge stays fixed at
                    // Splat.
                    spriteBatch.Draw(image_hand_splat, new Rectangle((int)((Title.Splat.X - image_hand_splat.Width / 2)), (int)((Title.Splat.Y - image_hand_splat.Height / 2)), image_hand_splat.Width, (int)(image_hand_splat.Height + (MathHelper.Lerp(0, 300, Title.Counter / 300)))), Color.White);
                }
                else
                {
                    // The final stage keeps the splat at its full 300-pixel stretch and no longer
                    // draws the hand.
                    spriteBatch.Draw(image_hand_splat, new Rectangle((int)((Title.Splat.X - image_hand_splat.Width / 2)), (int)((Title.Splat.Y - image_hand_splat.Height / 2)), image_hand_splat.Width, image_hand_splat.Height + 300), Color.White);
                }

                //Create a slight bump at the begining for effect...
                if (Title.Stage == 3 && Title.Counter < 5)
                    spriteBatch.Draw(image_title, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_title.Width / 2, image_title.Height / 2), 1.01f, SpriteEffects.None, 0);
                else
                    spriteBatch.Draw(image_title, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_title.Width / 2, image_title.Height / 2), 1.0f, SpriteEffects.None, 0);
            }

            //Main text (drawn at end as should be on top)...
            if (Title.Door == 0)
            {
                // The press start text sits at 552,430 and pulses with Pulse.
                if (Press_Start) //Press start....
                    spriteBatch.DrawString(Font, "PRESS START", new Vector2(552, 430), Text_Color, 0, new Vector2(Font.MeasureString("PRESS START").X / 2, Font.MeasureString("0").Y / 2), 0.75f + (float)(Math.Sin(Pulse) / 20), SpriteEffects.None, 0);
                else //Main menu...
                {
                    //Info and menu...
                    if (Signed_In && DataLoaded && SaveGameRequested == 0)
                    {
                        //Menu...
                        Draw_Main_Menu();

                        //Info...
                        if (Menu_Selection == 0)
                            spriteBatch.DrawString(Font, "Start a new game from Level 1.  Any saved progress will be lost", new Vector2(640, 72), Text_Color, 0, new Vector2(Font.MeasureString("Start a new game from Level 1.  Any saved progress will be lost").X / 2, 0), 1, SpriteEffects.None, 0);
                        else if (Menu_Selection == 1)
                        {
                            // Shows the next level's number. The save holds the last completed
                            // index; Init_Level adds 1 and the screen adds 1 more. So a saved 4
                            // reads "Level 6", which plays index 5, shown as "LEVEL 6".
                            if (savegamedata.Level > -1)
                                spriteBatch.DrawString(Font, "Continue saved game from Level " + (savegamedata.Level + 2), new Vector2(640, 72), Text_Color, 0, new Vector2(Font.MeasureString("Continue saved game from Level " + (savegamedata.Level + 2)).X / 2, 0), 1, SpriteEffects.None, 0);
                            else
                                spriteBatch.DrawString(Font, "There is no saved game.  You will start from Level 1", new Vector2(640, 72), Text_Color, 0, new Vector2(Font.MeasureString("There is no saved game.  You will start from Level 1").X / 2, 0), 1, SpriteEffects.None, 0);
                        }
                        else if (Menu_Selection == 2)
                        {
                            // In trial mode the random entry's info line adds the unlock note.
                            if (Guide.IsTrialMode)
                                spriteBatch.DrawString(Font, "Play randomly generated levels (Unlock Full Game)", new Vector2(640, 72), Text_Color, 0, new Vector2(Font.MeasureString("Play randomly generated levels (Unlock Full Game)").X / 2, 0), 1, SpriteEffects.None, 0);
                            else
                                spriteBatch.DrawString(Font, "Play randomly generated levels", new Vector2(640, 72), Text_Color, 0, new Vector2(Font.MeasureString("Play randomly generated levels").X / 2, 0), 1, SpriteEffects.None, 0);
                        }
                    }
                }

                //[BACK] Text...
                spriteBatch.Draw(image_control_back, new Vector2(128, 720 - 72 - (image_control_back.Height / 2)), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1, SpriteEffects.None, 0);
                // The [BACK] label reads EXIT on the press start screen. It reads NEW PROFILE in
                // the menu, where Back returns to press start and a new Start press restarts
                // sign-in.
                if (Press_Start)
                    spriteBatch.DrawString(Font, "EXIT", new Vector2(128 + image_control_back.Width + 5, 720 - 72 - (image_control_back.Height / 2) + 2), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
                else
                    spriteBatch.DrawString(Font, "NEW PROFILE", new Vector2(128 + image_control_back.Width + 5, 720 - 72 - (image_control_back.Height / 2) + 2), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Resets the catalogue when a fade lands on it. The selection starts at the middle cover,
        /// index 13 of 26.
        /// </summary>
        void MIROVIA_Init()
        {
            //Init MIROVIA...
            MIROVIA.Image = image_covers.Length / 2;
            // Step between thumbnails on the strip: with integer division, 1152 / 26 = 44 pixels.
            // The strip starts at x 64, so the last thumbnail starts at 64 + 25 × 44 = 1164.
            MIROVIA.Width = 1152 / image_covers.Length;
            // Scale for the strip thumbnails, derived from that step width over the 1280 screen
            // width.
            MIROVIA.Scale = MIROVIA.Width / 1280;
        }

        /// <summary>
        /// Handles the catalogue. A move sets Move_Duration to Duration_Max and Move_Speed to a
        /// signed speed. Each call takes |Move_Speed| off the duration and adds Move_Speed to
        /// Move_Amount, the carousel's pixel offset. When the duration reaches exactly 0, Image
        /// steps by one with wraparound and the offset returns to 0. A toggles a zoomed cover
        /// through Zoom_Timer; Back or B first unzoom and then leave.
        /// </summary>
        void MIROVIA_Nav()
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            //Clear button holds...
            if (Control.Buttons.Back == ButtonState.Released)
                Back_Pressed = false;
            if (Control.Buttons.A == ButtonState.Released)
                MIROVIA.A_Pressed = false;
            if (Control.Buttons.B == ButtonState.Released)
                MIROVIA.B_Pressed = false;

            //Carousel movement...
            if (MIROVIA.Move_Duration > 0)
            {
                // Because the test below is for exactly 0, Duration_Max must be a multiple of both
                // Speed_Dpad and Speed_LS for the image step to happen.
                MIROVIA.Move_Duration = MIROVIA.Move_Duration - (Math.Abs(MIROVIA.Move_Speed));
                MIROVIA.Move_Amount = MIROVIA.Move_Amount + MIROVIA.Move_Speed;
                if (MIROVIA.Move_Duration == 0)
                {
                    // A negative speed comes from Right and moves to the next cover. A positive
                    // speed comes from Left and moves to the previous one.
                    if (MIROVIA.Move_Speed < 0)
                    {
                        MIROVIA.Image++;
                        if (MIROVIA.Image > image_covers.Length - 1)
                            MIROVIA.Image = 0;
                    }
                    else
                    {
                        MIROVIA.Image--;
                        if (MIROVIA.Image < 0)
                            MIROVIA.Image = image_covers.Length - 1;
                    }

                    MIROVIA.Move_Amount = 0;
                }
            }
            else
                MIROVIA.Move_Amount = 0;

            //Controller...
            if (Control.DPad.Left == ButtonState.Pressed) //Move left...
            {
                // A new move starts only when nothing is moving and the zoom has fully closed.
                if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
                {
                    MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                    MIROVIA.Move_Speed = MIROVIA.Speed_Dpad;
                    MIROVIA.Move_Amount = 0;
                    MySoundBank.PlayCue("nav");
                }
            }
            else if (Control.DPad.Right == ButtonState.Pressed) //Move right...
            {
                if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
                {
                    MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                    MIROVIA.Move_Speed = -MIROVIA.Speed_Dpad;
                    MIROVIA.Move_Amount = 0;
                    MySoundBank.PlayCue("nav");
                }
            }
            else if (Control.ThumbSticks.Left.X != 0) //Analog...
            {
                // The stick uses Speed_LS instead of Speed_Dpad, and any nonzero X value counts as
                // a push.
                if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
                {
                    if (Control.ThumbSticks.Left.X < 0)
                    {
                        MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                        MIROVIA.Move_Speed = MIROVIA.Speed_LS;
                        MIROVIA.Move_Amount = 0;
                        MySoundBank.PlayCue("nav");
                    }
                    if (Control.ThumbSticks.Left.X > 0)
                    {
                        MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                        MIROVIA.Move_Speed = -MIROVIA.Speed_LS;
                        MIROVIA.Move_Amount = 0;
                        MySoundBank.PlayCue("nav");
                    }  
                }
            }
            else if (Control.Buttons.Back == ButtonState.Pressed) //Exit...
            {
                if (!Back_Pressed)
                {
                    // Back first unzooms a zoomed cover that is standing still. Leaving is allowed
                    // only once Zoom_Timer is back at 0, so a Back pressed while the zoom is
                    // closing only plays the click.
                    if (MIROVIA.Move_Duration == 0 && MIROVIA.Is_Zoomed)
                        MIROVIA.Is_Zoomed = false;
                    else if (MIROVIA.Zoom_Timer == 0)
                        FadeTo(state.Title);

                    MySoundBank.PlayCue("click");
                    Back_Pressed = true;
                }
            }
            else if (Control.Buttons.A == ButtonState.Pressed) //Select...
            {
                // A toggles the zoom only while the carousel is still. Starting a zoom restarts
                // Zoom_Timer from 0.
                if (MIROVIA.Move_Duration == 0 && !MIROVIA.A_Pressed)
                {
                    if (!MIROVIA.Is_Zoomed)
                    {
                        MIROVIA.Is_Zoomed = true;
                        MIROVIA.Zoom_Timer = 0;
                    }
                    else
                        MIROVIA.Is_Zoomed = false;

                    MySoundBank.PlayCue("click");
                    MIROVIA.A_Pressed = true;
                }
            }
            else if (Control.Buttons.B == ButtonState.Pressed) //Exit...
            {
                if (!MIROVIA.B_Pressed)
                {
                    // B acts like Back but keeps its own flag in MIROVIA.B_Pressed.
                    if (MIROVIA.Move_Duration == 0 && MIROVIA.Is_Zoomed)
                        MIROVIA.Is_Zoomed = false;
                    else if (MIROVIA.Zoom_Timer == 0)
                        FadeTo(state.Title);

                    MySoundBank.PlayCue("click");
                    MIROVIA.B_Pressed = true;
                }
            }

            //Zooming...
            if (MIROVIA.Is_Zoomed)
            {
                // Zoom_Timer ramps between 0 and Zoom_Timer_Max one frame at a time. MIROVIA_Draw
                // lerps the zoomed cover's position and scale by this ratio.
                if (MIROVIA.Zoom_Timer < MIROVIA.Zoom_Timer_Max)
                    MIROVIA.Zoom_Timer += 1;
            }
            else
            {
                if (MIROVIA.Zoom_Timer > 0)
                    MIROVIA.Zoom_Timer -= 1;
            }
        }

        /// <summary>
        /// Draws the catalogue: background, spinning coin, selected title, carousel of covers,
        /// thumbnail strip with arrow, control bar, and last the zoomed cover so it sits on top.
        /// Cover i is drawn at x = 640 + (i - Image) × Duration_Max + Move_Amount. The spacing
        /// between covers therefore equals Duration_Max, and a finished move shifts the row by
        /// exactly one cover.
        /// </summary>
        void MIROVIA_Draw()
        {
            //Info area...
            int y_strip, y_inset;
            // y_inset is the carousel's centre line and y_strip is the thumbnail strip's centre
            // line.
            y_inset = 300;
            y_strip = 154;

            spriteBatch.Draw(image_mirovia_back, Vector2.Zero, Color.White);

            //Decoration
            spriteBatch.Draw(image_mirovia_coin, new Vector2(640, 467), null, Color.White, MathHelper.ToRadians(Coin), new Vector2(image_mirovia_coin.Width / 2, image_mirovia_coin.Height / 2), 1.0f, SpriteEffects.None, 0);
            spriteBatch.Draw(image_mirovia_logo, new Vector2(640, 467), null, Color.White, 0, new Vector2(image_mirovia_logo.Width / 2, image_mirovia_logo.Height / 2), 1.0f, SpriteEffects.None, 0);

            //Display
            spriteBatch.Draw(image_mirovia_bar, new Vector2((1280 / 2) - (image_mirovia_bar.Width / 2), 72), Color.White);
            // The selected title is centred in the bar placed at y 72.
            spriteBatch.DrawString(Font, Titles[MIROVIA.Image], new Vector2(640, 72 + (image_mirovia_bar.Height / 2)), Color.White, 0, new Vector2(Font.MeasureString(Titles[MIROVIA.Image]).X / 2, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);

            //Cover...
            for (int i = 0; i < image_covers.Length; i++)
            {
                //Show movement...
                if (MIROVIA.Move_Duration > 0)
                {
                    // Covers shrink with distance from the centre as 0.25 - 0.0001 × distance, so
                    // a cover 300 pixels away draws at 0.22. During a move, the outgoing cover
                    // shrinks from 0.3 to its distance scale as Move_Duration / Duration_Max falls
                    // from 1 to 0, and the incoming neighbour grows the other way.
                    if (i == MIROVIA.Image)
                        spriteBatch.Draw(image_covers[i], new Vector2((640 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount), y_inset), null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.25f - (0.0001f * (Math.Abs(640 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount - 640))), 0.3f, (float)MIROVIA.Move_Duration / (float)MIROVIA.Duration_Max), SpriteEffects.None, 0);
                    else if (MIROVIA.Move_Amount < 0 && i == MIROVIA.Image + 1)
                        spriteBatch.Draw(image_covers[i], new Vector2((640 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount), y_inset), null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.3f, 0.25f - (0.0001f * (Math.Abs(640 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount - 640))), (float)MIROVIA.Move_Duration / (float)MIROVIA.Duration_Max), SpriteEffects.None, 0);
                    else if (MIROVIA.Move_Amount > 0 && i == MIROVIA.Image - 1)
                        spriteBatch.Draw(image_covers[i], new Vector2((640 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount), y_inset), null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.3f, 0.25f - (0.0001f * (Math.Abs(640 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount - 640))), (float)MIROVIA.Move_Duration / (float)MIROVIA.Duration_Max), SpriteEffects.None, 0);
                    else
                        spriteBatch.Draw(image_covers[i], new Vector2((640 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount), y_inset), null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), 0.25f - (0.0001f * (Math.Abs(640 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount - 640))), SpriteEffects.None, 0);
                }
                else //Main cover...
                    spriteBatch.Draw(image_covers[i], new Vector2((640 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount), y_inset), null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), 0.25f - (0.0001f * (Math.Abs(640 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount - 640))), SpriteEffects.None, 0);
             }

            //Selected cover on top of the carousel...
            if (MIROVIA.Move_Duration == 0)
                spriteBatch.Draw(image_covers[MIROVIA.Image], new Vector2(640, y_inset), null, Color.White, 0, new Vector2(image_covers[MIROVIA.Image].Width / 2, image_covers[MIROVIA.Image].Height / 2), 0.3f, SpriteEffects.None, 0);
            else //Cover effects...
            {
                //Current cover to next in sequence cover code...
                int image;

                // The incoming cover is drawn again on top of the row, using the same wraparound
                // as MIROVIA_Nav, so the last and first covers count as neighbours here.
                if (MIROVIA.Move_Speed < 0)
                    image = MIROVIA.Image + 1;
                else
                    image = MIROVIA.Image - 1;

                if (image < 0)
                    image = image_covers.Length - 1;
                if (image > image_covers.Length - 1)
                    image = 0;

                // The incoming cover grows from its distance scale to 0.3 as the move ends,
                // matching the 0.3 the still selection is drawn at.
                spriteBatch.Draw(image_covers[image], new Vector2((640 + (image * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount), y_inset), null, Color.White, 0, new Vector2(image_covers[image].Width / 2, image_covers[image].Height / 2), MathHelper.Lerp(0.3f, 0.25f - (0.0001f * (Math.Abs(640 + (image * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount - 640))), (float)MIROVIA.Move_Duration / (float)MIROVIA.Duration_Max), SpriteEffects.None, 0);
            }

            //Rollover covers...
            for (int i = 0; i < image_covers.Length; i++)
                spriteBatch.Draw(image_covers[i], new Vector2(64 + (i * MIROVIA.Width), y_strip), null, Color.White, 0, new Vector2(0, image_covers[i].Height / 2), MIROVIA.Scale, SpriteEffects.None, 0);
            // The arrow is centred under thumbnail Image, using the same step Width as the strip.
            spriteBatch.Draw(image_mirovia_arrow, new Vector2(64 + (image_covers[0].Width / 2 * MIROVIA.Scale) + (MIROVIA.Image * MIROVIA.Width), y_strip + (image_covers[0].Height / 2 * MIROVIA.Scale)), null, Color.LightGreen, 0, new Vector2(image_mirovia_arrow.Width / 2, 0), 1.0f, SpriteEffects.None, 0);

            //Bottom info bar...
            spriteBatch.Draw(image_mirovia_controls, new Vector2(640, 720 - 72 - image_mirovia_controls.Height), null, Color.White, 0, new Vector2(image_mirovia_controls.Width / 2, 0), 1.0f, SpriteEffects.None, 0);

            //[BACK] Text...
            spriteBatch.Draw(image_control_back, new Vector2(128, 720 - 72 - (image_control_back.Height / 2)), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(Font, "BACK", new Vector2(128 + image_control_back.Width + 5, 720 - 72 - (image_control_back.Height / 2) + 2), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);

            //Zoom version (draw here with zoom function above Games rollover swap)...
            if (MIROVIA.Zoom_Timer > 0)
                spriteBatch.Draw(image_covers[MIROVIA.Image], Vector2.Lerp(new Vector2(640, y_inset), new Vector2(640, 360), MIROVIA.Zoom_Timer / MIROVIA.Zoom_Timer_Max), null, Color.White, 0, new Vector2(image_covers[MIROVIA.Image].Width / 2, image_covers[MIROVIA.Image].Height / 2), MathHelper.Lerp(0.3f, 1f, MIROVIA.Zoom_Timer / MIROVIA.Zoom_Timer_Max), SpriteEffects.None, 0);
        }

        /// <summary>
        /// Runs one play frame: the pause toggle, the camera, then either the unlock prompt, the
        /// win prompt or spawning, then men, bullets, towers and blood in that order, then the
        /// failure test. The level fails when men on the field plus whole hundreds of money are
        /// fewer than the men still needed. Needing 10 with 3 saved, 4 men and $250 gives 4 + 2 = 6
        /// &lt; 7, so the level fails. Back is handled even while paused.
        /// </summary>
        void Play_Nav()
        {
            // One gamepad snapshot serves the whole frame. A disconnected pad raises a message box
            // only while a profile is signed in on it.
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            //Pad connected?...
            if (!Control.IsConnected && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null)
                Error_Call((PlayerIndex)Primary_Pad, "CONTROLLER " + ((Primary_Pad) + 1) + " DISCONNECTED", "Your Xbox 360 Controller has become disconnected!", new List<string>() { "Ok" }, MessageBoxIcon.Alert);

            //Pause or resume on [START]...
            if (Control.Buttons.Start == ButtonState.Released)
                Start_Pressed = false;       
            // Start toggles the pause once per press through Start_Pressed.
            if (Control.Buttons.Start == ButtonState.Pressed)
            {
                if (!Start_Pressed)
                {
                    if (!Pause)
                    {
                        Pause_Game();
                        MySoundBank.PlayCue("click");
                    }
                    else
                    {
                        UnPause_Game();
                        MySoundBank.PlayCue("click");
                    }

                    Start_Pressed = true;
                }
            }

            //Proceed with game code...
            if (!Pause)
            {
                //Clicking the left stick ends the level...
                if (Control.Buttons.LeftStick == ButtonState.Pressed)
                    Win_Level = true;

                //Move view...
                if (Control.ThumbSticks.Left == Vector2.Zero) //Right stick...
                    Stage.View_X += Control.ThumbSticks.Right.X * 50;
                // The right stick pans 50 pixels per frame at full tilt, but only while the left
                // stick is centred. The left stick pans 10 pixels, but only while the right stick
                // is centred, so tilting both does nothing. View_X is then clamped between 0 and
                // Stage.Size - 1024.
                if (Control.ThumbSticks.Right == Vector2.Zero) //Left stick... (cheap but works)...
                    Stage.View_X += Control.ThumbSticks.Left.X * 10;

                //Clamp...
                Stage.View_X = MathHelper.Clamp(Stage.View_X, 0, Stage.Size - 1024);

                //Trial mode...
                if (Guide.IsTrialMode && Level == Trial_Level)
                {              
                    // In trial mode at Trial_Level, only A is read, to open the marketplace. No
                    // men can be spawned in this branch.
                    if (Control.Buttons.A == ButtonState.Released)
                        A_Pressed = false;
                    if (Control.Buttons.A == ButtonState.Pressed)
                    {
                        if (!A_Pressed)
                        {
                            // The same profile requirement as the title menu's unlock entry.
                            if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent)
                            {
                                Menu_Selection = 0;
                                MySoundBank.PlayCue("click");
                                Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
                            }
                            else //If a profile is not signed in... (should never get here due to full check at title screen)...
                                Error_Call((PlayerIndex)Primary_Pad, "MESSAGE FOR PLAYER " + ((Primary_Pad) + 1), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", new List<string>() { "Ok" }, MessageBoxIcon.Alert);

                            //Begin trigger...
                            A_Pressed = true;
                        }
                    }                  
                }
                else
                {
                    //Win level?...
                    if (Win_Level)
                    {
                        // After a win, A fades to the title once level 33 is beaten. Otherwise it
                        // fades to Play, whose Init_Level starts the next level.
                        if (Control.Buttons.A == ButtonState.Released)
                            A_Pressed = false;
                        if (Control.Buttons.A == ButtonState.Pressed)
                        {
                            if (!A_Pressed)
                            {
                                //Initiate game end or proceed to next level...
                                if (Level == 33)
                                    FadeTo(state.Title);
                                else
                                    FadeTo(state.Play);

                                //Exit
                                A_Pressed = true;
                            }
                        }
                    }
                    else //Play normally
                    {
                        //Button delay...
                        if (Stats.Button_Delay > 0)
                            Stats.Button_Delay -= 1;
                        else
                        {
                            //Clear triggers...
                            if (Control.Buttons.A == ButtonState.Released)
                                A_Pressed = false;
                            if (Control.Buttons.B == ButtonState.Released)
                                B_Pressed = false;
                            if (Control.Buttons.X == ButtonState.Released)
                                X_Pressed = false;
                            if (Control.Buttons.Y == ButtonState.Released)
                                Y_Pressed = false;
                            if (Control.Buttons.LeftShoulder == ButtonState.Released)
                                LB_Pressed = false;
                            if (Control.Buttons.RightShoulder == ButtonState.Released)
                                RB_Pressed = false;

                            //Check buttons...
                            if (Control.Buttons.A == ButtonState.Pressed) //[A] Create man... 
                            {
                                if (!A_Pressed)
                                {
                                    // Buying is allowed when the money covers the cost exactly, so
                                    // 300 against a cost of 300 leaves 0. Buttons map to man
                                    // types: A is 0, X is 1, B is 2, LB is 3, RB is 4 and Y is 5.
                                    if (Level_Money - Stats.Man_Cost[0] >= 0)
                                    {
                                        Level_Money -= Stats.Man_Cost[0];
                                        Man_Create(0);
                                        // Button_Delay spaces out spawns. Until it counts down to
                                        // 0, every spawn button is ignored and the button strip is
                                        // drawn black.
                                        Stats.Button_Delay = Stats.Button_Delay_Max;
                                        A_Pressed = true;
                                    }
                                }
                            }
                            else if (Control.Buttons.X == ButtonState.Pressed) //[X] Create man...
                            {
                                if (!X_Pressed)
                                {
                                    if (Level_Money - Stats.Man_Cost[1] >= 0)
                                    {
                                        Level_Money -= Stats.Man_Cost[1];
                                        Man_Create(1);
                                        Stats.Button_Delay = Stats.Button_Delay_Max;
                                        X_Pressed = true;
                                    }
                                }
                            }
                            else if (Control.Buttons.B == ButtonState.Pressed) //[B] Create man...
                            {
                                if (!B_Pressed)
                                {
                                    if (Level_Money - Stats.Man_Cost[2] >= 0)
                                    {
                                        Level_Money -= Stats.Man_Cost[2];
                                        Man_Create(2);
                                        Stats.Button_Delay = Stats.Button_Delay_Max;
                                        B_Pressed = true;
                                    }
                                }
                            }
                            else if (Control.Buttons.LeftShoulder == ButtonState.Pressed) //[LB] Create man...
                            {
                                if (!LB_Pressed)
                                {
                                    if (Level_Money - Stats.Man_Cost[3] >= 0)
                                    {
                                        Level_Money -= Stats.Man_Cost[3];
                                        Man_Create(3);
                                        Stats.Button_Delay = Stats.Button_Delay_Max;
                                        LB_Pressed = true;
                                    }
                                }
                            }
                            else if (Control.Buttons.RightShoulder == ButtonState.Pressed) //[RB] Create man...
                            {
                                if (!RB_Pressed)
                                {
                                    if (Level_Money - Stats.Man_Cost[4] >= 0)
                                    {
                                        Level_Money -= Stats.Man_Cost[4];
                                        Man_Create(4);
                                        Stats.Button_Delay = Stats.Button_Delay_Max;
                                        RB_Pressed = true;
                                    }
                                }
                            }
                            else if (Control.Buttons.Y == ButtonState.Pressed) //[Y] Create man...
                            {
                                if (!Y_Pressed)
                                {
                                    if (Level_Money - Stats.Man_Cost[5] >= 0)
                                    {
                                        Level_Money -= Stats.Man_Cost[5];
                                        Man_Create(5);
                                        Stats.Button_Delay = Stats.Button_Delay_Max;
                                        Y_Pressed = true;
                                    }
                                }
                            }
                        }
                    }
                }

                //Men can move, talk, and operate when not paused...
                Man_Move();

                //Bullets can move when not paused...
                Bullet_Move();

                //Towers can operate when not paused...
                Tower_Move();

                //Blood can fly when not paused...
                Blood_Move();

                //Allow continuous rotations (excluding towers which are handled in their core function)...
                ROT += 1;
                // ROT wraps back to 0 after a full turn.
                if (ROT >= 360)
                    ROT = 0;
                ROT2 += 0.5f;
                if (ROT >= 360)
                    ROT = 0;

                //End level...
                if (Number_Of_Men + (Level_Money / 100) < (Is_Random ? 5 : Stats.Level_Saved[Level]) - Saved)
                    Level_Failed = true;
            }
            else //Paused
            {
                // Pause_Counter cycles from 0 to 60, and "PAUSE" shows while it is below 30, so
                // the label blinks about once a second.
                Pause_Counter += 1;
                if (Pause_Counter > 60)
                    Pause_Counter = 0;
            }

            //Reset level flag...
            if (Level_Reset)
            {
                // Reset_Level sets Level_Reset, and this turns it into the 180-frame reset banner.
                Level_Reset = false;
                Reset_Timer = Reset_Timer_Max;
            }

            if (Reset_Timer > 0)
            {
                Reset_Timer -= 1;
            }

            //Main controls... (overide pause as it will end)...
            if (Control.Buttons.Back == ButtonState.Released)
                Back_Pressed = false;
            
            if (Control.Buttons.Back == ButtonState.Pressed)
            {
                if (!Back_Pressed)
                {
                    // Back after a failure resets the level at once. Otherwise it opens the
                    // three-button "WARNING" box, and Error_Show handles the answer by index: 1
                    // resets the level and 2 returns to the title.
                    if (Level_Failed) //If level failed, back button resets level...
                        Reset_Level();
                    else //Else back button initiates a quit scenario...
                        Error_Call((PlayerIndex)Primary_Pad, "WARNING", "QUIT GAME or RESET LEVEL?", new List<string>() { "Keep Playing", "Reset Level", "Return To Title Screen" }, MessageBoxIcon.Warning);

                    MySoundBank.PlayCue("click");
                    Back_Pressed = true;
                }
            }
        }

        /// <summary>
        /// Draws the play screen from back to front: two copies of the level background scrolling
        /// at three quarters of View_X, then tower bases with glow, bullets, turrets, ground, tower
        /// symbols, men and blood. The info panel, hints, win and trial panels, exit marker,
        /// foreground overlay, reset banner, failure panel and pause screen come last. World
        /// objects are drawn at their X minus View_X.
        /// </summary>
        void Play_Draw()
        { 
            //Level
            spriteBatch.Draw(image_level, new Vector2((128) - (Stage.View_X * 0.75f), 72), Color.White);
            // The second background copy starts one image width after the first, so the two scroll
            // together as one strip.
            spriteBatch.Draw(image_level, new Vector2((128) + image_level.Width - (Stage.View_X * 0.75f), 72), Color.White);
                 
            //Towers...
            Tower_Draw_Base();

            //Bullets...
            Bullet_Draw();    

            //Towers Turrets
            Tower_Draw_Turret();  
            
            //Ground tiles...
            for (int i = 0; i < Stage.Ground_Tiles; i++)
                spriteBatch.Draw(image_ground, new Vector2((128 + i * image_ground.Width) - Stage.View_X, (720 - 72 - image_ground.Height - 5)), Color.White);

            //Type symbols...
            for (int i = 0; i < Tower.Count; i++)
                spriteBatch.Draw(image_symbol[Tower[i].Type], new Vector2(Tower[i].Position.X, 515) - new Vector2(Stage.View_X, 0), null, Tower[i].Colour, 0, new Vector2(image_symbol[Tower[i].Type].Width / 2, image_symbol[Tower[i].Type].Height / 2), 1, SpriteEffects.None, 0);

            //Men...
            Man_Draw();

            //Blood... last so can fly over towers...
            Blood_Draw();

            //Tab panel...
            int x = 135;
            // The panel's text column is at x = 135 + 300 × 2 = 735, with rows 35 pixels apart
            // starting at y 554.
            int y = 554;
            int y_spacer, x_spacer;
            y_spacer = 35;
            x_spacer = 300;

            //Inser button...
            Color button_delayed;
            // Black while Button_Delay blocks spawning, white when the buttons accept input.
            if (Stats.Button_Delay > 0)
                button_delayed = Color.Black;
            else
                button_delayed = Color.White;
            spriteBatch.Draw(image_buttons, new Vector2(133, 720 - 72 - image_buttons.Height - 5), null, button_delayed, 0, Vector2.Zero, 1f, SpriteEffects.None, 0); 
           

            //States...
            spriteBatch.DrawString(Font, "TOTAL $" + Level_Money, new Vector2(x + (x_spacer * 2), y), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);
            if (Is_Random)
                spriteBatch.DrawString(Font, "LEVEL (random)", new Vector2(x + (x_spacer * 2), y + y_spacer), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);
            else
                spriteBatch.DrawString(Font, "LEVEL " + (Level + 1), new Vector2(x + (x_spacer * 2), y + y_spacer), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);
            // The target shown is 5 on random levels and Stats.Level_Saved[Level] otherwise, the
            // same targets Man_Move tests.
            if (Is_Random)
                spriteBatch.DrawString(Font, "SAVED " + Saved + " of 5", new Vector2(x + (x_spacer * 2), y + (y_spacer * 2)), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);
            else
                spriteBatch.DrawString(Font, "SAVED " + Saved + " of " + Stats.Level_Saved[Level], new Vector2(x + (x_spacer * 2), y + (y_spacer * 2)), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);

            //Hints... (end of game separate)...
            if (!Is_Random && Level < 12)
            {
                //Number of men card...
                spriteBatch.DrawString(Font, "MONSTER " + Number_Of_Men + " of 100", new Vector2(133, 72 + (image_control_back.Height / 2) + 5 + 1 + image_mirovia_bar.Height), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.7f, SpriteEffects.None, 0);
                // On levels 0 to 11 outside random mode the hint bar sits at the top, so the
                // monster count and reset label are drawn one bar height lower.
                if (!Level_Failed)
                {
                    //Reset level button...
                    spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width - 5, 72 + (image_control_back.Height / 2) + 5 + image_mirovia_bar.Height), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1, SpriteEffects.None, 0);
                    spriteBatch.DrawString(Font, "RESET LEVEL", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("RESET LEVEL").X * 0.7f - 5, 72 + (image_control_back.Height / 2) + 5 + 1 + image_mirovia_bar.Height), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.7f, SpriteEffects.None, 0);
                }
            }
            else //End of game...
            {
                // Random levels and levels from 12 on have no hint bar, so these labels sit
                // directly below the top margin.
                spriteBatch.DrawString(Font, "MONSTER " + Number_Of_Men + " of 100", new Vector2(133, 72 + (image_control_back.Height / 2) + 5 + 1), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.7f, SpriteEffects.None, 0);
                if (!Level_Failed)
                {
                    //Reset level button...
                    spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width - 5, 72 + (image_control_back.Height / 2) + 5), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1, SpriteEffects.None, 0);
                    spriteBatch.DrawString(Font, "RESET LEVEL", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("RESET LEVEL").X * 0.7f - 5, 72 + (image_control_back.Height / 2) + 5 + 1), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.7f, SpriteEffects.None, 0);
                }

            }


            // Hint text for levels 0 to 11. It shares its spot with the win and trial panels,
            // which are drawn after it and cover it.
            if (!Is_Random && Level < 12)
            {
                spriteBatch.Draw(image_mirovia_bar, new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), null, Color.White, 0, new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1, SpriteEffects.None, 0);   
                if (Level == 0)
                    spriteBatch.DrawString(Font, "This tower type shoots one monster at a time", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("This tower type shoots one monster at a time").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                if (Level == 1)
                    spriteBatch.DrawString(Font, "This tower type shoots everyone in it's range", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("This tower type shoots everyone in it's range").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                if (Level == 2)
                    spriteBatch.DrawString(Font, "These towers kill anyone in one hit but fast monsters can sneak by", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("These towers kill anyone in one hit but fast monsters can sneak by").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                if (Level == 3)
                    spriteBatch.DrawString(Font, "Blue monsters do not take damage from towers with a blue glow", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("Blue monsters do not take damage from towers with a blue glow").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                if (Level == 4)
                    spriteBatch.DrawString(Font, "Green monsters do not take damage from towers with a green glow", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("Green monsters do not take damage from towers with a green glow").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                if (Level == 5)
                    spriteBatch.DrawString(Font, "Use Defenders to protect others monsters.  Defenders can't be saved", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("Use Defenders to protect others monsters.  Defenders can't be saved").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                if (Level == 6)
                    spriteBatch.DrawString(Font, "Send converging groups of monsters to overwhelm tower's firepower", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("Send converging groups of monsters to overwhelm tower's firepower").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                if (Level == 7)
                    spriteBatch.DrawString(Font, "The symbols at the bottom of each tower show you how it shoots", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("The symbols at the bottom of each tower show you how it shoots").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                if (Level == 8)
                    spriteBatch.DrawString(Font, "Towers with a 'Single Dot' symbol will kill any monster in 1 hit", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("Towers with a 'Single Dot' symbol will kill any monster in 1 hit").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                if (Level == 9)
                    spriteBatch.DrawString(Font, "These towers will shoot anyone in it's range with rapid fire", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("These towers will shoot anyone in it's range with rapid fire").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0); 
                if (Level == 10)
                    spriteBatch.DrawString(Font, "Money is NOT carried to the next level so spend EVERY dollar!", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("Money is NOT carried to the next level so spend EVERY dollar!").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0); 
                if (Level == 11)
                    spriteBatch.DrawString(Font, "Be careful not to overload the Defender's shields", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("Be careful not to overload the Defender's shields").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0); 
            }

            //Win level panel...
            if (Win_Level)
            {
                spriteBatch.Draw(image_mirovia_bar, new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), null, Color.White, 0, new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1, SpriteEffects.None, 0);

                // A separate message is shown for beating level 33, the last layout.
                if (Level == 33)
                    spriteBatch.DrawString(Font, "CONGRATULATIONS! YOU WON THE GAME Press [A] to continue", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("CONGRATULATIONS! YOU WON THE GAME Press [A] to continue").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);  
                else
                    spriteBatch.DrawString(Font, "SUCCESS! Press [A] to to play the next level", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("SUCCESS! Press [A] to to play the next level").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
            }

            //Trial mode panel at end...
            if (Guide.IsTrialMode && Level == Trial_Level)
            {
                // Drawn at the same spot as the hint and win bars, over them.
                spriteBatch.Draw(image_mirovia_bar, new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), null, Color.White, 0, new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1, SpriteEffects.None, 0);
                spriteBatch.DrawString(Font, "TO CONTINUE PRESS [A] TO UNLOCK THE FULL GAME", new Vector2(640, 72 + (image_mirovia_bar.Height / 2) + 1), Color.White, 0, new Vector2(Font.MeasureString("TO CONTINUE PRESS [A] TO UNLOCK THE FULL GAME").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);  
            }

            //Exit symbol...
            spriteBatch.Draw(image_exit, new Vector2(Stage.Size - Stage.View_X, 250), Color.White);
      
            //Foreground... (draw here so that tower and all else shoot behind it)...
            spriteBatch.Draw(image_foreground, Vector2.Zero, Color.White);

            //Reseting level message...
            if (Reset_Timer > 0)
                spriteBatch.Draw(image_reset, new Vector2(640 - (image_reset.Width / 2), 360 - (image_reset.Height / 2)), new Color(255,255,255,(int)MathHelper.Lerp(0, 255, Reset_Timer / Reset_Timer_Max)));
    
            //Level failed...
            if (Level_Failed)
            {
                // The failure panel. Back, through Reset_Level, is the only way out of it.
                spriteBatch.Draw(image_mirovia_bar, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1, SpriteEffects.None, 0);
                spriteBatch.DrawString(Font, "LEVEL FAILED!  PRESS [BACK] TO RESET THE LEVEL.", new Vector2(640, 360), Color.White, 0, new Vector2(Font.MeasureString("LEVEL FAILED!  PRESS [BACK] TO RESET THE LEVEL.").X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
            }

            //Down here so no other effects will draw above pause menu sprite...
            if (Pause && !Guide_Paused)
            {
                //Background...
                spriteBatch.Draw(image_help, Vector2.Zero, Color.White);

                //Message...
                if (Pause_Counter < 30)
                    spriteBatch.DrawString(Font, "PAUSE", new Vector2(1152 - Font.MeasureString("PAUSE").X, 72), Color.Yellow, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

            }
        }

        /// <summary>
        /// Any press of Back or B fades to the title. Setting Back_Pressed stops the title menu
        /// from reading the still-held Back as a return to the press start screen.
        /// </summary>
        void Help_Nav()
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            //Back to title...
            if (Control.Buttons.Back == ButtonState.Pressed || Control.Buttons.B == ButtonState.Pressed)
            {
                FadeTo(state.Title);

                MySoundBank.PlayCue("click");
                Back_Pressed = true;
                B_Pressed = true;
            }
        }

        void Help_Draw()
        {
            //Help
            spriteBatch.Draw(image_help2, Vector2.Zero, Color.White);

            //Back button...
            spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width, 72 + (image_control_back.Height / 2)), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1, SpriteEffects.None, 0);
            // The label sits to the left of the button image, at 0.75 scale.
            spriteBatch.DrawString(Font, "BACK", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("BACK").X * 0.75f, 72 + (image_control_back.Height / 2) + 2), Color.Gray, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Sizes the stage from the tower list, which must not be empty and must end with its
        /// rightmost tower. Stage.Size is that tower's X plus 500. Level 0 ends at 1800, so Size is
        /// 2300, the camera can pan to 1276, and the ground needs Size over the ground image width
        /// plus 1 tiles. Random levels get 1000 money per tower, so 10 towers give 10000; fixed
        /// levels read Stats.Level_Money.
        /// </summary>
        void Stage_Init()
        {
            //Init stage sizings
            Stage.View_X = 0;
            Stage.Size = Tower[Tower.Count - 1].Position.X + 500;
            // The extra tile covers the remainder left by the integer cast.
            Stage.Ground_Tiles = (int)(Stage.Size / image_ground.Width) + 1;

            //Money for random levels is dynamic...
            if (Is_Random)
                Level_Money = Tower.Count * 1000;
            else
                Level_Money = Stats.Level_Money[Level];
        }

        /// <summary>
        /// Adds one tower to the end of Tower. Its Y puts the base on the same line whichever base
        /// image it uses. Its reload starts full, so the first shot waits, and it faces 180
        /// degrees. Color.Blue becomes the Cold tint, Color.Red the Hot tint, and any other colour
        /// becomes White.
        /// </summary>
        void Tower_Create(float x, int type, Color colour)
        {
            //Tower
            Tower.Add(new tower());
            Tower[Tower.Count - 1].Type = type;
            // A Stats.Tower_Targets value of 1 marks a single-target tower, which uses the "one"
            // base and turret images. Every other value uses the "all" images and fires at
            // everyone in range.
            if (Stats.Tower_Targets[type] == 1)
                Tower[Tower.Count - 1].Position = new Vector2(x, 498 - image_tower_one.Height + 25);
            else
                Tower[Tower.Count - 1].Position = new Vector2(x, 498 - image_tower_all.Height + 25);
            Tower[Tower.Count - 1].Reload = Stats.Tower_Reload[type];
            Tower[Tower.Count - 1].Has_Target = false;
            // 180 degrees is also the heading an idle single-target tower turns back to in
            // Tower_Move.
            Tower[Tower.Count - 1].Rotation = MathHelper.ToRadians(180);

            //Base colour effect...
            if (colour == Color.Blue)
                Tower[Tower.Count - 1].Colour = Cold;
            else if (colour == Color.Red)
                Tower[Tower.Count - 1].Colour = Hot;
            else
                Tower[Tower.Count - 1].Colour = Color.White;
        }

        /// <summary>
        /// Updates every tower each frame. A single-target tower reloads, picks the in-range man
        /// with the smallest X when idle, turns toward him and fires when loaded with the target
        /// still in range. It drops the target once he passes the right edge of its range. Range is
        /// open at both ends, so a man exactly range pixels away is out. Other towers, once loaded,
        /// fire one bullet at each in-range man in the same frame.
        /// </summary>
        void Tower_Move()
        {
            for (int i = 0; i < Tower.Count; i++)
            {
                if (Stats.Tower_Targets[Tower[i].Type] == 1) //Tower which fires at one man at a time...
                {
                    //Reload...
                    if (Tower[i].Reload > 0)
                        Tower[i].Reload -= 1;

                    //No target...
                    if (!Tower[i].Has_Target)
                    {
                        //Turn...
                        Tower[i].Rotation = MyMath.Turn(Tower[i].Rotation, MathHelper.ToRadians(180), MathHelper.ToRadians(5));

                        //Run through all men in range and take the one furthest back...
                        int target = -1;
                        // Starts larger than any stage X, so the first in-range man is taken, and
                        // a later one replaces him only if he is further left.
                        float nearest_distance = 1000000;
                        for (int j = 0; j < Man.Length; j++)
                        {
                            //Man active and not dying and in range...
                            if (Man[j].Active && !Man[j].Is_Dying && Man[j].Position.X > Tower[i].Position.X - Stats.Tower_Range[Tower[i].Type] && Man[j].Position.X < Tower[i].Position.X + Stats.Tower_Range[Tower[i].Type] && Man[j].Position.X < nearest_distance)
                            {
                                nearest_distance = Man[j].Position.X;
                                target = j; //Record that man...
                            }
                        }

                        if (target != -1)
                        {
                            Tower[i].Has_Target = true;
                            Tower[i].Target = target;
                            // Acquiring a target refills the reload, so each new target waits one
                            // full reload before the first shot.
                            Tower[i].Reload = Stats.Tower_Reload[Tower[i].Type];
                        }
                    }
                    else //Target acquired...
                    {
                        //Turn...
                        Tower[i].Rotation = MyMath.Turn(Tower[i].Rotation, MyMath.GetAngle(MyMath.PointTo(Tower[i].Position, Man[Tower[i].Target].Position)), MathHelper.ToRadians(5));

                        //If reload then shoot...
                        if (Tower[i].Reload == 0 && Man[Tower[i].Target].Position.X > Tower[i].Position.X - Stats.Tower_Range[Tower[i].Type] && Man[Tower[i].Target].Position.X < Tower[i].Position.X + Stats.Tower_Range[Tower[i].Type])
                        {
                            //Create projectile...
                            Tower[i].Reload = Stats.Tower_Reload[Tower[i].Type];
                            // The bullet stores this tower index and the target's Man slot index.
                            Bullet_Create(i, Tower[i].Target);

                            //Audio...
                            MySoundBank.PlayCue("shoot_one");
                        }

                        //Clear target if target has moved out of range...
                        if (Man[Tower[i].Target].Position.X > Tower[i].Position.X + Stats.Tower_Range[Tower[i].Type])
                            Tower[i].Has_Target = false;
                    }
                }
                else //Tower which fires at all men within its range simultaneously...
                {
                    //Reload...
                    if (Tower[i].Reload > 0)
                        Tower[i].Reload -= 1;
                    else //Fisrt reload...
                    {
                        // The reload refills only when something was in range. With nobody in
                        // range the tower stays loaded and fires the moment a man enters.
                        bool fired = false;

                        //Shoot all men in range...
                        for (int j = 0; j < Man.Length; j++)
                        {
                            if (Man[j].Active && !Man[j].Is_Dying && Man[j].Position.X > Tower[i].Position.X - Stats.Tower_Range[Tower[i].Type] && Man[j].Position.X < Tower[i].Position.X + Stats.Tower_Range[Tower[i].Type])
                            {
                                Tower[i].Reload = Stats.Tower_Reload[Tower[i].Type];
                                Bullet_Create(i, j);
                                fired = true;
                            }
                        }

                        //Audio...
                        if (fired)
                            MySoundBank.PlayCue("shoot_many");
                    }
                }
            }
        }

        /// <summary>
        /// Draws each tower base with two half-transparent glow sprites in the tower's colour,
        /// rotating with ROT2 + 45 and with ROT at scales 5 and 3. The glow's offset of base height
        /// minus 25 cancels the height term in Tower_Create's Y, so the glow centre sits at y 498
        /// for both base images.
        /// </summary>
        void Tower_Draw_Base()
        {
            for (int i = 0; i < Tower.Count; i++)
            {
                if (Stats.Tower_Targets[Tower[i].Type] == 1)
                {
                    //Tower...
                    spriteBatch.Draw(image_tower_one, Tower[i].Position - new Vector2((Stage.View_X), 0), null, Color.White, 0, new Vector2(image_tower_one.Width / 2, 0), 1, SpriteEffects.None, 0);

                    //Originating Bullet...
                    spriteBatch.Draw(image_bullet, Tower[i].Position - new Vector2((Stage.View_X), -(image_tower_one.Height - 25)), null, new Color(Tower[i].Colour.R, Tower[i].Colour.G, Tower[i].Colour.B, (byte)128), MathHelper.ToRadians(ROT2 + 45), new Vector2(image_bullet.Width / 2, image_bullet.Height / 2), 5f, SpriteEffects.None, 0);
                    spriteBatch.Draw(image_bullet, Tower[i].Position - new Vector2((Stage.View_X), -(image_tower_one.Height - 25)), null, new Color(Tower[i].Colour.R, Tower[i].Colour.G, Tower[i].Colour.B, (byte)128), MathHelper.ToRadians(ROT), new Vector2(image_bullet.Width / 2, image_bullet.Height / 2), 3f, SpriteEffects.None, 0);
                }
                else
                {
                    //Tower...
                    spriteBatch.Draw(image_tower_all, Tower[i].Position - new Vector2((Stage.View_X), 0), null, Color.White, 0, new Vector2(image_tower_all.Width / 2, 0), 1, SpriteEffects.None, 0);

                    //Originating Bullet...
                    spriteBatch.Draw(image_bullet, Tower[i].Position - new Vector2((Stage.View_X), -(image_tower_all.Height - 25)), null, new Color(Tower[i].Colour.R, Tower[i].Colour.G, Tower[i].Colour.B, (byte)128), MathHelper.ToRadians(ROT2 + 45), new Vector2(image_bullet.Width / 2, image_bullet.Height / 2), 5f, SpriteEffects.None, 0);
                    spriteBatch.Draw(image_bullet, Tower[i].Position - new Vector2((Stage.View_X), -(image_tower_all.Height - 25)), null, new Color(Tower[i].Colour.R, Tower[i].Colour.G, Tower[i].Colour.B, (byte)128), MathHelper.ToRadians(ROT), new Vector2(image_bullet.Width / 2, image_bullet.Height / 2), 3f, SpriteEffects.None, 0);
                }
            }
        }

        /// <summary>
        /// Turrets are drawn at the tower position with each tower's own Rotation. Play_Draw calls
        /// this after Bullet_Draw, so shots appear under the turrets.
        /// </summary>
        void Tower_Draw_Turret()
        {
            for (int i = 0; i < Tower.Count; i++)
            {
                //Turret...
                if (Stats.Tower_Targets[Tower[i].Type] == 1)
                    spriteBatch.Draw(image_turret_one, Tower[i].Position - new Vector2((Stage.View_X), 0), null, Color.White, Tower[i].Rotation, new Vector2(image_turret_one.Width / 2, image_turret_one.Height / 2), 1, SpriteEffects.None, 0);
                else
                    spriteBatch.Draw(image_turret_all, Tower[i].Position - new Vector2((Stage.View_X), 0), null, Color.White, Tower[i].Rotation, new Vector2(image_turret_all.Width / 2, image_turret_all.Height / 2), 1, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Activates the first free Man slot with the type's life and speed from Stats and its
        /// animation settings, placed at the left margin on the ground line. If all 100 slots are
        /// active, nothing is created. Frame_Walk_Speed is the number of updates per animation
        /// frame, so Frank's 3 cycles his 15 walk frames in 45 updates.
        /// </summary>
        void Man_Create(int type)
        {
            //Run through man list until an empty spot is found...
            for (int i = 0; i < Man.Length; i++)
            {
                if (!Man[i].Active)
                {
                    //Man
                    Man[i].Active = true;
                    Man[i].Type = type;
                    Man[i].Life = Stats.Man_Life[type];
                    Man[i].Speed = Stats.Man_Speed[type];
                    // Spawn point: x is half a Jon frame left of the 128 margin, and y is the
                    // ground's top edge minus half a Jon frame plus 35.
                    Man[i].Position = new Vector2(128 - (image_jon_walk[0].Width / 2), 720 - 72 - image_ground.Height - (image_jon_walk[0].Height / 2) + 35); //35 for lower position by 35 pixels...
                    Man[i].Frame = 0;
                    Man[i].Counter = 0;
                    Man[i].Is_Dying = false;

                    //Support strings...
                    if (type == 0) //Jack
                    {
                        Man[i].Frame_Walk_End = image_jack_walk.Length;
                        Man[i].Frame_Death_End = image_jack_death.Length;
                        Man[i].Frame_Walk_Speed = 6;
                        Man[i].Frame_Death_Speed = 6;
                    }
                    else if (type == 1) //Sam
                    {
                        Man[i].Frame_Walk_End = image_sam_walk.Length;
                        Man[i].Frame_Death_End = image_sam_death.Length;
                        Man[i].Frame_Walk_Speed = 5;
                        Man[i].Frame_Death_Speed = 6;
                    }
                    else if (type == 2) //Frank
                    {
                        Man[i].Frame_Walk_End = image_frank_walk.Length;
                        Man[i].Frame_Death_End = image_frank_death.Length;
                        Man[i].Frame_Walk_Speed = 3;
                        Man[i].Frame_Death_Speed = 6;
                    }
                    else if (type == 3 || type == 4) //Blue Bud or Red Bud
                    {
                        // Both bud types share the same images and differ only in their tint when
                        // drawn.
                        Man[i].Frame_Walk_End = image_bud_walk.Length;
                        Man[i].Frame_Death_End = image_bud_death.Length;
                        Man[i].Frame_Walk_Speed = 4;
                        Man[i].Frame_Death_Speed = 6;
                    }
                    else //Jon Man
                    {
                        // Jon has no death images. His death is the explosion in Man_Init_Death,
                        // so these values come from his walk frames.
                        Man[i].Frame_Walk_End = image_jon_walk.Length;
                        Man[i].Frame_Death_End = image_jon_walk.Length;
                        Man[i].Frame_Walk_Speed = 6;
                        Man[i].Frame_Death_Speed = 6;
                    }

                    //Audio...
                    MySoundBank.PlayCue("buy");

                    break; //Exit for()...
                }
            }
        }

        /// <summary>
        /// Advances every active man by one frame and recounts Number_Of_Men. A living man walks
        /// and animates, then either explodes (Jon past Stage.Size), is saved (any other man past
        /// Stage.Size + 128 - half a Jon frame + 150), or carries on. Jon regenerates life, and
        /// other men are flagged as protected while inside a living Jon's shield. A dying man
        /// slows, plays his death frames, fades by Fade and frees his slot when Fade reaches 0.
        /// </summary>
        void Man_Move()
        {
            //Number of men...
            Number_Of_Men = 0;

            for (int i = 0; i < Man.Length; i++)
            {
                if (Man[i].Active)               //Walk...         
                {
                    Number_Of_Men += 1;
                    // Position changes for dying men too. Their speed decays by 5% each frame, so
                    // they slide to a stop.
                    Man[i].Position.X += Man[i].Speed;  

                    if (!Man[i].Is_Dying) //Still alive...
                    {
                        //Walking animation...
                        Man[i].Counter += 1;
                        if (Man[i].Counter == Man[i].Frame_Walk_Speed)
                        {
                            Man[i].Counter = 0;
                            // The walk frame loops back to 0 at Frame_Walk_End.
                            Man[i].Frame += 1;
                            if (Man[i].Frame == Man[i].Frame_Walk_End)
                                Man[i].Frame = 0;
                        }

                        //If Jon is man is exited force death (random trick)...
                        if (Man[i].Type == 5 && Man[i].Position.X > Stage.Size)
                        {
                            // Jon explodes at the exit instead of being counted, so he can never
                            // be saved.
                            Man_Init_Death(i);
                        }
                        else
                        {
                            //Reward if man gets to exit and destroy him...
                            if (Man[i].Position.X > Stage.Size + 128 - image_jon_walk[0].Width / 2 + 150)
                            {
                                //Record saved event...
                                Saved += 1;

                                //Check for the end of game...
                                if (((!Is_Random && Saved == Stats.Level_Saved[Level]) || (Is_Random && Saved == 5)) && !Win_Level)
                                {
                                    //End of game and momentary createascene to view level...
                                    if (!Is_Random && Level < 33)
                                        SaveGameRequested = 120;

                                    // Reached only once per attempt, when Saved first equals the
                                    // target. Fixed levels below 33 schedule a save in 120 frames,
                                    // which stores this Level as the last one completed. The
                                    // level's voice cue is stopped and replaced but not played.
                                    Win_Level = true;

                                    //Talk...
                                    if(!Is_Random && Level < 13)
                                    {
                                        Help.Stop(AudioStopOptions.Immediate);
                                        Help = MySoundBank.GetCue("vo (" + Level + ")");
                                    }

                                    //Audio...
                                    MySoundBank.PlayCue("laugh");
                                }

                                //Dispose...
                                Man[i].Active = false;

                                //Clear target system if currently targeted by tower...
                                Man_Clear_Targets(i);
                            }
                        }

                        //Jon regenerates lost life...
                        if (Man[i].Type == 5 && Man[i].Life < Stats.Man_Life[Man[i].Type])
                        {
                            // Jon regains Stats.Regenerate life per frame, up to the maximum for
                            // his type.
                            Man[i].Life += Stats.Regenerate;

                            //Clamp...
                            if (Man[i].Life > Stats.Man_Life[Man[i].Type])
                                Man[i].Life = Stats.Man_Life[Man[i].Type];
                        }

                        //Shield Jon...
                        Man[i].Is_Protected = false;
                        // Protection is recomputed from scratch each frame. The shield reaches
                        // half the shield image width on each side of Jon's X. When several Jons
                        // cover a man, the one with the highest slot index becomes Protected_By.
                        if (Man[i].Type != 5)
                        {
                            for (int j = 0; j < Man.Length; j++)
                            {
                                if (i != j && Man[j].Active && !Man[j].Is_Dying && Man[j].Type == 5 && Man[i].Position.X > Man[j].Position.X - (image_shield.Width / 2) && Man[i].Position.X < Man[j].Position.X + (image_shield.Width / 2))
                                {
                                    //This man is protected so prepare to transfer damage...
                                    Man[i].Is_Protected = true;
                                    Man[i].Protected_By = j;
                                }
                            }
                        }
                    }
                    else //Dying animation...
                    {
                        Man[i].Speed *= 0.95f;

                        // Death frames advance until Frame equals Frame_Death_End. Man_Draw treats
                        // that value as "hold the last frame and fade".
                        if (Man[i].Frame < Man[i].Frame_Death_End)
                        {
                            //Dying...
                            Man[i].Counter += 1;
                            if (Man[i].Counter == Man[i].Frame_Death_Speed)
                            {
                                Man[i].Counter = 0;
                                Man[i].Frame += 1;
                            }
                        }
                        else //Dead...
                        {
                            //Fade out...
                            Man[i].Fade -= 1;
                            // Once the fade reaches 0 the slot is free for Man_Create again.
                            if (Man[i].Fade == 0)
                            {
                                //Dispose...
                                Man[i].Active = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws each active man using the sprite array for his type. Living men use walk frames;
        /// buds are tinted Cold or Hot, and Jon gets a green shield whose alpha is Life over
        /// maximum life scaled to 0..128. Dying men use death frames. Once Frame reaches the end of
        /// the array, the last frame (Frame - 1) is drawn with alpha Fade over Fade_Max.
        /// </summary>
        void Man_Draw()
        {
            for (int i = 0; i < Man.Length; i++)
            {
                if (Man[i].Active)
                {
                    if (!Man[i].Is_Dying) //Alive...
                    {
                        //Walk...
                        if (Man[i].Type == 0)
                            spriteBatch.Draw(image_jack_walk[Man[i].Frame], Man[i].Position - new Vector2(Stage.View_X, 0), null, Color.White, 0, new Vector2(image_jack_walk[Man[i].Frame].Width / 2, image_jack_walk[Man[i].Frame].Height / 2), 1, SpriteEffects.None, 0);
                        if (Man[i].Type == 1)
                            spriteBatch.Draw(image_sam_walk[Man[i].Frame], Man[i].Position - new Vector2(Stage.View_X, 0), null, Color.White, 0, new Vector2(image_sam_walk[Man[i].Frame].Width / 2, image_sam_walk[Man[i].Frame].Height / 2), 1, SpriteEffects.None, 0);
                        if (Man[i].Type == 2)
                            spriteBatch.Draw(image_frank_walk[Man[i].Frame], Man[i].Position - new Vector2(Stage.View_X, 0), null, Color.White, 0, new Vector2(image_frank_walk[Man[i].Frame].Width / 2, image_frank_walk[Man[i].Frame].Height / 2), 1, SpriteEffects.None, 0);
                        if (Man[i].Type == 3)
                            spriteBatch.Draw(image_bud_walk[Man[i].Frame], Man[i].Position - new Vector2(Stage.View_X, 0), null, Cold, 0, new Vector2(image_bud_walk[Man[i].Frame].Width / 2, image_bud_walk[Man[i].Frame].Height / 2), 1, SpriteEffects.None, 0);
                        if (Man[i].Type == 4)
                            spriteBatch.Draw(image_bud_walk[Man[i].Frame], Man[i].Position - new Vector2(Stage.View_X, 0), null, Hot, 0, new Vector2(image_bud_walk[Man[i].Frame].Width / 2, image_bud_walk[Man[i].Frame].Height / 2), 1, SpriteEffects.None, 0);
                        if (Man[i].Type == 5)
                        {
                            spriteBatch.Draw(image_jon_walk[Man[i].Frame], Man[i].Position - new Vector2(Stage.View_X, 0), null, Color.White, 0, new Vector2(image_jon_walk[Man[i].Frame].Width / 2, image_jon_walk[Man[i].Frame].Height / 2), 1, SpriteEffects.None, 0);
                            spriteBatch.Draw(image_shield, Man[i].Position - new Vector2(Stage.View_X, 0), null, new Color(0, 255, 0, (int)MathHelper.Lerp(0, 128, (Man[i].Life / Stats.Man_Life[Man[i].Type]))), MathHelper.ToRadians(ROT2), new Vector2(image_shield.Width / 2, image_shield.Height / 2), 1, SpriteEffects.None, 0);
                        }
                    }
                    else //Dying...
                    {
                        //Death...
                        if (Man[i].Type == 0)
                        {
                            if (Man[i].Frame < image_jack_death.Length)
                                spriteBatch.Draw(image_jack_death[Man[i].Frame], Man[i].Position - new Vector2(Stage.View_X, 0), null, Color.White, 0, new Vector2(image_jack_death[Man[i].Frame].Width / 2, image_jack_death[Man[i].Frame].Height / 2), 1, SpriteEffects.None, 0);
                            else
                                spriteBatch.Draw(image_jack_death[Man[i].Frame - 1], Man[i].Position - new Vector2(Stage.View_X, 0), null, new Color(255, 255, 255, (int)MathHelper.Lerp(0, 255, Man[i].Fade / Man[i].Fade_Max)), 0, new Vector2(image_jack_death[Man[i].Frame - 1].Width / 2, image_jack_death[Man[i].Frame - 1].Height / 2), 1, SpriteEffects.None, 0);
                        }

                        if (Man[i].Type == 1)
                        {
                            if (Man[i].Frame < image_sam_death.Length)
                                spriteBatch.Draw(image_sam_death[Man[i].Frame], Man[i].Position - new Vector2(Stage.View_X, 0), null, Color.White, 0, new Vector2(image_sam_death[Man[i].Frame].Width / 2, image_sam_death[Man[i].Frame].Height / 2), 1, SpriteEffects.None, 0);
                            else
                                spriteBatch.Draw(image_sam_death[Man[i].Frame - 1], Man[i].Position - new Vector2(Stage.View_X, 0), null, new Color(255, 255, 255, (int)MathHelper.Lerp(0, 255, Man[i].Fade / Man[i].Fade_Max)), 0, new Vector2(image_sam_death[Man[i].Frame - 1].Width / 2, image_sam_death[Man[i].Frame - 1].Height / 2), 1, SpriteEffects.None, 0);
                        }

                        if (Man[i].Type == 2)
                        {
                            if (Man[i].Frame < image_frank_death.Length)
                                spriteBatch.Draw(image_frank_death[Man[i].Frame], Man[i].Position - new Vector2(Stage.View_X, 0), null, Color.White, 0, new Vector2(image_frank_death[Man[i].Frame].Width / 2, image_frank_death[Man[i].Frame].Height / 2), 1, SpriteEffects.None, 0);
                            else
                                spriteBatch.Draw(image_frank_death[Man[i].Frame - 1], Man[i].Position - new Vector2(Stage.View_X, 0), null, new Color(255, 255, 255, (int)MathHelper.Lerp(0, 255, Man[i].Fade / Man[i].Fade_Max)), 0, new Vector2(image_frank_death[Man[i].Frame - 1].Width / 2, image_frank_death[Man[i].Frame - 1].Height / 2), 1, SpriteEffects.None, 0);
                        }

                        if (Man[i].Type == 3)
                        {
                            if (Man[i].Frame < image_bud_death.Length)
                                spriteBatch.Draw(image_bud_death[Man[i].Frame], Man[i].Position - new Vector2(Stage.View_X, 0), null, new Color(Cold.R, Cold.G, Cold.B), 0, new Vector2(image_bud_death[Man[i].Frame].Width / 2, image_bud_death[Man[i].Frame].Height / 2), 1, SpriteEffects.None, 0);
                            else
                                spriteBatch.Draw(image_bud_death[Man[i].Frame - 1], Man[i].Position - new Vector2(Stage.View_X, 0), null, new Color(Cold.R, Cold.G, Cold.B, (byte)MathHelper.Lerp(0, 255, Man[i].Fade / Man[i].Fade_Max)), 0, new Vector2(image_bud_death[Man[i].Frame - 1].Width / 2, image_bud_death[Man[i].Frame - 1].Height / 2), 1, SpriteEffects.None, 0);
                        }

                        if (Man[i].Type == 4)
                        {
                            if (Man[i].Frame < image_bud_death.Length)
                                spriteBatch.Draw(image_bud_death[Man[i].Frame], Man[i].Position - new Vector2(Stage.View_X, 0), null, new Color(Hot.R, Hot.G, Hot.B), 0, new Vector2(image_bud_death[Man[i].Frame].Width / 2, image_bud_death[Man[i].Frame].Height / 2), 1, SpriteEffects.None, 0);
                            else
                                spriteBatch.Draw(image_bud_death[Man[i].Frame - 1], Man[i].Position - new Vector2(Stage.View_X, 0), null, new Color(Hot.R, Hot.G, Hot.B, (byte)MathHelper.Lerp(0, 255, Man[i].Fade / Man[i].Fade_Max)), 0, new Vector2(image_bud_death[Man[i].Frame - 1].Width / 2, image_bud_death[Man[i].Frame - 1].Height / 2), 1, SpriteEffects.None, 0);
                        }

                        if (Man[i].Type == 5)
                        {
                            if (Man[i].Frame < image_jon_walk.Length)
                                spriteBatch.Draw(image_jon_walk[Man[i].Frame], Man[i].Position - new Vector2(Stage.View_X, 0), null, Color.White, 0, new Vector2(image_jon_walk[Man[i].Frame].Width / 2, image_jon_walk[Man[i].Frame].Height / 2), 1, SpriteEffects.None, 0);
                            else
                                spriteBatch.Draw(image_jon_walk[Man[i].Frame - 1], Man[i].Position - new Vector2(Stage.View_X, 0), null, new Color(255, 255, 255, (int)MathHelper.Lerp(0, 255, Man[i].Fade / Man[i].Fade_Max)), 0, new Vector2(image_jon_walk[Man[i].Frame - 1].Width / 2, image_jon_walk[Man[i].Frame - 1].Height / 2), 1, SpriteEffects.None, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a man's death. Jon (type 5) is freed at once and replaced by an explosion: all 12
        /// body pieces, 500 blood splats and 8 extra pieces, all from random points near his body.
        /// Other men keep their slot with life 0, Is_Dying set, Fade full and the animation
        /// restarted from frame 0, plus a random death cue. Both paths clear tower targets on this
        /// slot.
        /// </summary>
        void Man_Init_Death(int man)
        {
            if (Man[man].Type == 5) //Jon, as he explodes all other code is stripped so swapped here to separate code...
            {
                //Free up the slot...
                Man[man].Active = false;

                // Positions are random within 10 pixels either side of his X and from 55 above to
                // 100 below his Y. The pieces get speeds from MyMath.GetRandomFloat(1, 10).
                for (int i = 0; i < image_piece.Length; i++)
                    Blood_Create(new Vector2(MyMath.GetRandomInteger((int)(Man[man].Position.X - 10), (int)(Man[man].Position.X + 10)), MyMath.GetRandomInteger((int)(Man[man].Position.Y - 55), (int)(Man[man].Position.Y + 100))), MyMath.GetVector(MyMath.GetRandomInteger(0, 359)), image_piece[i], Color.White, MyMath.GetRandomFloat(1, 10));

                // The 500 splats get speeds from 1 to 20, so many are short-lived or removed at
                // once (see Blood_Create).
                for (int i = 0; i < 500; i++)
                    Blood_Create(new Vector2(MyMath.GetRandomInteger((int)(Man[man].Position.X - 10), (int)(Man[man].Position.X + 10)), MyMath.GetRandomInteger((int)(Man[man].Position.Y - 55), (int)(Man[man].Position.Y + 100))), MyMath.GetVector(MyMath.GetRandomInteger(0, 359)), image_blood[MyMath.GetRandomInteger(0, image_blood.Length - 1)], new Color(128, 0, 0), MyMath.GetRandomFloat(1, 20));

                // These extra pieces use angles from -90 to 90 degrees, passed to
                // MyMath.GetVector.
                Blood_Create(new Vector2(MyMath.GetRandomInteger((int)(Man[man].Position.X - 10), (int)(Man[man].Position.X + 10)), MyMath.GetRandomInteger((int)(Man[man].Position.Y - 55), (int)(Man[man].Position.Y + 100))), MyMath.GetVector(MyMath.GetRandomInteger(-90, 90)), image_piece[3], Color.White, MyMath.GetRandomFloat(1, 10));
                Blood_Create(new Vector2(MyMath.GetRandomInteger((int)(Man[man].Position.X - 10), (int)(Man[man].Position.X + 10)), MyMath.GetRandomInteger((int)(Man[man].Position.Y - 55), (int)(Man[man].Position.Y + 100))), MyMath.GetVector(MyMath.GetRandomInteger(-90, 90)), image_piece[3], Color.White, MyMath.GetRandomFloat(1, 10));
                Blood_Create(new Vector2(MyMath.GetRandomInteger((int)(Man[man].Position.X - 10), (int)(Man[man].Position.X + 10)), MyMath.GetRandomInteger((int)(Man[man].Position.Y - 55), (int)(Man[man].Position.Y + 100))), MyMath.GetVector(MyMath.GetRandomInteger(-90, 90)), image_piece[5], Color.White, MyMath.GetRandomFloat(1, 10));
                Blood_Create(new Vector2(MyMath.GetRandomInteger((int)(Man[man].Position.X - 10), (int)(Man[man].Position.X + 10)), MyMath.GetRandomInteger((int)(Man[man].Position.Y - 55), (int)(Man[man].Position.Y + 100))), MyMath.GetVector(MyMath.GetRandomInteger(-90, 90)), image_piece[5], Color.White, MyMath.GetRandomFloat(1, 10));
                Blood_Create(new Vector2(MyMath.GetRandomInteger((int)(Man[man].Position.X - 10), (int)(Man[man].Position.X + 10)), MyMath.GetRandomInteger((int)(Man[man].Position.Y - 55), (int)(Man[man].Position.Y + 100))), MyMath.GetVector(MyMath.GetRandomInteger(-90, 90)), image_piece[6], Color.White, MyMath.GetRandomFloat(1, 10));
                Blood_Create(new Vector2(MyMath.GetRandomInteger((int)(Man[man].Position.X - 10), (int)(Man[man].Position.X + 10)), MyMath.GetRandomInteger((int)(Man[man].Position.Y - 55), (int)(Man[man].Position.Y + 100))), MyMath.GetVector(MyMath.GetRandomInteger(-90, 90)), image_piece[6], Color.White, MyMath.GetRandomFloat(1, 10));
                Blood_Create(new Vector2(MyMath.GetRandomInteger((int)(Man[man].Position.X - 10), (int)(Man[man].Position.X + 10)), MyMath.GetRandomInteger((int)(Man[man].Position.Y - 55), (int)(Man[man].Position.Y + 100))), MyMath.GetVector(MyMath.GetRandomInteger(-90, 90)), image_piece[8], Color.White, MyMath.GetRandomFloat(1, 10));
                Blood_Create(new Vector2(MyMath.GetRandomInteger((int)(Man[man].Position.X - 10), (int)(Man[man].Position.X + 10)), MyMath.GetRandomInteger((int)(Man[man].Position.Y - 55), (int)(Man[man].Position.Y + 100))), MyMath.GetVector(MyMath.GetRandomInteger(-90, 90)), image_piece[8], Color.White, MyMath.GetRandomFloat(1, 10));

                //Audio...
                MySoundBank.PlayCue("explosion");
            }
            else
            {
                //Init as dead...
                Man[man].Life = 0;
                Man[man].Is_Dying = true;
                // Man_Move counts Fade down only after the last death frame, so the body fades out
                // after the animation ends.
                Man[man].Fade = Man[man].Fade_Max;
                Man[man].Frame = 0;
                Man[man].Counter = 0;

                //Audio...
                MySoundBank.PlayCue("death" + MyMath.GetRandomInteger(0, 2));
            }

            //This function is called whenever a man dies so clear any targets on him...
            Man_Clear_Targets(man);
        }

        /// <summary>
        /// Tower targets are Man slot indices. Clearing them when a man dies or leaves lets the
        /// tower choose a new target.
        /// </summary>
        void Man_Clear_Targets(int man)
        {
            //Clear target system if currently targeted by tower...
            for (int j = 0; j < Tower.Count; j++)
                if (Tower[j].Has_Target && Tower[j].Target == man)
                    Tower[j].Has_Target = false;
        }

        /// <summary>
        /// Adds one homing bullet from a tower index to a man index. It has speed 20 and damage set
        /// by the tower's type, and takes the colour Cold or Hot from the tower, otherwise White.
        /// </summary>
        void Bullet_Create(int tower, int target)
        {
            //Bullet...
            Bullet.Add(new bullet());
            Bullet[Bullet.Count - 1].Tower = tower;
            Bullet[Bullet.Count - 1].Target = target;
            Bullet[Bullet.Count - 1].Speed = 20;
            Bullet[Bullet.Count - 1].Damage = Stats.Tower_Damage[Tower[tower].Type];
            Bullet[Bullet.Count - 1].Position = Tower[tower].Position;
            // This initial aim is replaced each frame, because Bullet_Move re-aims at the target's
            // current position.
            Bullet[Bullet.Count - 1].Direction = MyMath.PointTo(Tower[tower].Position, Man[target].Position) * Bullet[Bullet.Count - 1].Speed;
            Bullet[Bullet.Count - 1].Rotation = MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359));
            if (Tower[tower].Colour == Cold)
                Bullet[Bullet.Count - 1].Colour = Cold;
            else if (Tower[tower].Colour == Hot)
                Bullet[Bullet.Count - 1].Colour = Hot;
            else
                Bullet[Bullet.Count - 1].Colour = Color.White;        
        }

        /// <summary>
        /// Moves each bullet 20 pixels toward its target's current position and resolves a hit once
        /// it is within that distance. Direct damage is skipped for a blue bud hit by a Cold tower,
        /// a red bud hit by a Hot tower, a protected man or a dying man. The death check runs next.
        /// If the target is protected, the full damage goes to the protecting Jon, who explodes at
        /// 0 life or otherwise plays the shield sound. Immunity does not stop this transfer.
        /// </summary>
        void Bullet_Move()
        {
            for (int i = 0; i < Bullet.Count; i++)
            {
                //Remap direction...
                Bullet[i].Direction = MyMath.PointTo(Bullet[i].Position, Man[Bullet[i].Target].Position) * Bullet[i].Speed;

                //Move...
                Bullet[i].Position += Bullet[i].Direction;

                //If hit...
                if (Vector2.Distance(Bullet[i].Position, Man[Bullet[i].Target].Position) <= Bullet[Bullet.Count - 1].Speed)
                {                
                    //Make sure not cold...
                    if ((!(Man[Bullet[i].Target].Type == 3 && Tower[Bullet[i].Tower].Colour == Cold)) && (!(Man[Bullet[i].Target].Type == 4 && Tower[Bullet[i].Tower].Colour == Hot)) && !Man[Bullet[i].Target].Is_Protected && !Man[Bullet[i].Target].Is_Dying)
                    {
                        //Apply damage...
                        Man[Bullet[i].Target].Life -= Bullet[i].Damage;

                        //Play blood effect...
                        if (Man[Bullet[i].Target].Type != 5)
                        {
                            //Play blood effect... (one splat per point of damage)
                            for (int j = 0; j < MathHelper.Clamp(Bullet[i].Damage, 0, 100); j++)
                            {
                                // Splat direction is the angle of MyMath.PointTo from the man to
                                // the tower plus a random -20 to 20 degrees. There is one splat
                                // per point of damage, capped at 100.
                                float angle = MyMath.GetAngle(MyMath.PointTo(Man[Bullet[i].Target].Position, Tower[Bullet[i].Tower].Position)) + MathHelper.ToRadians(MyMath.GetRandomInteger(-20, 20));
                                // Splats are dark red (128,0,0) with speeds from 1 to 10.
                                Blood_Create(Man[Bullet[i].Target].Position, MyMath.GetVector(angle), image_blood[MyMath.GetRandomInteger(0, image_blood.Length - 1)], new Color(128, 0, 0), MyMath.GetRandomFloat(1, 10));
                            }
                        }

                        //Audio...
                        MySoundBank.PlayCue("hit");
                    }
                                      
                    //If dead initiate the death sequence...
                    if (!Man[Bullet[i].Target].Is_Dying && Man[Bullet[i].Target].Life <= 0)
                        Man_Init_Death(Bullet[i].Target);

                    //If is protected also apply damage to protection target...
                    if (Man[Bullet[i].Target].Is_Protected)
                    {
                        //Apply damage...
                        Man[Man[Bullet[i].Target].Protected_By].Life -= Bullet[i].Damage;

                        //If dead initiate the death sequence...
                        if (Man[Man[Bullet[i].Target].Protected_By].Life <= 0)
                            Man_Init_Death(Man[Bullet[i].Target].Protected_By);
                        else
                            MySoundBank.PlayCue("shield");
                    }

                    //Dispose...
                    Bullet.RemoveAt(i);
                    // Steps back after RemoveAt, so the bullet that moved into slot i is not
                    // skipped.
                    i--;
                }
            }
        }

        void Bullet_Draw()
        {
            for (int i = 0; i < Bullet.Count; i++)
                spriteBatch.Draw(image_bullet, Bullet[i].Position - new Vector2(Stage.View_X, 0), null, Bullet[i].Colour, Bullet[i].Rotation, new Vector2(image_bullet.Width / 2, image_bullet.Height / 2), 1f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Adds a particle for blood or body pieces. The direction is multiplied by speed, so speed
        /// sets both the distance moved per frame and, through Life_Max, the lifetime.
        /// </summary>
        void Blood_Create(Vector2 position, Vector2 direction, Texture2D image, Color colour, float speed)
        {
            //Blood...
            Blood.Add(new blood());
            Blood[Blood.Count - 1].Speed = speed;
            Blood[Blood.Count - 1].Position = position;
            Blood[Blood.Count - 1].Direction = direction * Blood[Blood.Count - 1].Speed;
            // Faster pieces live shorter lives. Speed 1 lasts 120 frames, speed 10 lasts 10, and
            // speed 5.5 lasts (120 + 10) / 2 = 65. Speeds come from MyMath.GetRandomFloat(1, 10) or (1, 20);
            // at 20 the Lerp goes past its end and returns a negative life, so the piece is
            // removed on its first move.
            Blood[Blood.Count - 1].Life_Max = MathHelper.Lerp(120, 10, (Blood[Blood.Count - 1].Speed - 1) / 9);
            Blood[Blood.Count - 1].Life = Blood[Blood.Count - 1].Life_Max;
            Blood[Blood.Count - 1].Image = image;

            // A random starting angle, so identical splats do not line up.
            Blood[Blood.Count - 1].Rotation = MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359));
            Blood[Blood.Count - 1].Colour = colour;
        }

        /// <summary>
        /// Spins each particle by 1 to 10 degrees per frame depending on speed, turning clockwise
        /// when it moves right. It counts down the particle's life, adds 0.1 of gravity to its
        /// vertical velocity and moves it. The particle is removed once its life runs out or it
        /// falls half its height below the bottom of the screen.
        /// </summary>
        void Blood_Move()
        {
            //Run through all
            for (int i = 0; i < Blood.Count; i++)
            {
                //Rotate...           
                if (Blood[i].Direction.X < 0)
                    Blood[i].Rotation -= MathHelper.ToRadians(MathHelper.Lerp(1, 10, (Blood[i].Speed - 1) / 9));
                else
                    Blood[i].Rotation += MathHelper.ToRadians(MathHelper.Lerp(1, 10, (Blood[i].Speed - 1) / 9));

                //Decrement timer...
                if (Blood[i].Life > 0)
                    Blood[i].Life -= 1;

                //Apply gravity...
                Blood[i].Direction.Y += 0.1f;

                //Move blood...
                Blood[i].Position += Blood[i].Direction;

                //If blood is expired or has fallen off the bottom of the screen then dispose...
                if (Blood[i].Life <= 0 || Blood[i].Position.Y > 720 + (Blood[i].Image.Height / 2))
                {
                    //Dispose item...
                    Blood.RemoveAt(i);
                    // Steps back after RemoveAt, so the next particle is not skipped.
                    i--;
                }
            }
        }

        /// <summary>
        /// Particles fade out with Life over Life_Max and draw smaller when faster, from scale 1 at
        /// speed 1 down to 0.25 at speed 10.
        /// </summary>
        void Blood_Draw()
        {
            for (int i = 0; i < Blood.Count; i++)
                spriteBatch.Draw(Blood[i].Image, Blood[i].Position - new Vector2(Stage.View_X, 0), null, new Color(Blood[i].Colour.R, Blood[i].Colour.G, Blood[i].Colour.B, (byte)MathHelper.Lerp(0, 255, (Blood[i].Life / Blood[i].Life_Max))), Blood[i].Rotation, new Vector2(Blood[i].Image.Width / 2, Blood[i].Image.Height / 2), MathHelper.Lerp(1, 0.25f, (Blood[i].Speed - 1) / 9), SpriteEffects.None, 0);
        }

        /// <summary>
        /// Lists the menu at x 300 with one entry every 40 pixels from y 360, so entry 4, Music, is
        /// at y 520. Six entries are shown in full mode and seven in trial mode. The selected entry
        /// gets the pointer, or the lock icon when it is Halls Of Hell in trial mode.
        /// </summary>
        void Draw_Main_Menu()
        {
            int x = 300;
            int y = 40;
            int start_y = 360;

            int items;
            // This count must match the wrap limits in Title_Nav: 7 entries in trial mode, 6
            // otherwise.
            if (Guide.IsTrialMode)
                items = 7;
            else
                items = 6;

            for (int i = 0; i < items; i++)
            {
                if (Menu_Items[i] == "Music")
                {
                    if (Music_Is_On)
                        spriteBatch.DrawString(Font, Menu_Items[i] + " (on)", new Vector2(x, (i * y) + start_y), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                    else
                        spriteBatch.DrawString(Font, Menu_Items[i] + " (off)", new Vector2(x, (i * y) + start_y), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                }
                else
                    spriteBatch.DrawString(Font, Menu_Items[i], new Vector2(x, (i * y) + start_y), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);

                if (i == Menu_Selection)
                {                 
                    if (Guide.IsTrialMode && Menu_Selection == 2)
                        spriteBatch.Draw(image_lock, new Vector2(x - image_menu_pointer.Width - 5, (i * y) + start_y - image_lock.Height / 2), Color.White);
                    else
                        spriteBatch.Draw(image_menu_pointer, new Vector2(x - image_menu_pointer.Width - 5 + (float)(Math.Sin(Pulse)), (i * y) + start_y - image_menu_pointer.Height / 2), Color.White);
                }
            }
        }

        /// <summary>
        /// Starts a screen change. FadeScreen fades to black, switches State to next_state and
        /// fades back.
        /// </summary>
        void FadeTo(state next_state)
        {
            //Set the game to the next state with fade up...
            TargetState = next_state;
            FadeTarget = 255;
        }

        /// <summary>
        /// Advances the fade by 15 per drawn frame while no save is pending. On reaching 255 it
        /// switches State to TargetState, runs Init_Title, MIROVIA_Init or Init_Level for those
        /// states, and sets FadeTarget to 0; the second block then starts lowering Fade in the same
        /// call. The trip takes 17 frames up and 16 down: 0, 15 … 255, dropping to 240 in that same
        /// frame, then on to 0. At rest the second block drops Fade to -15 and clamps it back to 0.
        /// </summary>
        void FadeScreen()
        {
            if (SaveGameRequested == 0)
            {
                //Fades screen to target amount... only increments through loop...
                if (Fade < FadeTarget)
                {
                    Fade += 15;
                    if (Fade >= FadeTarget)
                    {
                        Fade = FadeTarget;
                        // The State switch happens while the screen is fully black, so the new
                        // screen first appears as the fade lifts.
                        State = TargetState;

                        //Init each state if needed...
                        if (State == state.Title)
                            Init_Title();
                        if (State == state.Options)
                            MIROVIA_Init();
                        // Init_Level runs here, inside Draw, so the new level's towers exist
                        // before Play_Draw is next called.
                        if (State == state.Play)
                            Init_Level();

                        //Reset so screen fades down...
                        FadeTarget = 0;
                    }
                }

                //Otherwise does the reverse....
                if (Fade >= FadeTarget)
                {
                    Fade -= 15;
                    if (Fade <= FadeTarget)
                        Fade = FadeTarget;
                }
            }
        }

        /// <summary>
        /// Pauses Ambient and the level's Help cue if they are playing, and swallows any exception
        /// the cues throw. Pause is set only after the cue calls.
        /// </summary>
        void Pause_Game()
        {
            //Used repeatedly to pause in different places...
            try
            {
                if (Ambient.IsPlaying)
                    Ambient.Pause();
                if (Help.IsPlaying)
                    Help.Pause();
            }
            catch
            {
                //Do nothing...
            }

            //Set pause after beause pause direcly after pause() causes an odd clip...
            Pause = true;
        }

        /// <summary>
        /// Resumes the paused cues and clears both pause flags, but only while a connected storage
        /// device exists. Otherwise the game stays paused.
        /// </summary>
        void UnPause_Game()
        {
            //Verify storage device is in and active before resuming audio so game can be exited and played with storage device removed...
            if (storagedevice != null && storagedevice.IsConnected)
            {
                //Try play sounds...
                try
                {
                    if (Ambient.IsPaused)
                        Ambient.Resume();
                    if (Help.IsPaused)
                        Help.Resume();
                }
                catch
                {
                    //Do nothing...
                }

                //Cancel flags
                Pause = false;
                Guide_Paused = false;
            }
        }

        /// <summary>
        /// Queues a Guide message box for a player. Error_Show opens it on the next Update in which
        /// the Guide is hidden. Error.Title later decides how the answer is handled, so the titles
        /// "WARNING", "Select Storage Device" and "Memory Unit Removed" must match exactly.
        /// </summary>
        void Error_Call(PlayerIndex player, string title, string text, List<string> buttons, MessageBoxIcon alert)
        {
            //Call to error screen...
            Error.Player = player;
            Error.Show = true;
            // Requested means the box has not been opened yet. Show stays true until the answer
            // has been handled.
            Error.Requested = true;
            Error.Title = title;
            Error.Text = text;
            Error.Buttons = buttons;
            Error.Alert = alert;
        }

        /// <summary>
        /// Opens the queued box asynchronously and polls it on each Update. If opening throws,
        /// Requested stays true and the open is retried the next frame. When the box completes,
        /// "WARNING" reads the button chosen (no value on cancel). The storage titles clear
        /// DataLoaded and StorageDeviceSelected, so Check_Profile runs LoadData again and the
        /// selector reopens. Other boxes are simply ended. Error.Show then clears, and screen
        /// handling resumes.
        /// </summary>
        void Error_Show()
        {
            //Error handle... 
            if (Error.Show)
            {
                //Throw Guide pause which displays a system dialogue yes/no/ok etc...
                if (!Guide.IsVisible && Error.Requested)
                {
                    try
                    {
                        // The box always uses MessageBoxIcon.Alert, and its completion is polled
                        // through Error.Result.
                        Error.Result = Guide.BeginShowMessageBox(Error.Player, Error.Title, Error.Text, Error.Buttons, 0, MessageBoxIcon.Alert, null, null);

                        //Exit without 'processing...
                        Error.Requested = false;
                    }
                    catch
                    {
                        //Just clear it...
                    }
                }

                //Await answer (or message box error within try)...
                if (!Error.Requested && Error.Result.IsCompleted)
                {
                    //Default value for callback...
                    int? button = default(int?);

                    //Handle errors that require menu options or missing storage device...
                    if (Error.Title == "WARNING")
                    {
                        //What did the guide post?...
                        button = Guide.EndShowMessageBox(Error.Result);

                        //Did user CANCEL or HIT BACK?...
                        if (button.HasValue) //Selection made...
                        {
                            // Button 0, Keep Playing, needs no action. Update lifts the Guide
                            // pause once the Guide closes.
                            if (button == 1) //Reset level...
                                Reset_Level();                          
                            else if (button == 2) //Return to title...
                            {
                                //Stop audio...
                                if (!Is_Random && Level < 13)
                                {
                                    Help.Stop(AudioStopOptions.Immediate);
                                    Help = MySoundBank.GetCue("vo (" + Level + ")");
                                }
                                // Ambient was paused when the Guide paused the game. Init_Level
                                // later clears the pause flags but does not touch the cue, so it
                                // is resumed here before leaving play.
                                Ambient.Resume();

                                //Return to title...
                                FadeTo(state.Title);
                            }
                        }
                    }
                    else if (Error.Title == "Select Storage Device" || Error.Title == "Memory Unit Removed") //Device selected removed so call selected again on exit...
                    {
                        // After a removed memory unit, the next device choice skips reading, so
                        // the progress in memory is kept rather than replaced by whatever the new
                        // device holds.
                        if (Error.Title == "Memory Unit Removed")
                            Error.No_Load = true;

                        //Cancel device selection...
                        DataLoaded = false;
                        StorageDeviceSelected = false;
                    }
                    else //Standard error...
                        Guide.EndShowMessageBox(Error.Result);

                    //Cancel flags
                    Error.Show = false;
                }
            }
        }

        /// <summary>
        /// Restarts the current attempt without rebuilding towers. The voice is replayed for levels
        /// 0 to 12. Flags, the saved count, bullets, blood and men are cleared, and each tower's
        /// target, reload and facing are reset. The camera returns to 0 and the money goes back to
        /// the level's amount.
        /// </summary>
        void Reset_Level()
        {
            //Talk...
            if (!Is_Random && Level < 13)
            {
                Help.Stop(AudioStopOptions.Immediate);
                Help = MySoundBank.GetCue("vo (" + Level + ")");
                Help.Play();
            }

            //Set level to intro state... or as close to one another...
            Level_Failed = false;
            Win_Level = false;
            Saved = 0;
            Bullet = new List<bullet>();
            Blood = new List<blood>();
            for (int i = 0; i < Man.Length; i++)
                Man[i].Active = false;
            for (int i = 0; i < Tower.Count; i++)
            {
                Tower[i].Has_Target = false;
                // The reload starts full again, just as in Tower_Create.
                Tower[i].Reload = Stats.Tower_Reload[Tower[i].Type];
                Tower[i].Rotation = MathHelper.ToRadians(180); //Right is 180 not 90...
            }
            Stage.View_X = 0;

            //Money for random levels is dynamic...
            if (Is_Random)
                Level_Money = Tower.Count * 1000;
            else
                Level_Money = Stats.Level_Money[Level];

            // Level_Reset stays true until Play_Nav next runs. This starts the reset banner and
            // also keeps Update's Guide auto-pause check from pausing the game again before then.
            Level_Reset = true;

            //Have to be sure to unpause so controls will continue to work...
            UnPause_Game();
        }   

        /// <summary>
        /// Runs each frame from Check_Profile until DataLoaded. The first call opens the device
        /// selector, and later calls wait for it to finish. With a connected device, and unless
        /// Error.No_Load is set, it opens the container. It then either creates an empty save file
        /// and schedules a save, or deserializes the existing file into savegamedata and copies its
        /// Level. Any failure returns to the press start screen with a FILE LOAD ERROR box.
        /// </summary>
        void LoadData(SaveGameData data)
        {
            if (!Guide.IsVisible)
            {
                //First time so select container ...
                if (!StorageDeviceSelected)
                {
                    try
                    {
                        //Select the storage device via the Guide...
                        iasyncresult = Guide.BeginShowStorageDeviceSelector((PlayerIndex)Primary_Pad, null, null);
                        // Marks the selector as open, so later frames poll it instead of opening
                        // it again.
                        StorageDeviceSelected = true;

                    }
                    catch
                    {
                        //If there is a Guide error assume the storage device is gone and request selection again...
                        Signed_In = false;
                        // A Guide error sends the player back to press start to begin the sign-in
                        // again.
                        DataLoaded = false;
                        StorageDeviceSelected = false;
                        Press_Start = true;
                    }
                }

                // If the finished selection yields no connected device, DataLoaded still becomes
                // true below. Check_Profile then raises "Select Storage Device", and closing that
                // box reopens the selector.
                if (StorageDeviceSelected && iasyncresult.IsCompleted)
                {
                    //Get device including controlling when the storage device disconnects...
                    storagedevice = Guide.EndShowStorageDeviceSelector(iasyncresult);

                    if (storagedevice != null && storagedevice.IsConnected)
                    {
                        //Skip loading when the memory unit was removed and a new device has been selected...
                        if (!Error.No_Load)
                        {
                            //Now open the container with the selected storage device...
                            try
                            {
                                container = storagedevice.OpenContainer(File_Name);
                            }
                            catch
                            {
                                //Fails when signing into a new profile with a game in progress...

                                //In this case the game data will be reset and the player will be prompted to sign back into the last profile and restart the game...
                                CreateData();
                                Signed_In = false;
                                DataLoaded = false;
                                StorageDeviceSelected = false;
                                Press_Start = true;

                                Error_Call((PlayerIndex)Primary_Pad, "FILE LOAD ERROR", "The SAVE file may have become corrupted.  Restarting the game may correct this.  If that fails, use the Dashboard to remove the file named '" + File_Name + "' from the Storage Device.", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
                            }

                            // Skipped after a container failure, because that path cleared
                            // StorageDeviceSelected.
                            if (StorageDeviceSelected)
                            {
                                //Get the path of the save game...
                                string filename = Path.Combine(container.Path, File_Name + ".sav");

                                //Check to see whether the save exists...
                                if (!File.Exists(filename))
                                {
                                    //There is no save game so create a new one...
                                    filestream = File.Open(filename, FileMode.CreateNew);

                                    //Create new data..
                                    CreateData();

                                    //Auto save...
                                    SaveGameRequested = 120;
                                }
                                else
                                {
                                    //Read the existing data from the file...
                                    try
                                    {
                                        //Open the file...
                                        filestream = File.Open(filename, FileMode.Open);

                                        //Create the data serializer and deserialize the data...
                                        XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                                        // The file must hold the XML that SaveData writes for
                                        // SaveGameData. Anything else throws and is handled as a
                                        // corrupt save.
                                        savegamedata = (SaveGameData)serializer.Deserialize(filestream);

                                        //Load game
                                        Load_Set();
                                    }
                                    catch
                                    {
                                        //Delete game and proceed as normal...
                                        CreateData();
                                        Signed_In = false;
                                        DataLoaded = false;
                                        StorageDeviceSelected = false;
                                        Press_Start = true;

                                        Error_Call((PlayerIndex)Primary_Pad, "FILE LOAD ERROR", "The SAVE file may have become corrupted.  Restarting the game may correct this.  If that fails, use the Dashboard to remove the file named '" + File_Name + "' from the Storage Device.", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
                                    }
                                }

                                //Close the file...
                                filestream.Close();

                                //Dispose the container, to commit the change...
                                container.Dispose();
                            }
                        }

                        //Reload Flag
                        Error.No_Load = false;
                    }

                    // DataLoaded is set only if no failure above cleared the selection.
                    if (StorageDeviceSelected)
                        DataLoaded = true;
                }
            }
        }

        /// <summary>
        /// Writes the save only when Primary_Pad has a signed-in profile, the selector has
        /// completed and the device is connected. Otherwise it returns without saving or warning.
        /// It overwrites the .sav file in the container, and Save_Set runs first so the file holds
        /// the current Level.
        /// </summary>
        void SaveData()
        {
            if ((Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null))
            {
                if (iasyncresult.IsCompleted)
                {
                    if (storagedevice != null)
                    {
                        if (storagedevice.IsConnected)
                        {
                            // A local variable, so the catch block can dispose whatever this call
                            // opened without touching the field LoadData uses.
                            StorageContainer container = null;
                            try
                            {
                                //Open the container...
                                container = storagedevice.OpenContainer(File_Name);

                                //Get the path of the save game...
                                string filename = Path.Combine(container.Path, File_Name + ".sav");

                                //Open the file, replacing any existing one...
                                filestream = File.Open(filename, FileMode.Create);

                                //Convert the object to XML data and put it in the stream...
                                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                                // Copies Level into savegamedata before serializing, so the file
                                // gets the level just completed.
                                Save_Set();

                                serializer.Serialize(filestream, savegamedata);

                                //Close the file...
                                filestream.Close();

                                //Dispose the container, to commit changes...
                                container.Dispose();
                            }
                            catch
                            {
                                //Fails usually when a profile without data signs in game data is reset..
                                if (filestream != null)
                                    filestream.Close();
                                // Cleanup on failure: the stream and the container are each
                                // released if they were opened.
                                if (container != null)
                                    container.Dispose();

                                Error_Call((PlayerIndex)Primary_Pad, "FILE SAVE ERROR", "The game could not be saved to the Storage Device.  Progress since the last save will be lost when the game ends.", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// XmlSerializer writes the public field Level as XML. A value of -1 means no level has
        /// been completed.
        /// </summary>
        [Serializable]
        public class SaveGameData
        {
            //Save
            public Int32 Level;
        }

        /// <summary>
        /// Resets progress in memory only. savegamedata keeps its old value until Save_Set copies
        /// Level into it.
        /// </summary>
        void CreateData()
        {
            //Default...
            Level = -1;
        }

        /// <summary>
        /// Takes the loaded level index as the last completed level.
        /// </summary>
        void Load_Set()
        {
            Level = savegamedata.Level;
        }

        /// <summary>
        /// Stores the current Level as the last completed level.
        /// </summary>
        void Save_Set()
        {
            //Save
            savegamedata.Level = Level;
        }

        /// <summary>
        /// Keeps a profile and a device present once the player is past the press start screen,
        /// except while loading or on the splash. A missing profile, or a different gamertag on
        /// Primary_Pad after sign-in, alternates between a warning box and the sign-in panel. With
        /// the right profile it records the gamertag, then calls LoadData each frame until
        /// DataLoaded, then raises a box on each frame the device is missing or disconnected.
        /// </summary>
        void Check_Profile()
        {
            //Check for data...
            if (Uses_Data && !Press_Start && State != state.Load && State != state.Splash)
            {
                if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null || ((Signed_In && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag != Primary_Player_Name)))
                {
                    // The first call queues the warning and sets Warned. The box blocks screen
                    // handling until it closes, and the next call then opens the sign-in panel and
                    // clears Warned.
                    if (!Error.Warned)
                    {
                        Error.Warned = true;

                        // Once a profile has been recorded, the message names it so the player
                        // signs back in to the same one.
                        if (Signed_In)
                            Error_Call((PlayerIndex)Primary_Pad, "Sign In", "You must Sign In to the Profile '" + Primary_Player_Name + "' to continue", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
                        else
                            Error_Call((PlayerIndex)Primary_Pad, "Sign In", "You must Sign In to continue", new List<string>() { "Ok" }, MessageBoxIcon.Alert);
                    }
                    else
                    {
                        // Guide.ShowSignIn(1, false) shows a single sign-in pane that also accepts
                        // offline profiles.
                        Error.Warned = false;

                        //Opens account chooser...
                        Guide.ShowSignIn(1, false);
                    }
                }
                else //Signed In...
                {
                    //Get the signed in profile...
                    if (!Signed_In)
                    {
                        Signed_In = true;
                        // The gamertag recorded here is the one that every later frame must match.
                        Primary_Player_Name = Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag;
                    }
                    else if (!DataLoaded)
                        LoadData(savegamedata);
                    else
                    {
                        //Check for removal of either...
                        if (storagedevice == null)
                        {
                            Error_Call((PlayerIndex)Primary_Pad, "Select Storage Device", "You must select a Storage Device to continue.", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
                        }
                        else if (!storagedevice.IsConnected)
                        {
                            // Closing this box sets Error.No_Load, so the replacement device is
                            // not read.
                            Error_Call((PlayerIndex)Primary_Pad, "Memory Unit Removed", "The Memory Unit was removed.  You must select a Storage Device to continue.  Please replace the Memory Unit or the Hard Drive will automatically be selected as new the Storage Device.", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
                        }
                    }      
                }
            }
        }

        /// <summary>
        /// Detects the switch from trial to full mode, once. It moves the menu cursor to the first
        /// entry, because the full-mode menu hides entry 6 and its wrap limits expect the cursor
        /// among the visible entries.
        /// </summary>
        void Check_Trial_Mode()
        {
            if (!Guide.IsTrialMode && !I_Bought_The_Game)
            {
                Menu_Selection = 0;
                I_Bought_The_Game = true;
            }
        }
    }
}
