using System;
using System.IO;

namespace TCar.Example
{
	// Builds the scene, then runs the typed commands from standard input until quit or its end.
	public static class Program
	{
		public static void Main()
		{
			TextWriter output = Console.Out;
			// Debug's own console lines are muted: the log reaches the output through Commands.
			Console.SetOut(TextWriter.Null);
			Commands commands = new Commands(output);
			SceneBuilder.build();
			output.WriteLine("TCar example: scene built, " + Commands.help);
			bool echo = Console.IsInputRedirected;
			string line;
			while ((line = Console.In.ReadLine()) != null) {
				if (echo)
					output.WriteLine("> " + line);
				if (!commands.exec(line))
					break;
			}
			output.Flush();
		}
	}
}
