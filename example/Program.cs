// The console host: loads Startup, then plays the commands read from standard input.
using System;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main()
		{
			Host.Start();
			new Host().Run(Console.In);
			if (Debug.ErrorCount > 0) Console.Out.WriteLine("Errors: " + Debug.ErrorCount);
			return Debug.ErrorCount > 0 ? 1 : 0;
		}
	}
}
