// Starts the game: loads the Menu scene, then runs one command a line from standard input until it ends.
var host = new Host();
for (string line; (line = System.Console.ReadLine()) != null; ) {
	System.Console.WriteLine("> " + line);
	host.Command(line);
}
