using System.IO;
using Xunit;
using ixroto;

namespace ixroto.Tests
{
    public class DLogTests
    {
        [Fact]
        public void WriteAppendsOneTabSeparatedLineToTheLogFile()
        {
            string path = Path.GetTempFileName();
            DLog.setup(path);

            DLog.Write("a", 1, null);

            string[] lines = File.ReadAllLines(path);
            Assert.Single(lines);
            Assert.EndsWith("\ta\t1\tnull", lines[0]);
        }
    }
}
