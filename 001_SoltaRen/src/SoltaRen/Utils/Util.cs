/*
 * Static helpers that build report and map URLs, convert between text, bytes and Base64, turn
 * coordinates into addresses and distances, and compute bitmap scale factors. Others compare
 * version strings, run a paged offline machine search over the local SQLite table, and cut strings
 * to a byte limit. The helpers keep no shared state beyond the UTF-8 encoding used for Base64
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SoltaRen.Consts;
using SoltaRen.Database;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using GarteLix.Network.Model;

namespace SoltaRen.Utils
{
	public static class Util
	{
		/// <summary>
		/// Encodes the screen and report-number parameter string as UTF-8 Base64 and puts it into
		/// the {0} slot of the report search URL format.
		/// </summary>
		public static string GetReportDetailPageUrl(string reportId)
		{
			string encodedStr = ConvertStringToBase64($"P_SCREENID=RMF0012_ReportDetails.aspx,P_REPORT_NO={reportId}");
			string url = String.Format(AppConstants.ReportSearchBaseUrl, encodedStr);
			return url;
		}

		private static readonly System.Text.Encoding Enc = System.Text.Encoding.UTF8;

		private static string ConvertStringToBase64(string str)
		{
			return Convert.ToBase64String(Enc.GetBytes(str));
		}

		public static string ConvertByteArrayToBase64(this byte[] array)
		{
			return Convert.ToBase64String(array);
		}

		/// <summary>
		/// Null or empty input gives null rather than an empty array; malformed Base64 throws
		/// FormatException.
		/// </summary>
		public static byte[] ConvertBase64ToByteArray(string base64)
		{
			return string.IsNullOrEmpty(base64) ? null : Convert.FromBase64String(base64);
		}

		/// <summary>
		/// Returns an empty string without a lookup when listening or the service is off, when no
		/// user is logged in, or when both coordinates lie within 0.1 of zero: (0.05, -0.02) is
		/// skipped, while (0.05, 35.0) is looked up.
		/// </summary>
		public static async Task<string> ConvertLocationToAddress(ILocation location, bool isListening, bool isEnabled, double latitude, double longitude)
		{
			if (!isListening || !isEnabled) return string.Empty;
			if (!ApplicationManager.Instance.IsLoggedIn) return string.Empty;
			bool canUseGoogleMap = ApplicationManager.Instance.ApplicationUserSettings.CanUseGoogleMap;
			if ((-0.1 < latitude && latitude < 0.1) && (-0.1 < longitude && longitude < 0.1)) return string.Empty;

			LatLng position = new LatLng { Latitude = latitude, Longitude = longitude };
			string addresses = await location.GetAddressesForPositionAsync(position, canUseGoogleMap);

			// Newlines in the returned address become spaces, so it reads as one line.
			return string.IsNullOrEmpty(addresses) ? string.Empty : addresses.Replace('\n', ' ');
		}

		/// <summary>
		/// Gives metres by treating the north-south and east-west arcs at the mean latitude as the
		/// legs of a right triangle; mode picks GRS80 constants when true and Bessel constants when
		/// false.
		/// </summary>
		public static double DistanceFromGps(double lat1, double lon1, double lat2, double lon2, bool mode = true)
		{
			double r_lat1 = ToRadian(lat1); 
			double r_lon1 = ToRadian(lon1);
			double r_lat2 = ToRadian(lat2); 
			double r_lon2 = ToRadian(lon2);
			double r_dlat = r_lat1 - r_lat2;
			double r_dlon = r_lon1 - r_lon2;
			double r_mlat = (r_lat1 + r_lat2) / 2;

			double a;
			double b;
			double e2;
			double m_n;
			if (mode)
			{
				// GRS80
				a = 6378137;            //長半径
				e2 = 0.00669438002301188;    //第一離心率＾2
				m_n = 6335439.32708317;  // 子午線曲率半径の分子
			}
			else
			{
				// Bessel
				a = 6377397.155;            //長半径
				e2 = 0.00667436061028297;    //第一離心率＾2
				m_n = 6334832.10663254;  // 子午線曲率半径の分子
			}

			// m_n equals a(1 - e2), so m_m is the meridian radius a(1 - e2)/W^3 and n is the prime
			// vertical radius a/W, where W squared is w2.
			double w2 = 1 - e2 * (Math.Sin(r_mlat) * Math.Sin(r_mlat));
			double m_m = m_n / (Math.Sqrt(w2) * w2);
			double n = a / Math.Sqrt(w2);// 卯酉線曲率半径

			// Example with GRS80, from (0,0) to (1,0): W is 1, so dy = 6335439 × 0.017453 ≈
			// 110,574 m, dx is 0, and the result is about 110.6 km.
			double dy = m_m * r_dlat;
			double dx = n * Math.Cos(r_mlat) * r_dlon;
			// 2点間の距離(ｍ)
			return Math.Sqrt(dy * dy + dx * dx);
		}

		/// <summary>
		/// 3.28 feet per metre, so 100 m gives 328 ft.
		/// </summary>
		private const float MeterFeet = 3.28f;

		public static float Meter2Feet(float meter)
		{
			return meter * MeterFeet;
		}

		public static double ToRadian(double angle)
		{
			return angle * Math.PI / 180.0;
		}

		/// <summary>
		/// url の QueryString 部分生成
		/// </summary>
		/// <param name="url">IRI</param>
		/// <returns>QueryString Dictionary</returns>
		public static Dictionary<string, string> ParseQueryString (string url)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();

			// QueryString を Key Value に分ける
			string[] pairs = url.Split('?');

			// パラメータがない URI は返却
			if (pairs.Length <= 1) return null;

			// Key Value にして dictionary に追加
			foreach (string pair in pairs[1].Split('&'))
			{
				// Each pair is split at '='. A pair without '=' throws IndexOutOfRangeException, a
				// repeated key throws ArgumentException, and anything after a second '?' is
				// ignored.
				dictionary.Add(pair.Split('=')[0], pair.Split('=')[1]);
			}

			return dictionary;
		}

		/// <summary>
		/// Checks only that both values are non-empty; no format rule is applied.
		/// </summary>
		public static bool IsValidOfGesIdAndPassword(string gesId, string password)
		{
			return !string.IsNullOrEmpty(gesId) && !string.IsNullOrEmpty(password);
		}

		/// <summary>
		/// Gives the scale that fits the whole bitmap inside the view: a 200×100 bitmap in a
		/// 100×100 view gives min(0.5, 1) = 0.5, while GetFillScale gives 1, which covers the view.
		/// </summary>
		public static float GetFitScale(float bmpWidth, float bmpHeight, float viewWidth, float viewHeight)
		{
			float sw = viewWidth / bmpWidth;
			float sh = viewHeight / bmpHeight;
			return Math.Min(sw, sh);
		}

		public static float GetFillScale(float bmpWidth, float bmpHeight, float viewWidth, float viewHeight)
		{
			float sw = viewWidth / bmpWidth;
			float sh = viewHeight / bmpHeight;
			return Math.Max(sw, sh);
		}

		/// <summary>
		/// Matches the supported codes exactly and case-sensitively; anything else, such as fr or
		/// zh-CN, becomes en.
		/// </summary>
		public static string FilterCorrespondenceLanguage(string language)
		{
			switch (language)
			{
				case "ja":
				case "en":
				case "zh-Hans":
				case "zh-Hant":
					return language;
				default:
					// en をデフォルトにする
					return "en";
			}
		}

		public static Uri CreateMapUri(ApplicationManager.UserSettings userSettings, ResponseModelCommonMachineListSearch.Data data)
		{
			// For country code CHN, the login id and password travel as UTF-8 Base64 with = / +
			// swapped for . _ - so they survive in the query string, alongside model code and
			// serial number; other countries get a maps query for the coordinates at zoom 15.
			if (userSettings.CountryCode == "CHN")
			{
				string param = (userSettings.GesId + ":" + userSettings.Password);
				param = ConvertStringToBase64(param);
				param = param.Replace('=', '.');
				param = param.Replace('/', '_');
				param = param.Replace('+', '-');

				return new Uri($"https://china-map.example/GarteLixChina/mappagembl.aspx?es={param}&Kisyu={data.ModelCode}&Gouki={data.SerialNumber}");
			}
			else
			{
				// Invariant formatting keeps a dot as the decimal separator in the coordinates,
				// whatever the device culture.
				return new Uri(FormattableString.Invariant($"https://maps.google.com/maps?q={data.Latitude},{data.Longitude}&z=15"));
			}
		}
    
    	/// <summary>
    	/// Returns 0 for identical strings or when a part is not an integer. Otherwise it returns 1
    	/// when o1 has the lower number at the first differing part and -1 when it has the higher:
    	/// 1.2.9 against 1.10.0 gives 1, since 2 &lt; 10.
    	/// </summary>
    	public static int CompareVersion(string o1, string o2)
        {
            if (string.Equals(o1, o2))
            {
                return 0;
            }

            string[] sa1 = o1.Split('.');
            string[] sa2 = o2.Split('.');

            for (int count = sa1.Length, i = 0; i < count; i++)
            {
                bool p1 = int.TryParse(sa1[i], out var n1);
                bool p2 = int.TryParse(sa2[i], out var n2);
                if (!p1 || !p2)
                {
                    return 0;
                }

                if (n1 < n2)
                {
                    return 1;
                }

                if (n1 > n2)
                {
                    return -1;
                }
            }

            return -1;
        }

		/// <summary>
		/// Builds a parameterised SELECT from the non-empty extract fields joined by AND, then runs
		/// it twice: once without a limit to set hitCount, and once with LIMIT offset, limit to
		/// fetch the page.
		/// </summary>
		public static List<Suggest> OfflineMachineSearch(SuggestManager.SuggestExtract extract, int offset, int limit, out int hitCount)
		{
			hitCount = 0;
			var para = new List<Object>();
			var query = new System.Text.StringBuilder();
			query.AppendLine("SELECT *");
			query.AppendLine("FROM DBHeldMachineSearchData");

			if (!string.IsNullOrEmpty(extract.Pin))
			{
				query.AppendLine();
				// para.Count shows whether a condition has been written yet, so the first
				// condition gets WHERE and the rest get AND.
				query.AppendLine(para.Count == 0 ? "WHERE" : "AND");
				string pin = extract.Pin;
				query.AppendLine("Pin = ?");
				para.Add(pin);
			}

			if (!string.IsNullOrEmpty(extract.ModelCode))
			{
				query.AppendLine(para.Count == 0 ? "WHERE" : "AND");
				// Model code is upper-cased for an exact match; model name matches as a prefix and
				// customer name anywhere in the value.
				string modelCode = extract.ModelCode.ToUpper();
				query.AppendLine("ModelCode = ?");
				para.Add(modelCode);
			}

			if (!string.IsNullOrEmpty(extract.ModelName))
			{
				query.AppendLine(para.Count == 0 ? "WHERE" : "AND");
				string modelName = extract.ModelName + "%";
				query.AppendLine("ModelName LIKE ?");
				para.Add(modelName);
			}

			// Serial number is used only when it parses as an integer, and it is padded to six
			// digits: 123 becomes 000123.
			if (int.TryParse(extract.SerialNumber, out var val))
			{
				query.AppendLine(para.Count == 0 ? "WHERE" : "AND");
				string serialNumber = $"{val:D6}";
				query.AppendLine("SerialNumber = ?");
				para.Add(serialNumber);
			}

			if (!string.IsNullOrEmpty(extract.CustomerCode))
			{
				query.AppendLine(para.Count == 0 ? "WHERE" : "AND");
				string customerCode = extract.CustomerCode;
				query.AppendLine("CustomerCode = ?");
				para.Add(customerCode);
			}

			if (!string.IsNullOrEmpty(extract.CustomerName))
			{
				query.AppendLine(para.Count == 0 ? "WHERE" : "AND");
				string customerName = "%" + extract.CustomerName + "%";
				query.AppendLine("CustomerName LIKE ?");
				para.Add(customerName);
			}

			// With no filter at all, nothing is queried and an empty list comes back with hitCount
			// 0.
			if (para.Count == 0)
			{
				return new List<Suggest>();
			}

			var sqlMgr = SQLiteManager.GetInstance();
			hitCount = sqlMgr.GetSuggestData(query.ToString(), para.ToArray()).Count();

			// Skips offset rows and returns at most limit rows; both values are ints, so only
			// numbers enter the SQL text.
			query.Append($"LIMIT {offset}, {limit};");
			var result = sqlMgr.GetSuggestData(query.ToString(), para.ToArray());
			return result.ToList();
		}
	
		/// <summary>
		/// Shortens value until its encoded size is at most size bytes, without ending on the first
		/// half of a surrogate pair; null counts as empty. In UTF-8, a followed by あ (4 bytes) with
		/// size 3 gives a.
		/// </summary>
		public static string GetSubstringByByte(string value, System.Text.Encoding encoding, int size)
		{
			if (value == null)
			{
				value = string.Empty;
			}

			if (encoding.GetByteCount(value) <= size)
			{
				return value;
			}

			int length = value.Length;
			while (length > 0 && (encoding.GetByteCount(value.Substring(0, length)) > size || char.IsHighSurrogate(value[length - 1])))
			{
				length--;
			}

			return value.Substring(0, length);
		}
	}
}
