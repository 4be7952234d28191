/*
 * Turns WPF stylus points into System.Drawing integer points, as a generic list or an ArrayList,
 * and adds two such points component-wise.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using System.Drawing;
using System.Collections;
using System.Security.Policy;
using System.Windows;

namespace ixroto
{
    public static class DDraw
    {
        /// <summary>
        /// The built list is always a List&lt;Point&gt;, so T must be a type it casts to, such as
        /// IList&lt;Point&gt;; any other list type throws InvalidCastException at the return.
        /// </summary>
        public static T ConvertPoints<T>(StylusPointCollection _StylusPointCollection) where T : IList<System.Drawing.Point>
        {
            IList<System.Drawing.Point> List = new List<System.Drawing.Point>();

            foreach (StylusPoint item in _StylusPointCollection)
            {
                // The int cast truncates toward zero, so a stylus point at (3.7, -1.5) becomes (3,
                // -1).
                List.Add(new System.Drawing.Point((int)item.X, (int)item.Y));
            }

            return (T)List;
        }

        public static T ConvertPointsArray<T>(StylusPointCollection _StylusPointCollection) where T : IList
        {
            IList List = new ArrayList();

            foreach (StylusPoint item in _StylusPointCollection)
            {
                List.Add(new System.Drawing.Point((int)item.X, (int)item.Y));
            }

            return (T)List;
        }

        public static System.Drawing.Point PointAdd(System.Drawing.Point position, System.Drawing.Point positionDelta)
        {
            return new System.Drawing.Point(position.X + positionDelta.X, position.Y + positionDelta.Y);
        }

    }
}
