// Stand-in for the game's servers.
class Program { static void Main(string[] args) { } }
