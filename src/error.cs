/*
 * Holds state for one gamer services message box: the player, title, text, button labels, icon,
 * several flags and the IAsyncResult of its asynchronous call.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Asylum
{
    class error
    {
        public PlayerIndex Player;

        public bool Requested, Show, Warned, No_Load;

        public IAsyncResult Result;

        public string Title, Text;
        public List<string> Buttons;
        public MessageBoxIcon Alert;
    }
}
