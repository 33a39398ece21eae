/*
 * Keeps one shared in-memory copy of the held-machine search rows from the local SQLite table, and
 * builds the suggestion lists that the bindable collections expose from it. Initialize loads the
 * rows and the PIN list, then calls Reset, which fills the model and customer lists from all rows.
 * Reset does nothing until Initialize has run, and it does nothing again until an Extract method
 * clears the reset flag. The Extract methods narrow one list at a time by the fields of a
 * SuggestExtract. The GetMachineDataBy methods return a row only when their filter leaves exactly
 * one. UpdateSuggestDataAll rewrites the table but does not touch the rows already in memory,
 * which change only when Initialize runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using GarteLix.Network.Model;
using SoltaRen.Consts;
using SoltaRen.Database;
using SoltaRen.Models;
using Debug = System.Diagnostics.Debug;
using StringComparison = System.StringComparison;

namespace SoltaRen.Utils
{
	public class SuggestManager
	{
		private const string InitializeQuery = "SELECT * FROM DBHeldMachineSearchData;";

		private static readonly bool IsDebugLog = (BuildConfig.IsDebug ? 0 : 0) != 0;

		private static readonly IEnumerable<string> EmptyElements = new List<string>();

		/// <summary>
		/// Set by Reset once the full lists are built, and cleared by each CmnExtract method, so a
		/// later Reset rebuilds the lists only after they have been narrowed.
		/// </summary>
		private bool _isReseted;

		/// <summary>
		/// Set once Initialize has loaded _original; Reset returns early while it is false.
		/// </summary>
		private bool _isInitialized;

		/// <summary>
		/// Filter input for the Extract methods and Util.OfflineMachineSearch; a null or empty
		/// field adds no condition.
		/// </summary>
		public class SuggestExtract
		{
			public string Pin;

			public string ModelCode;

			public string ModelName;

			public string SerialNumber;

			public string CustomerCode;

			public string CustomerName;
		}

		/// <summary>Ids of the suggestion fields (SuggestKeys); ModelDenyMask marks a value typed in by hand.</summary>
		public enum SuggestKey
		{
			Pin = SuggestKeys.Pin,
			ModelCode = SuggestKeys.ModelCode,
			ModelName = SuggestKeys.ModelName,
			Serial = SuggestKeys.SerialNumber,
			CustomerCode = SuggestKeys.CustomerCode,
			CustomerName = SuggestKeys.CustomerName,
			ModelDenyMask = SuggestKeys.ManualInput,
		}

		/// <summary>
		/// Single shared instance; the private constructor leaves GetInstance as the way to reach
		/// it.
		/// </summary>
		private static readonly SuggestManager Instance = new SuggestManager();

		/// <summary>
		/// True once Initialize has loaded at least one row.
		/// </summary>
		public bool IsExistData => _original.Any();

		public ObservableCollection<string> SuggestPin
		{
			get;
		} = new ObservableCollection<string>();

		public ObservableCollection<string> SuggestModel
		{
			get;
		} = new ObservableCollection<string>();

		public ObservableCollection<string> SuggestSerialNumber
		{
			get;
		} = new ObservableCollection<string>();

		public ObservableCollection<string> SuggestCustomer
		{
			get;
		} = new ObservableCollection<string>();

		/// <summary>
		/// All rows read by Initialize; the lists and lookups below filter this in memory instead
		/// of querying the database again.
		/// </summary>
		private IEnumerable<Suggest> _original = new List<Suggest>();

		private SuggestManager()
		{
		}

		public static SuggestManager GetInstance()
		{
			return Instance;
		}

		/// <summary>
		/// Deletes the stored suggestion rows, then writes the new ones on a worker thread; if the
		/// delete reports failure, nothing is written.
		/// </summary>
		public static async Task UpdateSuggestDataAll(IEnumerable<ResponseModelCommonHeldMachineSearch.Data> elements)
		{
			SQLiteManager mgr = SQLiteManager.GetInstance();

			if (!mgr.DeleteSuggestDataAll())
			{
				return;
			}

			await Task.Run(() =>
			{
				mgr.UpdateHeldMachineSearchResult(elements);
			});
		}

		public async Task Initialize()
		{
			bool isDebugLog = IsDebugLog;

			await Task.Run(() =>
			{
				Stopwatch stopwatch = new Stopwatch();
				SQLiteManager sqLiteManager = SQLiteManager.GetInstance();
				stopwatch.Start();

				_original = sqLiteManager.GetSuggestData(InitializeQuery);

				// Distinct non-empty PINs, sorted: rows with PINs B, A, B and an empty one give A
				// then B.
				foreach (string s in _original
					.Where(x => !string.IsNullOrEmpty(x.Pin))
					.GroupBy(x => x.Pin)
					.Select(x => x.FirstOrDefault().Pin)
					.OrderBy(x => x))
				{
					SuggestPin.Add(s);
				}

				stopwatch.Stop();
				if (isDebugLog)
				{
					Debug.WriteLine($"[{nameof(SuggestManager)}.{nameof(Initialize)}.SetValue] Elapsed [ {stopwatch.Elapsed} ]");
				}
			});

			// The flag is set before Reset is called so that Reset's initialized check passes.
			_isInitialized = true;
			await Reset();
		}

		/// <summary>
		/// Wrapper for UI handlers that cannot await Reset; the caller does not wait for it to
		/// finish.
		/// </summary>
		public async void ResetOnUi()
		{
			await Reset();
		}

		public async Task Reset()
		{
			// Skips the rebuild when the lists already hold the full, unfiltered data.
			if (_isReseted)
			{
				return;
			}
			if (!_isInitialized)
			{
				return;
			}

			bool isDebugLog = IsDebugLog;

			await Task.Run(() =>
			{
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				SuggestModel.Clear();
				SuggestCustomer.Clear();
				// The serial list is cleared but not refilled here; it stays empty until
				// ExtractSerialNumber fills it.
				SuggestSerialNumber.Clear();

				// Rows with both a model code and a model name give one entry per distinct
				// combined value, in order of first appearance, because GroupBy keeps source
				// order.
				foreach (string s in _original
					.Where(x => !string.IsNullOrEmpty(x.ModelCode) && !string.IsNullOrEmpty(x.ModelName))
					.GroupBy(x => x.ModelCodeAndName)
					.Select(x => x.FirstOrDefault().ModelCodeAndName))
				{
					SuggestModel.Add(s);
				}

				foreach (string s in _original
					.Where(x => !string.IsNullOrEmpty(x.CustomerCode) && !string.IsNullOrEmpty(x.CustomerName))
					.GroupBy(x => x.CustomerCodeAndName)
					.Select(x => x.FirstOrDefault().CustomerCodeAndName))
				{
					SuggestCustomer.Add(s);
				}

				stopwatch.Stop();
				if (isDebugLog)
				{
					Debug.WriteLine($"[{nameof(SuggestManager)}.{nameof(Reset)}.SetValue] Elapsed [ {stopwatch.Elapsed} ]");
				}

				// Marks the lists as full, so the next Reset is a no-op until an Extract method
				// clears the flag.
				_isReseted = true;
			});
		}

		public async Task<ResponseModelCommonHeldMachineSearch.Data> GetMachineDataByPin(string pin)
		{
			ResponseModelCommonHeldMachineSearch.Data data = null;

			await Task.Run(() =>
			{
				// Case-insensitive substring match; an empty pin matches every row.
				IEnumerable<Suggest> elements = _original.Where(x => string.IsNullOrEmpty(pin) || x.Pin.IndexOf(pin, StringComparison.OrdinalIgnoreCase) >= 0);

				// A row is returned only for a unique match: pin 12 matching both A12B and X120
				// gives null, and so does no match at all.
				if (elements.Count() == 1)
				{
					data = elements.FirstOrDefault();
				}
			});

			return data;
		}

		public async Task<ResponseModelCommonHeldMachineSearch.Data> GetMachineDataByModel(string modelCode, string serialNumber)
		{
			ResponseModelCommonHeldMachineSearch.Data data = null;

			await Task.Run(() =>
			{
				// Both filters are case-insensitive substring matches and an empty one is skipped,
				// so with both empty a row comes back only if exactly one row is loaded.
				IEnumerable<Suggest> elements = _original
					.Where(x => (string.IsNullOrEmpty(modelCode) || x.ModelCode.IndexOf(modelCode, StringComparison.OrdinalIgnoreCase) >= 0) &&
						(string.IsNullOrEmpty(serialNumber) || x.SerialNumber.IndexOf(serialNumber, StringComparison.OrdinalIgnoreCase) >= 0));

				if (elements.Count() == 1)
				{
					data = elements.FirstOrDefault();
				}
			});

			return data;
		}

		public async Task ExtractModel(SuggestExtract ext)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();

			// Cleared on the calling thread before the lookup, so the list is empty while the
			// filter runs.
			SuggestModel.Clear();
			// CmnExtractModel returns a deferred LINQ query, so the filtering actually runs while
			// the next loop enumerates it.
			IEnumerable<string> elements = await Task.Run(() =>
			{
				return CmnExtractModel(ext);
			});

			TimeSpan elapsed = stopwatch.Elapsed;
			stopwatch.Restart();

			await Task.Run(() =>
			{
				foreach (string s in elements)
				{
					SuggestModel.Add(s);
				}
			});

			var addElapsed = stopwatch.Elapsed;
			stopwatch.Stop();
		}

		private IEnumerable<string> CmnExtractModel(SuggestExtract ext)
		{
			// When only a model name is given, it becomes the code of the first row whose name
			// matches exactly and case-sensitively; an unknown name leaves the code empty, so no
			// model filter applies.
			string modelCode = ext.ModelCode;
			if (string.IsNullOrEmpty(modelCode))
			{
				string modelName = ext.ModelName;
				if (!string.IsNullOrEmpty(modelName))
				{
					Suggest s = _original.Where(x => string.Equals(x.ModelName, modelName)).FirstOrDefault();
					modelCode = s?.ModelCode ?? string.Empty;
				}
			}

			string customerCode = ext.CustomerCode;
			string serialNumber = ext.SerialNumber;

			// The list is about to hold a narrowed set, so the next Reset has to rebuild it.
			_isReseted = false;

			// Customer name and PIN play no part here; model code ab matches ZAB10 and AB20
			// regardless of case, and the result is the distinct combined model values, sorted.
			return _original
				.Where(x => !string.IsNullOrEmpty(x.ModelCodeAndName) &&
					(string.IsNullOrEmpty(modelCode) || x.ModelCode.IndexOf(modelCode, StringComparison.OrdinalIgnoreCase) >= 0) &&
					(string.IsNullOrEmpty(customerCode) || x.CustomerCode.IndexOf(customerCode, StringComparison.OrdinalIgnoreCase) >= 0) &&
					(string.IsNullOrEmpty(serialNumber) || x.SerialNumber.IndexOf(serialNumber, StringComparison.OrdinalIgnoreCase) >= 0))
				.GroupBy(x => x.ModelCodeAndName)
				.Select(x => x.FirstOrDefault().ModelCodeAndName)
				.OrderBy(x => x);
		}

		/// <summary>
		/// Same steps as ExtractModel: clear the list, build the deferred query on a worker thread,
		/// then enumerate it while adding.
		/// </summary>
		public async Task ExtractSerialNumber(SuggestExtract ext)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();

			SuggestSerialNumber.Clear();
			IEnumerable<string> elements = await Task.Run(() =>
			{
				return CmnExtractSerialNumber(ext);
			});

			TimeSpan elapsed = stopwatch.Elapsed;
			stopwatch.Restart();

			await Task.Run(() =>
			{
				foreach (string s in elements)
				{
					SuggestSerialNumber.Add(s);
				}
			});

			var addElapsed = stopwatch.Elapsed;
			stopwatch.Stop();
		}

		private IEnumerable<string> CmnExtractSerialNumber(SuggestExtract ext)
		{
			string modelCode = ext.ModelCode;
			// With no model or customer field set, the serial list stays empty; a serial number
			// alone does not count.
			if (string.IsNullOrEmpty(modelCode) &&
				string.IsNullOrEmpty(ext.ModelName) &&
				string.IsNullOrEmpty(ext.CustomerCode) &&
				string.IsNullOrEmpty(ext.CustomerName))
			{
				return EmptyElements;
			}

			if (string.IsNullOrEmpty(modelCode))
			{
				string modelName = ext.ModelName;
				if (!string.IsNullOrEmpty(modelName))
				{
					Suggest s = _original.Where(x => string.Equals(x.ModelName, modelName)).FirstOrDefault();
					modelCode = s?.ModelCode ?? string.Empty;
				}
			}

			string customerCode = ext.CustomerCode;

			bool isDebugLog = IsDebugLog;
			_isReseted = false;

			// Only the customer code filters customers here, so a customer name without a code
			// lets every customer through; the result is the distinct serial numbers, sorted.
			return _original
				.Where(x => (string.IsNullOrEmpty(modelCode) || x.ModelCode.IndexOf(modelCode, StringComparison.OrdinalIgnoreCase) >= 0) &&
					(string.IsNullOrEmpty(customerCode) || x.CustomerCode.IndexOf(customerCode, StringComparison.OrdinalIgnoreCase) >= 0))
				.GroupBy(x => x.SerialNumber)
				.Select(x => x.FirstOrDefault().SerialNumber)
				.OrderBy(x => x);
		}

		/// <summary>
		/// Same clear, filter and fill steps as ExtractModel, with isShowAll passed through to the
		/// filter.
		/// </summary>
		public async Task ExtractCustomer(SuggestExtract ext, bool isShowAll)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();

			SuggestCustomer.Clear();
			IEnumerable<string> elements = await Task.Run(() =>
			{
				return CmnExtractCustomer(ext, isShowAll);
			});

			TimeSpan elapsed = stopwatch.Elapsed;
			stopwatch.Restart();

			await Task.Run(() =>
			{
				foreach (string s in elements)
				{
					SuggestCustomer.Add(s);
				}
			});

			var addElapsed = stopwatch.Elapsed;
			stopwatch.Stop();
		}

		private IEnumerable<string> CmnExtractCustomer(SuggestExtract ext, bool isShowAll)
		{
			string modelCode = ext.ModelCode;
			string modelName = ext.ModelName;
			string serialNumber = ext.SerialNumber;

			_isReseted = false;

			// Each condition passes when its field is empty, when isShowAll is true, or when
			// modelCode equals the fixed string tested. So isShowAll lists every row that has a
			// customer value; otherwise model code, model name and serial are case-insensitive
			// substring matches.
			return _original
				.Where(x => !string.IsNullOrEmpty(x.CustomerCodeAndName) &&
					((string.IsNullOrEmpty(modelCode) || string.Equals("9999", modelCode)) || isShowAll || x.ModelCode.IndexOf(modelCode, StringComparison.OrdinalIgnoreCase) >= 0) &&
					((string.IsNullOrEmpty(modelName) || string.Equals("9999", modelCode)) || isShowAll || x.ModelName.IndexOf(modelName, StringComparison.OrdinalIgnoreCase) >= 0) &&
					((string.IsNullOrEmpty(serialNumber) || string.Equals("9999", modelCode)) || isShowAll || x.SerialNumber.IndexOf(serialNumber, StringComparison.OrdinalIgnoreCase) >= 0))
				.GroupBy(x => x.CustomerCodeAndName)
				.Select(x => x.FirstOrDefault().CustomerCodeAndName)
				.OrderBy(x => x);
		}
	}
}
