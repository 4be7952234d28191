/*
 * Wraps the Windows Forms open and save file dialogs in static helpers that return the chosen
 * path, or null when the user cancels. OpenFile and SaveFile build on these: they ask for a path,
 * then read the whole file or write a byte buffer, and show an error box on an IOException.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ixroto
{
    public static class Dialogs
    {
        public static string Open(string filter)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = filter;
            fd.Title = "Open";
            fd.RestoreDirectory = true;
            // "./" is relative to the process working directory, and RestoreDirectory puts that
            // directory back after the dialog closes.
            fd.InitialDirectory = "./";

            DialogResult result = fd.ShowDialog();
            if (result == DialogResult.OK)
            {
                return fd.FileName;
            }

            return null;
        }

        public static Stream OpenFile(string filter, out string path)
        {
            path = Dialogs.Open(filter);
            if (path != null)
            {
                try
                {
                    // The whole file is copied into memory, so the caller gets a stream with no
                    // open file handle.
                    return new MemoryStream(File.ReadAllBytes(path));
                }
                catch (IOException ex)
                {
                    // The path and error text are shown, and null is returned as on cancel.
                    string txt = String.Format("Cannot load file '{0}'.\n{1}", path, ex.Message);
                    MessageBox.Show(txt, "Cannot load file", MessageBoxButtons.OK, MessageBoxIcon.Error) ;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        public static string Save(string filter)
        {
            SaveFileDialog fd = new SaveFileDialog();
            fd.Filter = filter;
            fd.Title = "Save";
            fd.RestoreDirectory = true;
            fd.InitialDirectory = "./";

            DialogResult result = fd.ShowDialog();
            if (result == DialogResult.OK)
            {
                return fd.FileName;
            }
            else
            {
                return null;
            }
        }

        public static bool SaveFile(string filter, byte[] buffer)
        {
            string path = Dialogs.Save(filter);
            // False is returned both on cancel and on a failed write, so the caller cannot tell
            // them apart.
            if (!String.IsNullOrEmpty(path))
            {
                try
                {
                    File.WriteAllBytes(path, buffer);
                    return true;
                }
                catch (IOException ex)
                {
                    string txt = String.Format("Cannot save file '{0}'.\n{1}", path, ex.Message);
                    MessageBox.Show(txt, "Cannot save file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
