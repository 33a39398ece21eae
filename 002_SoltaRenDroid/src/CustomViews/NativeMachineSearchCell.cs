/*
 * Android row view for a machine search result. The constructor inflates the cell layout and sizes
 * its text fields from the Forms Medium and Small resources. UpdateCell copies the bound
 * MachineSearchCell's Item into those fields. CellPropertyChanged re-runs UpdateCell when Item
 * changes, and OnClicked runs the cell's Command with that Item.
 */
using System;
using System.ComponentModel;

using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using GarteLix.Network.Model;
using SoltaRen.Controls.Cell;

namespace SoltaRen.Droid.CustomViews
{
	public class NativeMachineSearchCell : LinearLayout, INativeElementView
	{
		TextView _pin;

		TextView _modelCodeAndName;
		TextView _serialNumber;

		TextView _customerCodeAndName;

		TextView _hourMeter;

		public Cell FormsCell { get; set; }
		Element INativeElementView.Element => FormsCell;

		/// <summary>
		/// This is null when FormsCell is not a MachineSearchCell, so members below check it before
		/// use.
		/// </summary>
		MachineSearchCell MachineSearchCell => FormsCell as MachineSearchCell;

		public NativeMachineSearchCell(Context context, Cell formsCell)
			: base(context)
		{
			this.FormsCell = formsCell;

			Android.Views.View view = LayoutInflater.FromContext(context).Inflate(Resource.Layout.CellMachineSearch, this, true);

			// Sizes are read once and applied as pixels; the PIN uses Medium and the other four
			// lines use Small.
			float fontSizeMedium = Convert.ToSingle(Application.Current.Resources["Medium"]);
			float fontSizeSmall = Convert.ToSingle(Application.Current.Resources["Small"]);

			_pin = view.FindViewById<TextView>(Resource.Id.cells_pin);
			_pin.SetTextSize(ComplexUnitType.Px, fontSizeMedium);

			_modelCodeAndName = view.FindViewById<TextView>(Resource.Id.cells_model_code_and_name);
			_modelCodeAndName.SetTextSize(ComplexUnitType.Px, fontSizeSmall);

			_serialNumber = view.FindViewById<TextView>(Resource.Id.cells_serial_number);
			_serialNumber.SetTextSize(ComplexUnitType.Px, fontSizeSmall);

			_customerCodeAndName = view.FindViewById<TextView>(Resource.Id.cells_customer_code_and_name);
			_customerCodeAndName.SetTextSize(ComplexUnitType.Px, fontSizeSmall);

			_hourMeter = view.FindViewById<TextView>(Resource.Id.cells_hour_meter);
			_hourMeter.SetTextSize(ComplexUnitType.Px, fontSizeSmall);
		}

		/// <summary>
		/// Returns false without redrawing while there is no cell or item to show, and true after
		/// requesting a redraw.
		/// </summary>
		bool IntervalWork()
		{
			if (MachineSearchCell == null || MachineSearchCell.Item == null)
				return false;

			Invalidate();
			return true;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_pin?.Dispose();
				_pin = null;

				_customerCodeAndName?.Dispose();
				_customerCodeAndName = null;

				_hourMeter?.Dispose();
				_hourMeter = null;

				if (FormsCell != null)
				{
					// Unsubscribing before clearing FormsCell stops the Forms cell from keeping a
					// handler on this disposed view.
					FormsCell.PropertyChanged -= CellPropertyChanged;
				}

				this.FormsCell = null;
			}

			base.Dispose(disposing);
		}

		public void CellPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a change to the Item property triggers a refresh.
			if (e.PropertyName == MachineSearchCell.ItemProperty.PropertyName)
			{
				UpdateCell();
			}
		}

		public void UpdateCell()
		{
			if (MachineSearchCell == null)
				return;
			
			var data = MachineSearchCell.Item;
			if (data == null)
				return;

			_pin.Text = data.Pin;
			_modelCodeAndName.Text = $"{data.ModelCode}:{data.ModelName}";
			_serialNumber.Text = $"#{data.SerialNumber}";

			_customerCodeAndName.Text = $"{data.CustomerCode} {data.CustomerName}";

			// The 0 rounds to a whole number and 'H' is a literal suffix, so 12.6 shows as 13H.
			_hourMeter.Text = $"{data.OperatingTime:0'H'}";

			Invalidate();
		}

		void OnClicked(object sender, EventArgs e)
		{
			if (MachineSearchCell == null)
				return;

			var command = MachineSearchCell.Command;
			var commandParam = MachineSearchCell.Item;
			// The command runs only when both it and the Item exist and CanExecute accepts that
			// Item.
			if (command != null && commandParam != null && command.CanExecute(commandParam))
				command.Execute(commandParam);
		}
	}
}
