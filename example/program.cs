using System;

/// <summary>
/// The start: builds the scene of the version given (v1 or v2), then runs the events read from
/// standard input, one a line, printing what the player shows after each.
/// </summary>
public class program {
static int Main(string[] args) {
	if (args.Length != 1 || (args[0] != "v1" && args[0] != "v2")) {
		Console.WriteLine("usage: dotnet run --project example -- v1|v2 < events");
		return 1;
	}
	scene s = new scene(args[0]);
	Console.WriteLine(s.show());
	string line;
	while ((line = Console.ReadLine()) != null) {
		if (line.Trim() == "") continue;
		Console.WriteLine("> " + line.Trim());
		Console.WriteLine(s.run(line));
	}
	return 0;
}
}
