/*
 * Checks Physics segment crossing, which is null for parallel lines or for a crossing beyond the
 * segments, and vector rotation by degrees.
 */
using System.Windows;
using ixroto.wpf;
using Xunit;

namespace ixroto.Tests
{
    public class PhysicsTests
    {
        [Fact]
        public void LineCollisionGivesTheCrossingOfTwoSegments()
        {
            // The diagonals of the square from (0,0) to (2,2) cross at its center (1,1), compared
            // to four decimals.
            Point? p = Physics.LineCollision(new Point(0, 0), new Point(2, 2), new Point(0, 2), new Point(2, 0));

            Assert.True(p.HasValue);
            Assert.Equal(1, p.Value.X, 4);
            Assert.Equal(1, p.Value.Y, 4);
        }

        [Fact]
        public void LineCollisionIsNullForParallelLinesAndCrossingsOutsideTheSegments()
        {
            Assert.Null(Physics.LineCollision(new Point(0, 0), new Point(1, 1), new Point(0, 1), new Point(1, 2)));
            // These lines meet at (1.5,1.5), which lies outside both segments.
            Assert.Null(Physics.LineCollision(new Point(0, 0), new Point(1, 1), new Point(3, 0), new Point(2, 1)));
        }

        [Fact]
        public void RotateTurnsByDegrees()
        {
            Vector v = Physics.Rotate(new Vector(1, 0), 90);

            Assert.Equal(0, v.X, 6);
            Assert.Equal(1, v.Y, 6);
        }
    }
}
