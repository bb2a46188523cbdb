using System;
using System.IO;
using System.Linq;
using Xunit;

// The game keeps its state in statics, as Unity scripts do, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example as a player would: a scene, then commands, one a line.</summary>
static class Play
{
	/// <summary>What each show printed, in order; each starts with the timeScale.</summary>
	public static string[] Run(string scene, params string[] commands)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Program.Run(scene, new StringReader(string.Join("\n", commands)));
		return output.ToString().Split("timeScale ").Skip(1).ToArray();
	}

	public static string Line(string show, string name)
	{
		return show.Split('\n').Single(line => line.StartsWith(name + " at "));
	}

	public static string Times(int count, params string[] commands)
	{
		return string.Join("\n", Enumerable.Repeat(string.Join("\n", commands), count));
	}
}
