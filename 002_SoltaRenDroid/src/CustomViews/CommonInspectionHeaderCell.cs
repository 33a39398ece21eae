/*
 * Native header row for an expandable inspection list. SetItem binds a group's name and picture
 * count and records its group position. LoadThumbnail then queues an asynchronous image load, and
 * its result is shown only if the row still shows that group. Taps on the picture button or the
 * thumbnail are reported through OnClicked with the group position.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

using SoltaRen.Controls.Cell;
using SoltaRen.Droid.Utils;
using SoltaRen.Models;

using Xamarin.Forms;

namespace SoltaRen.Droid.CustomViews
{
	public class CommonInspectionHeaderCell : Android.Widget.RelativeLayout
	{
		public delegate void CheckedChangeEvent(int groupPosition, int index);
		public event CheckedChangeEvent OnCheckedChange;

		public delegate void ClickedEvent(int groupPosition, object sender, EventArgs e);
		public event ClickedEvent OnClicked;

		TextView _title;
		Android.Widget.ImageButton _pictureButton;
		ImageView _thumbnail;
		TextView _thumbnailCount;

		int _groupPosition;
		bool _isExpanded;
		
		public CommonInspectionHeaderCell(Context context) : base(context)
		{
			Android.Views.View view = LayoutInflater.FromContext(context).Inflate(Resource.Layout.LayoutCommonInspectionHeader, this);

			_title = view.FindViewById<TextView>(Resource.Id.headerTitle);
			// The size comes from the Forms resource dictionary and is applied as raw pixels, not
			// scaled sp.
			float fontSizeSmallMedium = Convert.ToSingle(Application.Current.Resources["SmallMedium"]);
			_title.SetTextSize(ComplexUnitType.Px, fontSizeSmallMedium);

			_pictureButton = view.FindViewById<Android.Widget.ImageButton>(Resource.Id.headerPictureButton);
			_thumbnail= view.FindViewById<ImageView>(Resource.Id.headerThumbnail);
			_thumbnailCount = view.FindViewById<TextView>(Resource.Id.headerThumbnailCount);

			// Both views share one handler, so listeners tell them apart by the sender.
			_pictureButton.Click += CmnClicked;
			_thumbnail.Click += CmnClicked;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			_title = null;
		}

		public void SetItem(CommonInspectionHeader item, int groupPosition, bool isExpanded)
		{
			_title.Text = item.CheckGroupName;
			_groupPosition = groupPosition;
			_isExpanded = true;

			_thumbnail.Visibility = item.HasPicture ? ViewStates.Visible : ViewStates.Invisible;
			_thumbnailCount.Visibility = _thumbnail.Visibility;
			_thumbnailCount.Text = item.ThumbnailCount.ToString();
			// Clearing the bitmap stops a recycled row from showing the previous group's picture
			// until LoadThumbnail delivers its own.
			_thumbnail.SetImageBitmap(null);
		}

		void CmnCheckedChange(int index)
		{
			OnCheckedChange?.Invoke(_groupPosition, index);
		}

		void CmnClicked(object sender, EventArgs e)
		{
			OnClicked?.Invoke(_groupPosition, sender, e);
		}

		public void LoadThumbnail(ImageLoader loader, string path)
		{
			// Call this after SetItem: the visibility check depends on HasPicture, so rows without
			// pictures never start a load.
			if (_thumbnail.Visibility != ViewStates.Visible || string.IsNullOrEmpty(path))
				return;

			// The position is copied now because SetItem may rebind this row to another group
			// before the load finishes; the main-thread check compares against this copy.
			int groupPosition = _groupPosition;
			ImageLoader.Operation operation = new ImageLoader.Operation()
			{
				Path = path
			};

			operation.SetAction((bmp) =>
			{
				// A failed load leaves the thumbnail empty, as SetItem cleared it.
				if (bmp == null)
					return;

				// Android views may only be changed on the UI thread, so the bitmap is applied
				// there.
				Device.BeginInvokeOnMainThread(() =>
				{
					if (_groupPosition != groupPosition)
						return;
					_thumbnail.SetImageBitmap(bmp);
				});
			});

			loader.Add(operation);
		}
	}
}
