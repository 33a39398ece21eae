/*
 * Native Android row for a location search cell, showing a machine's model and serial number,
 * customer code and name, operating hours, the distance from the device, and a map button. The
 * constructor inflates the layout and applies font sizes from the shared app resources. UpdateCell
 * fills the texts from the Forms cell's Item, and CellPropertyChanged calls it when that Item
 * changes. When distance navigation is on, a one-second timer keeps recomputing the distance until
 * the cell has no item. The map button runs the Forms cell's Command with the item.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Text;
using Android.Views;
using Android.Widget;
using GarteLix.Network.Model;
using SoltaRen.Controls.Cell;
using SoltaRen.Models;
using Xamarin.Forms;
using System.ComponentModel;
using AView = Android.Views.View;
using SoltaRen.Consts;
using SoltaRen.Utils;
using System.Windows.Input;
using System.Globalization;
using Geolocator = Xamarin.Essentials.Geolocation;
using Xamarin.Essentials;
using SoltaRen.Droid.Utils;
using Android.Locations;
using ImageButton = Android.Widget.ImageButton;
using Util = SoltaRen.Utils.Util;

namespace SoltaRen.Droid.CustomViews
{
    public class NativeLocationSearchCell : LinearLayout, INativeElementView
    {
        private TextView _modelCodeAndName;
        private TextView _customerCodeAndName;
        private TextView _hourMeter;
        private TextView _distance;
        private ImageButton _map;

        public Cell FormsCell { get; set; }

        Element INativeElementView.Element => FormsCell;

        /// <summary>
        /// Null when the Forms cell is absent or of another type; the methods below check this
        /// before use.
        /// </summary>
        private LocationSearchCell LocationSearchCell => FormsCell as LocationSearchCell;

        public NativeLocationSearchCell(Context context, Cell formsCell) : base(context)
        {
            FormsCell = formsCell;

            AView view = LayoutInflater.FromContext(context).Inflate(Resource.Layout.LocationSearchCell, this, true);

            // Sizes are read from the app's resource dictionary and applied as pixels.
            var fontSizeMedium = Convert.ToSingle(PrismApp.Current.Resources["Medium"]);
            var fontSizeSmall = Convert.ToSingle(PrismApp.Current.Resources["Small"]);

            // 機動番号
            _modelCodeAndName = view.FindViewById<TextView>(Resource.Id.modelCodeAndName);
            _modelCodeAndName.SetTextSize(Android.Util.ComplexUnitType.Px, fontSizeMedium);

            // 得意先コード+得意先名
            _customerCodeAndName = view.FindViewById<TextView>(Resource.Id.customerCodeAndName);
            _customerCodeAndName.SetTextSize(Android.Util.ComplexUnitType.Px, fontSizeSmall);

            // アワーメータ
            _hourMeter = view.FindViewById<TextView>(Resource.Id.floor);
            _hourMeter.SetTextSize(Android.Util.ComplexUnitType.Px, fontSizeSmall);

            // 距離
            _distance = view.FindViewById<TextView>(Resource.Id.distance);
            _distance.SetTextSize(Android.Util.ComplexUnitType.Px, fontSizeSmall);

            // 地図を見るボタン
            _map = view.FindViewById<ImageButton>(Resource.Id.mapGoButton);
            _map.Click += OnClicked;

            // 機械位置情報を使用するかは処理で判定する
            if (ApplicationManager.Instance.ApplicationSettings.UseDistanceNavigation)
            {
                // Device.StartTimer repeats while the callback returns true, so the timer stops by
                // itself at the first tick with no cell or no item. It is started only if the
                // setting is on when the row is constructed.
                Device.StartTimer(TimeSpan.FromSeconds(1), IntervalWork);
            }
        }

        private bool IntervalWork()
        {
            if (LocationSearchCell == null || LocationSearchCell.Item == null)
            {
                return false;
            }

            UpdateLocation();
            this.Invalidate();
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // Child views are released and both handlers are removed, so the Forms cell and the
            // button no longer reference this view.
            if (disposing)
            {
                _modelCodeAndName?.Dispose();
                _modelCodeAndName = null;

                _customerCodeAndName?.Dispose();
                _customerCodeAndName = null;

                _hourMeter?.Dispose();
                _hourMeter = null;

                _distance?.Dispose();
                _distance = null;

                if (_map != null)
                {
                    _map.Click -= OnClicked;
                }

                _map = null;

                if (FormsCell != null)
                {
                    FormsCell.PropertyChanged -= CellPropertyChanged;
                }

                FormsCell = null;
            }

            base.Dispose(disposing);
        }

        public void CellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of Item refreshes the row; other property changes are ignored.
            if (e.PropertyName == LocationSearchCell.ItemProperty.PropertyName)
            {
                UpdateCell();
            }
        }

        public void UpdateCell()
        {
            if (LocationSearchCell == null)
            {
                return;
            }

            ResponseModelCommonMachineListSearch.Data item = LocationSearchCell.Item;

            if (item == null)
            {
                return;
            }

            _modelCodeAndName.Text = item.ModelName + " " + item.SerialNumber;
            _customerCodeAndName.Text = item.CustomerCode + " " + item.CustomerName;
            // The custom format rounds to a whole number and appends a literal H; for example,
            // 1234 becomes 1234H.
            _hourMeter.Text = item.OperatingTime.ToString("0'H'");

            UpdateLocation();

            Invalidate();
        }

        private void UpdateLocation()
        {
            if (LocationSearchCell == null || LocationSearchCell.Item == null)
            {
                return;
            }

            var applicationManager = ApplicationManager.Instance;
            double distance = 0;
            string latitude = LocationSearchCell.Item.Latitude;
            string longitude = LocationSearchCell.Item.Longitude;
            // Without both coordinates, the server's distance in km is used, so 1.25 becomes 1250
            // m; otherwise the distance is computed from the device position held in
            // ApplicationDeviceStatus.
            if (string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude))
            {
                // レスポンスから距離(km)を取得して、m単位へ変換する
                distance = LocationSearchCell.Item.Distance * 1000;
            }
            else
            {
                var latitude1 = applicationManager.ApplicationDeviceStatus.Latitude;
                var longitude1 = applicationManager.ApplicationDeviceStatus.Longitude;
                // Parsed with the invariant culture so a dot decimal separator works whatever the
                // device locale is.
                var latitude2 = double.Parse(latitude, CultureInfo.InvariantCulture);
                var longitude2 = double.Parse(longitude, CultureInfo.InvariantCulture);

                // 距離(m)を算出する
                distance = Util.DistanceFromGps(latitude1, longitude1, latitude2, longitude2);
            }

            // A unit setting of 1 means feet; any other value shows meters.
            bool isFeet = applicationManager.ApplicationSettings.DistanceUnit == 1;

            double param;
            // メートル表示
            if (isFeet)
            {
                // フィート変換
                param = Math.Round(Util.Meter2Feet((float)distance), MidpointRounding.AwayFromZero);
            }
            else
            {
                param = Math.Round(distance, MidpointRounding.AwayFromZero);
            }
              
            string distanceText = param.ToString();
            // Symbol 1 goes with feet and symbol 0 goes with meters, matching the unit chosen
            // above.
            var distanceUnitText = isFeet ? DistanceUnit.Symbols[1] : DistanceUnit.Symbols[0];

            // The number and the unit go on separate lines, for example 1250 above the unit
            // symbol.
            _distance.Text = $"{distanceText}{Environment.NewLine}{distanceUnitText}";

        }

        private void OnClicked(object sender, System.EventArgs e)
        {
            if (LocationSearchCell == null)
            {
                return;
            }

            ICommand command = LocationSearchCell.Command;
            ResponseModelCommonMachineListSearch.Data item = LocationSearchCell.Item;

            // The item is passed to the command only if both exist and the command allows it.
            if (command != null && item != null && command.CanExecute(item))
            {
                command.Execute(item);
            }
        }
    }
}
