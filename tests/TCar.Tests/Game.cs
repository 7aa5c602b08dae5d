using System.IO;
using TCar.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TCar.Tests
{
	// The example's scene and commands, as a player drives them; the engine stand-in is static,
	// so tests run one at a time.
	public class Game
	{
		public readonly StringWriter output = new StringWriter();
		public readonly Commands commands;
		public readonly GameController gc;

		public Game(int frames = 45)
		{
			commands = new Commands(output);
			gc = SceneBuilder.build();
			exec("run " + frames);
		}

		public bool exec(params string[] lines)
		{
			bool on = true;
			foreach (string l in lines)
				on &= commands.exec(l);
			return on;
		}

		public string log => output.ToString();

		public Car my => CarMaster.getMyCar();

		// Log lines since the mark, to see what one step printed.
		public string since(int mark) => log.Substring(mark);

		public int mark => log.Length;
	}
}
