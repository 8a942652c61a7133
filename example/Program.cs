// The start: builds the levels, loads "01 MainMenu" and plays the commands read from stdin.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- DIR < COMMANDS");
			return 2;
		}
		Session session = new Session(args[0]);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!session.Run(line)) break;
		}
		return 0;
	}
}
