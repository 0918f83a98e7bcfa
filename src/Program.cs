/*
 * Entry point that runs the game loop, then disposes the game once it returns.
 */
namespace Asylum
{
    static class Program
    {
        static void Main(string[] args)
        {
            using(Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
