// The start program: registers the scenes, loads the one named on the command line (default Menu)
// and reads the player's commands from standard input, one a line, until "quit" or the end of input.
using System;
using UnityEngine.SceneManagement;

namespace Host {
    public static class Program {
        public static int Main(string[] args) {
            Scenes.Register();
            SceneManager.LoadScene(args.Length > 0 ? args[0] : Scenes.Menu);
            var commands = new Commands(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null) {
                if (!commands.Run(line)) break;
            }
            return 0;
        }
    }
}
