/*
 * Returns the folder of the running process's main executable, ending in a backslash, so file
 * names can be appended directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security;

namespace ixroto
{
    public class DFile
    {
        public static String GetRootFolder()
        {
            return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\";
        }
    }
}
