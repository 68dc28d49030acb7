using System;
using System.IO;

/// <summary>
/// Reads typed commands (tap, swipe, wait, show, gizmos, quit) from standard input, echoes each
/// and runs it; the first argument, if any, is the PlayerPrefs file to start from and save to.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Host host = new Host(args.Length > 0 ? args[0] : null, Console.Out);
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			try
			{
				if (!host.Run(line)) return 0;
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e);
			}
		}
		host.Quit();
		return 0;
	}
}
