using System;

namespace ixroto
{
    /// <summary>
    /// Thrown by Wpf.LoadImage when an image does not load.
    /// </summary>
    public class UEXP : Exception
    {
    }
}
