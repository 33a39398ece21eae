using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SoltaRen.Database;
using SoltaRen.Models;
using SoltaRen.Network.Model;
using StringComparison = System.StringComparison;

namespace SoltaRen.Utils
{
	/// <summary>
	/// Order-number and part-number suggestions from the downloaded delivery info
	/// (DBCommonDeliveryInfoData), the delivery twin of SuggestManager.
	/// </summary>
	public class SuggestDeliveryInfoManeger
	{
		private const string InitializeQuery = "SELECT * FROM DBCommonDeliveryInfoData;";

		public class SuggestDeliveryInfoExtract
		{
			public string OrderNo { get; set; }

			public string PartsNo { get; set; }
		}

		private static readonly SuggestDeliveryInfoManeger Instance = new SuggestDeliveryInfoManeger();

		private IEnumerable<CommonDeliveryInfoData> _original = new List<CommonDeliveryInfoData>();

		private bool _isInitialized;

		public ObservableCollection<string> SuggestOrderNo { get; } = new ObservableCollection<string>();

		public ObservableCollection<string> SuggestPartsNo { get; } = new ObservableCollection<string>();

		private SuggestDeliveryInfoManeger()
		{
		}

		public static SuggestDeliveryInfoManeger GetInstance()
		{
			return Instance;
		}

		/// <summary>
		/// Replaces all stored delivery info with the downloaded list.
		/// </summary>
		public static async Task UpdateSuggestDeliveryInfoDataAll(IList<ResponseModelDeliveryInfoSearch.Data> elements)
		{
			SQLiteManager mgr = SQLiteManager.GetInstance();
			if (!mgr.DeleteSuggestDeliveryDataAll())
			{
				return;
			}
			await Task.Run(() =>
			{
				mgr.UpdateDeliveryInfoDataSearchResult(elements ?? new List<ResponseModelDeliveryInfoSearch.Data>());
			});
		}

		public async Task Initialize()
		{
			_original = await Task.Run(() => SQLiteManager.GetInstance().GetSuggestDeliveryInfoData(InitializeQuery).ToList());
			_isInitialized = true;
			await Reset();
		}

		public async void ResetOnUi()
		{
			await Reset();
		}

		/// <summary>
		/// Both lists show every stored order number and part number.
		/// </summary>
		public async Task Reset()
		{
			if (!_isInitialized)
			{
				return;
			}
			Fill(SuggestOrderNo, _original.Select(x => x.OrderNumber));
			Fill(SuggestPartsNo, _original.Select(x => x.PartNumber));
			await Task.CompletedTask;
		}

		/// <summary>
		/// Order numbers of the deliveries whose part number matches the chosen one.
		/// </summary>
		public async Task ExtractOrderNumber(SuggestDeliveryInfoExtract ext)
		{
			var partsNo = ext?.PartsNo;
			Fill(SuggestOrderNo, _original
				.Where(x => string.IsNullOrEmpty(partsNo) || (x.PartNumber ?? string.Empty).IndexOf(partsNo, StringComparison.OrdinalIgnoreCase) >= 0)
				.Select(x => x.OrderNumber));
			await Task.CompletedTask;
		}

		/// <summary>
		/// Part numbers of the deliveries whose order number matches the chosen one.
		/// </summary>
		public async Task ExtractPartsNumber(SuggestDeliveryInfoExtract ext)
		{
			var orderNo = ext?.OrderNo;
			Fill(SuggestPartsNo, _original
				.Where(x => string.IsNullOrEmpty(orderNo) || (x.OrderNumber ?? string.Empty).IndexOf(orderNo, StringComparison.OrdinalIgnoreCase) >= 0)
				.Select(x => x.PartNumber));
			await Task.CompletedTask;
		}

		/// <summary>
		/// Order numbers of the user's office: the stored deliveries, which the server gives for that office.
		/// </summary>
		public async Task SetSuggestOrderNo(string officeCode)
		{
			if (string.IsNullOrEmpty(officeCode))
			{
				return;
			}
			var elements = await Task.Run(() => SQLiteManager.GetInstance().GetSuggestDeliveryInfoData(InitializeQuery).ToList());
			Fill(SuggestOrderNo, elements.Select(x => x.OrderNumber));
		}

		private static void Fill(ObservableCollection<string> target, IEnumerable<string> values)
		{
			target.Clear();
			foreach (var s in values.Where(x => !string.IsNullOrEmpty(x)).Distinct().OrderBy(x => x))
			{
				target.Add(s);
			}
		}
	}
}
