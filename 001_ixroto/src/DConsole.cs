/*
 * Writes console lines in color: one overload restores the previous color, the other alternates
 * blue and green across calls.
 */
using System;

namespace ixroto
{
	public class DConsole
	{




		public static void WriteLine(string _string, ConsoleColor _Color)
		{
			var originalColor = Console.ForegroundColor;

			Console.ForegroundColor = _Color;
			Console.WriteLine(_string);
			Console.ForegroundColor = originalColor;
		}

		public static void WriteLine(string _string)
		{
			// Blue becomes Green and any other color becomes Blue, so calls alternate; the color
			// is left set.
			Console.ForegroundColor = Console.ForegroundColor == ConsoleColor.Blue ? ConsoleColor.Green : ConsoleColor.Blue;
			Console.WriteLine(_string);
		}

	}
}
