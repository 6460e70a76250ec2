// The start: the game from its Menu scene, one command a line from standard input (see README.md).
var game = new Game();
for (string line; !UnityEngine.Engine.quit && (line = System.Console.ReadLine()) != null;)
    game.Command(line);
