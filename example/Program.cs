// The start: dotnet run --project example -- career|championship|timedrun, then commands on
// standard input, one a line (see Scenes.Run).
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Account.GameState mode;
		if (args.Length != 1 || !Enum.TryParse(args[0], true, out mode) || !Enum.IsDefined(mode))
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- career|championship|timedrun");
			return 2;
		}
		Scenes.Start(mode);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try
			{
				Console.Write(Scenes.Run(line));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		return 0;
	}
}
