/*
 * Gets the current CultureInfo and sets a new one as the locale.
 */
using System.Globalization;

namespace SoltaRen.Interfaces
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale(CultureInfo ci);
    }
}
