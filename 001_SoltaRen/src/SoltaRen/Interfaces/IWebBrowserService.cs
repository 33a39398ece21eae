/*
 * Opens a web address that is passed as a System.Uri rather than a string.
 */
using System;

namespace SoltaRen.Interfaces
{
    public interface IWebBrowserService
    {
        void Open(Uri uri);
    }
}
