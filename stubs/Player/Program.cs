// The start: stands in for the Unity player.
class Program { static void Main(string[] args) { } }
