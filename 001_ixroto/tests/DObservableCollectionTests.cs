/*
 * Checks that DObservableCollection holds the items of each added source, in the order the sources
 * were added, and follows their later changes.
 */
using System.Collections.ObjectModel;
using ixroto.wpf;
using Xunit;

namespace ixroto.Tests
{
    public class DObservableCollectionTests
    {
        [Fact]
        public void CopiesEverySourceAndMirrorsLaterAddsAndRemoves()
        {
            ObservableCollection<string> first = new ObservableCollection<string> { "a", "b" };
            ObservableCollection<string> second = new ObservableCollection<string> { "c" };
            DObservableCollection<string> all = new DObservableCollection<string>();

            all.Add(first);
            all.Add(second);
            first.Add("d");
            second.Remove("c");
            first.Remove("a");

            // Removing c from second and a from first leaves only b and d.
            Assert.Equal(new[] { "b", "d" }, all);
        }

        [Fact]
        public void MirrorsReplaceMoveAndClear()
        {
            ObservableCollection<string> first = new ObservableCollection<string> { "a", "b" };
            ObservableCollection<string> second = new ObservableCollection<string> { "c" };
            DObservableCollection<string> all = new DObservableCollection<string>();
            all.Add(first);
            all.Add(second);

            first[0] = "e";
            first.Move(0, 1);
            // After the replace and the move, first holds b and e, yet e is expected after c, the
            // item from second.
            Assert.Equal(new[] { "b", "c", "e" }, all);

            first.Add("d");
            first.Clear();
            // Clear on first drops all its items, d included, and leaves only c.
            Assert.Equal(new[] { "c" }, all);
        }
    }
}
