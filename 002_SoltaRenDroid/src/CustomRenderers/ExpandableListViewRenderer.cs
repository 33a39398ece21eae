/*
 * Renders the shared ExpandableListView control as an ExtExpandableListView backed by a
 * CommonInspectionListAdapter. On first attach it builds the native list and adapter, wires the
 * adapter's expand and picture events and the list's size-change event, loads headers, items and
 * the caution flag into the adapter, and expands every group. Later property changes reload or
 * refresh the adapter. Picture taps are wrapped in a Result and passed to the element's Command.
 * Size reports from the native list are written back into the element's height requests, so the
 * Forms layout follows the list's content height.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SoltaRen.Controls;
using SoltaRen.Droid;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Models;
using System.ComponentModel;
using Xamarin.Forms.Platform.Android;
using SoltaRen.Droid.Widget;
using Xamarin.Forms;
using ExpandableListView = SoltaRen.Controls.ExpandableListView;

[assembly: ExportRenderer(typeof(ExpandableListView), typeof(ExpandableListViewRenderer))]
namespace SoltaRen.Droid.CustomRenderers
{
    public class ExpandableListViewRenderer : ViewRenderer<ExpandableListView, ExtExpandableListView>, Android.Widget.ExpandableListView.IOnGroupClickListener, Android.Widget.ExpandableListView.IOnGroupCollapseListener
    {
        private ExtExpandableListView _expandableListView;
        public ExpandableListViewRenderer(Context context) : base(context)
        {

        }

        /// <summary>
        /// Returning true marks a group click as handled, so when this listener is attached the
        /// list does not toggle the group itself.
        /// </summary>
        public bool OnGroupClick(Android.Widget.ExpandableListView parent, Android.Views.View clickedView, int groupPosition, long id)
        {
            return true;
        }

        public void OnGroupCollapse(int groupPosition)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ExpandableListView> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                // Control is null only on the first element change, so the native list and its
                // adapter are created once and reused for later elements.
                _expandableListView = new ExtExpandableListView(Context);
                var adapter = new CommonInspectionListAdapter(Context);
                adapter.ExpandGroup += ExpandGroup;
                adapter.TakePicktureClick += TakePictureClick;
                adapter.PopupPictureClick += PopupPictureClick;
                _expandableListView.SetAdapter(adapter);
                _expandableListView.SizeChange += SizeChange;

                // Passing null removes the default expand and collapse arrows from group and child
                // rows.
                _expandableListView.SetGroupIndicator(null);
                _expandableListView.SetChildIndicator(null);

                // Divider : sub row간 구분 선 
                _expandableListView.Divider = null;
                SetNativeControl(_expandableListView);
                // The adapter has no groups until this call, so the expand loop below must run
                // after it or it would see a GroupCount of zero.
                UpdateItemsSource();

                for (int i = 0; i < adapter.GroupCount; ++i)
                    ExpandGroup(i);

            }
            if (e.NewElement != null)
            {
                CautionVisibilityChanged();
            }

        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == ExpandableListView.ItemsProperty.PropertyName && Element != null)
            {
                UpdateItemsSource();
            }
            if (e.PropertyName == ExpandableListView.HeadersProperty.PropertyName && Element != null)
            {
                UpdateItemsSource();
            }
            if (e.PropertyName == ExpandableListView.NotifyDataSetChangedFlagProperty.PropertyName)
            {
                var adapter = _expandableListView.ExpandableListAdapter as CommonInspectionListAdapter;
                adapter.NotifyDataSetChanged();
            }
            // Toggling caution visibility reloads the adapter, which can change the group count,
            // so every group is expanded again before the refresh.
            if (e.PropertyName == ExpandableListView.IsCautionVisibleProperty.PropertyName)
            {
                UpdateItemsSource();
                var adapter = _expandableListView.ExpandableListAdapter as CommonInspectionListAdapter;
                for (int i = 0; i < adapter.GroupCount; ++i)
                    ExpandGroup(i);

                adapter.NotifyDataSetChanged();
                CautionVisibilityChanged();
            }

        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


        public void ExpandGroup(int groupPos)
        {
            _expandableListView.ExpandGroup(groupPos);
        }
        public void CollapseGroup(int groupPos)
        {
            _expandableListView.CollapseGroup(groupPos);
        }
        /// <summary>
        /// Ignores its argument and collapses the element to zero height.
        /// </summary>
        public void SizeChangeNone(int height)
        {
            Element.MinimumHeightRequest = 0;
            Element.HeightRequest = 0;
            Control.RequestLayout();
        }

        /// <summary>
        /// Copies the reported height into both the minimum and requested height, then asks the
        /// native list to lay out again with it.
        /// </summary>
        public void SizeChange(int height)
        {
            Element.MinimumHeightRequest = height;
            Element.HeightRequest = height;
            Control.RequestLayout();
        }
        /// <summary>
        /// Sends a Photo result for the tapped header; with no Command, or when CanExecute is
        /// false, the tap does nothing.
        /// </summary>
        void TakePictureClick(CommonInspectionHeader item)
        {
            var com = new ExpandableListView.Result(ExpandableListView.Mode.Photo, item);
            var command = Element.Command;
            if (command == null) return;

            if (command.CanExecute(com))
            {
                command.Execute(com);
            }

        }
        void PopupPictureClick(CommonInspectionHeader item)
        {
            var com = new ExpandableListView.Result(ExpandableListView.Mode.PopupPicture, item);
            var command = Element.Command;
            if (command == null) return;

            if (command.CanExecute(com))
            {
                command.Execute(com);
            }

        }

        /// <summary>
        /// Pushes the element's Headers, Items and IsCautionVisible into the adapter together; does
        /// nothing while no element is attached.
        /// </summary>
        private void UpdateItemsSource()
        {
            if (Element == null) return;

            var adapter = _expandableListView.ExpandableListAdapter as CommonInspectionListAdapter;
            adapter.UpdateItems(Element.Headers, Element.Items, Element.IsCautionVisible);
        }

        /// <summary>
        /// Makes the list visible and subscribes SizeChange to the list's size event again.
        /// </summary>
        private void CautionVisibilityChanged()
        {
            if (Element == null) return;

            _expandableListView.Visibility = ViewStates.Visible;
            _expandableListView.SizeChange += SizeChange;
        }
    }
}
