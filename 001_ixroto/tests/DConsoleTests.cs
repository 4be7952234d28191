/*
 * Captures standard output to check that DConsole writes a line both with and without a color.
 */
using System;
using System.IO;
using Xunit;

namespace ixroto.Tests
{
    public class DConsoleTests
    {
        [Fact]
        public void WritesTheLineInBothForms()
        {
            TextWriter before = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                DConsole.WriteLine("red line", ConsoleColor.Red);
                DConsole.WriteLine("plain line");
            }
            finally
            {
                // Restoring the earlier writer in finally keeps a failing call from leaving
                // Console.Out redirected for later tests.
                Console.SetOut(before);
            }

            Assert.Contains("red line" + Environment.NewLine, output.ToString());
            Assert.Contains("plain line" + Environment.NewLine, output.ToString());
        }
    }
}
