using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace ixroto
{
    public static class Wpf
    {


        /// <summary>
        /// Keeps only X and Y; pressure and other stylus data are dropped.
        /// </summary>
        public static PointCollection ConvertStylusPoints(StylusPointCollection stylusPoints)
        {
            PointCollection points = new PointCollection();

            foreach (StylusPoint point in stylusPoints)
            {
                points.Add(new Point(point.X, point.Y));
            }
            return points;
        }



        // http://stackoverflow.com/questions/4926254/wpf-listbox-scrollintoview-issue
        public static ScrollViewer GetScroll(ListBox _Listbox)
        {
            // Assumes the default ListBox template, whose first visual child is a Border wrapping
            // the ScrollViewer; a custom template breaks these casts. The visual tree exists only
            // after the control is loaded.
            Border border = (Border)VisualTreeHelper.GetChild(_Listbox, 0);
            return (ScrollViewer)border.Child;
        }

        public static BitmapImage LoadImage(string str)
        {
            // The path is treated as relative, so it resolves against the application's base URI.
            Uri ur = new Uri(str, UriKind.Relative);
            BitmapImage bmp = new BitmapImage(ur);

            // A width of zero is treated as a failed load.
            if (bmp.Width == 0) throw new UEXP();

            return bmp;
        }

        /// <summary>
        /// Filter a collectionview by the text of a textbox.
        /// </summary>
        /// <param name="filteredView"></param>
        /// <param name="textBox"></param>
        public static void TextSearchFilter(System.ComponentModel.ICollectionView filteredView, System.Windows.Controls.TextBox textBox)
        {

            // Captured by both lambdas below; the filter reads the text most recently stored by
            // the TextChanged handler.
            String filterText = "";

            // Create the interface and wire up the event.
            filteredView.Filter = obj => // use anonymous method.
            {
                // If there is no text in the textBox
                if (String.IsNullOrEmpty(filterText))
                    return true; //do not filter anything. (return true)

                // we will only match strings so if there are an item that is not a string. remove it. thats why return false.
                string str = obj as String;
                // Items that are not strings never pass once any filter text is entered.
                if (String.IsNullOrEmpty(str)) return false;
                int index = str.IndexOf(filterText, 0, StringComparison.InvariantCultureIgnoreCase);
                return index > -1;
            };
            // The handler is never removed, so the text box keeps the view alive.
            textBox.TextChanged += (s, a) =>
            {
                filterText = textBox.Text;
                filteredView.Refresh();
            };
        }
    }
}
