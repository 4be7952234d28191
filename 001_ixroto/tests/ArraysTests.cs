/*
 * Checks the Arrays helpers for joining items into text, splitting strings, taking typed slices,
 * reusing free list slots and testing for a match.
 */
using System.Collections.Generic;
using Xunit;

namespace ixroto.Tests
{
    public class ArraysTests
    {
        [Fact]
        public void ConvertToStringFollowsEachItemWithTheSeparatorAndWritesNullAsText()
        {
            // Every item, a null written as null, is followed by the separator, so the text ends
            // with one; with no separator given, a comma is used.
            Assert.Equal("1,null,a,", new object[] { 1, null, "a" }.convertToString());
            Assert.Equal("1; 2; ", new[] { 1, 2 }.convertToString("; "));
            Assert.Equal("", new int[0].convertToString());
        }

        [Fact]
        public void SplitTrimsSeparatorsAtTheEdges()
        {
            string[][] parts = Arrays.split(new[] { ",a,b,", "c" }, ',');

            Assert.Equal(new[] { "a", "b" }, parts[0]);
            Assert.Equal(new[] { "c" }, parts[1]);
        }

        [Fact]
        public void SubarrKeepsTheElementType()
        {
            // Two items from index 1 of {1,2,3,4} give {2,3}, and the result must still be an
            // int[].
            System.Array part = Arrays.subarr(new[] { 1, 2, 3, 4 }, 1, 2);

            Assert.Equal(new[] { 2, 3 }, Assert.IsType<int[]>(part));
        }

        [Fact]
        public void PutToNextFreePlaceReusesTheFirstDefaultSlotElseAppends()
        {
            List<string> items = new List<string> { "a", null, "c", null };

            // b takes index 1, the first null, and d takes index 3; with no null left, e is
            // appended at index 4.
            Assert.Equal(1, Arrays.putToNextFreePlace("b", items));
            Assert.Equal(3, Arrays.putToNextFreePlace("d", items));
            Assert.Equal(4, Arrays.putToNextFreePlace("e", items));
            Assert.Equal(new[] { "a", "b", "c", "d", "e" }, items);
        }

        [Fact]
        public void ExistsTellsWhetherAnyItemMatches()
        {
            Assert.True(Arrays.Exists(new[] { 1, 5, 9 }, i => i > 4));
            Assert.False(Arrays.Exists(new[] { 1, 2 }, i => i > 4));
        }
    }
}
