// Stand-in for the console's gamer services (sign-in, system dialogs, marketplace), which
// MonoGame does not have. Only the members that Game1 calls are here: one local profile
// signed in on pad one, message boxes on standard output answered on standard input, trial
// mode on with a marketplace that answers unpaid, and the storage device selector.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

[assembly: InternalsVisibleTo("Asylum.Tests")]

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    /// <summary>
    /// A plain game component: there is no service to pump on this machine.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return true; } }
    }

    public abstract class Gamer
    {
        public string Gamertag { get; protected set; }

        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    /// <summary>
    /// The local profile: its gamertag is the name of the user running the game.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        internal SignedInGamer() { Gamertag = Environment.UserName; }

        public bool IsSignedInToLive { get { return true; } }

        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] pads = new SignedInGamer[4];
        readonly SignedInGamer profile = new SignedInGamer();

        internal SignedInGamerCollection() { SignIn(); }

        /// <summary>
        /// The gamer signed in on that pad, or null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index] { get { return pads[(int)index]; } }

        internal void SignIn() { pads[(int)PlayerIndex.One] = profile; }
    }

    public static class Guide
    {
        static volatile bool visible;

        /// <summary>
        /// True while a message box waits for its answer on standard input.
        /// </summary>
        public static bool IsVisible { get { return visible; } }

        /// <summary>
        /// The game can't be bought here, so it stays in trial mode; only a test sets this.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Gamer.SignedInGamers.SignIn();
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("MARKETPLACE: the full game can't be bought on this machine; the game stays in trial mode.");
        }

        /// <summary>
        /// Prints the box and reads the answer in the background: "1" picks the first button,
        /// "2" the second and so on; anything else, or the end of input, cancels it.
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            List<string> choices = new List<string>(buttons);
            Console.WriteLine(title + ": " + text);
            for (int i = 0; i < choices.Count; i++)
                Console.WriteLine("  " + (i + 1) + ") " + choices[i]);
            Console.WriteLine("Type the number of a button and Enter (Enter alone cancels):");

            visible = true;
            return Task.Run(() =>
            {
                string line = Console.In.ReadLine();
                int number;
                visible = false;
                if (int.TryParse(line, out number) && number >= 1 && number <= choices.Count)
                    return (int?)(number - 1);
                return null;
            });
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((Task<int?>)result).Result;
        }

        /// <summary>
        /// Completes at once with the one storage device, as the console does with only its
        /// hard drive.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Task.FromResult(new StorageDevice());
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }
    }
}
