/*
 * Checks that DLog writes one tab-separated line per Write to the file set by setup, names the
 * calling method from a stack frame, formats marked members, and returns when the log folder is
 * absent.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace ixroto.Tests
{
    // DLog's listeners are process-wide, so every test that logs runs in this one collection.
    [Collection("DLog")]
    public class DLogTests
    {
        public class Sample
        {
            /// <summary>
            /// GetString lists only members that carry NamedAtribute, fields and properties alike,
            /// so the unmarked Hidden is left out.
            /// </summary>
            [DLog.NamedAtribute]
            public int Count = 3;

            [DLog.NamedAtribute]
            public string Name { get { return "box"; } }

            public int Hidden = 7;
        }

        [Fact]
        public void WriteAppendsOneTabSeparatedLineToTheLogFile()
        {
            string path = Path.GetTempFileName();
            DLog.setup(path);

            DLog.Write("a", 1, null, "two\r\nlines");

            string[] lines = File.ReadAllLines(path);
            Assert.Single(lines);
            // Four numbers in the form n:n-n:n come first, then the arguments; null is written as
            // the word null, and line breaks appear as escaped text, so the entry stays on one
            // line.
            Assert.Matches(new Regex(@"^\d+:\d+-\d+:\d+\ta\t1\tnull\ttwo\\r\\nlines$"), lines[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Logged(int a, string b)
        {
            // StackFrame(0) names Logged because NoInlining keeps it as its own frame instead of
            // merging it into the test.
            DLog.Write(new StackFrame(0, false), "x", 2);
        }

        [Fact]
        public void WriteWithAFrameNamesTheMethodAndItsParameters()
        {
            string path = Path.GetTempFileName();
            DLog.setup(path);

            Logged(1, "b");

            // File information is not requested, so the frame shows unknown!:0 before the method
            // and its parameter names.
            Assert.EndsWith("\tunknown!:0\tLogged(a,b)\tx\t2", File.ReadAllLines(path)[0]);
        }

        [Fact]
        public void JoinAndGetString()
        {
            Assert.Equal("1,a,", DLog.Join(1, "a"));

            string text = DLog.GetString(new Sample());

            Assert.Contains("Count 3\t", text);
            Assert.Contains("Name box\t", text);
            Assert.DoesNotContain("Hidden", text);
        }

        [Fact]
        public async Task WriteToALogInAMissingFolderReturns()
        {
            DLog.setup(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "log.txt"));

            Task write = Task.Run(() => DLog.Write("lost"));
            Assert.Same(write, await Task.WhenAny(write, Task.Delay(20000)));
        }
    }
}
