/*
 * Reverse-geocodes a LatLng into a single-line address string using Android's Geocoder. The lookup
 * runs only when google is true; otherwise, or on I/O failure or no result, an empty string is
 * returned.
 */
namespace SoltaRen.Droid.DependencyService
{
    using System.Linq;
    using System.Threading.Tasks;
    using SoltaRen.Consts;
    using SoltaRen.Interfaces;
    using SoltaRen.Models;

    public class Location : ILocation
    {
        private static readonly bool IsDebugLog = BuildConfig.IsDebug ? false : false;
        private const long TimeoutMillis = 3000;

        public async Task<string> GetAddressesForPositionAsync(LatLng latLng, bool google)
        {
            var result = string.Empty;
            if (google)
            {
                try
                {
                    var geocoder = new Android.Locations.Geocoder(MainApplication.GetApplicationContext());
                    // Up to three candidates are requested, but only the first is used.
                    var addressList = await geocoder.GetFromLocationAsync(latLng.Latitude, latLng.Longitude, 3);
                    if (0 < addressList.Count)
                    {
                        var address = addressList.FirstOrDefault();

                        var country = address.CountryName;
                        var postalCode = address.PostalCode;
                        var addressLine = address.GetAddressLine(0);
                        if (string.IsNullOrEmpty(addressLine))
                        {
                            return string.Empty;
                        }

                        // The 〒 mark and the postal code are removed, then double spaces are
                        // collapsed in a single pass. For example, "〒123-4567 X" becomes " X", and
                        // a run of three spaces still leaves two.
                        var formattedAddress = addressLine.Replace("〒", "");
                        if (!string.IsNullOrEmpty(postalCode))
                        {
                            formattedAddress = formattedAddress.Replace(postalCode, string.Empty);
                        }

                        result = formattedAddress.Replace("  ", " ");
                    }
                }
                catch (System.IO.IOException)
                {
                }
                catch (Java.IO.IOException)
                {
                }
            }

            return result;
        }
    }
}
