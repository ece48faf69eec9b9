using System;

namespace GIMS_client
{
    /// <summary>
    /// Program.Main creates and disposes it when the tray loop has ended; nothing else of it is used.
    /// </summary>
    class GlobalMouseHandler : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
