// Plays Unity's part: builds the scenes, then each line of input is a tap and a frame.
using System;

Game game = new Game (args.Length > 0 ? args [0] : Game.DataUrl);
Console.Write (game.Screen ());
string line;
while ((line = Console.ReadLine ()) != null) {
	game.Command (line);
	Console.Write (game.Screen ());
}
