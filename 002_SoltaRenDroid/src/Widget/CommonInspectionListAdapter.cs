/*
 * Feeds an Android expandable list with inspection headers as groups and, under each, the items
 * that share its CoreCode and CheckGroupCode, ordered by CheckItemCode. UpdateItems rebuilds both
 * the header list and the header-to-items dictionary, and every position-based override reads from
 * those two collections. Header and item cells are reused or created in the view methods, and the
 * cells report check changes, text edits and clicks back to this adapter. Edits are written into
 * the stored items before the list is redrawn. Picture button and thumbnail clicks are passed on
 * as the TakePicktureClick and PopupPictureClick events.
 */
namespace SoltaRen.Droid.Widget {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.Views;
    using Android.Widget;
    using SoltaRen.Consts;
    using SoltaRen.Droid.CustomViews;
    using SoltaRen.Droid.Utils;
    using SoltaRen.Models;

    /// <summary>
    /// Groups are CommonInspectionHeader objects and children are CommonInspectionItem objects.
    /// Both reach the Java side wrapped in JavaObjectWrapper.
    /// </summary>
    public class CommonInspectionListAdapter : BaseExpandableListAdapter {

        #region Public

        // Defines an event that happen when ExpandGroup click.
        public delegate void ExpandGroupEvent(int groupPos);

        // Defines an event that happens when CollapseGroup click.
        public delegate void CollapseGroupEvent(int groupPos);

        // Defines an event that happens when TakePict button is clicked.
        public delegate void OnTakePictureClick(CommonInspectionHeader question);

        // Defines an event that happen when PopupPict button is clicked.
        public delegate void OnPopupPictureClick(CommonInspectionHeader question);

        // Defines an event that happens when CollapseGroup is click.
        public event CollapseGroupEvent CollapseGroup;

        // Defines an event that happens when ExpandGroup is click.
        public event ExpandGroupEvent ExpandGroup;

        // Defines an event that happens when TakePict button is clicked.
        public event OnTakePictureClick TakePicktureClick;

        // Defines an event that happen when PopupPict button is clicked.
        public event OnPopupPictureClick PopupPictureClick;

        // Defines headers view.
        public Dictionary<int /*index*/, CommonInspectionHeaderCell /*headerView*/> _headerViews = new Dictionary<int, CommonInspectionHeaderCell>();

        #endregion

        #region Private

        /// <summary>
        /// Stays null until UpdateItems builds it. GroupCount treats null as zero groups, and every
        /// group position is an index into this list.
        /// </summary>
        List<CommonInspectionHeader> _headers = null;

        /// <summary>
        /// Keyed by the header objects held in _headers. UpdateItems adds an entry for each of
        /// them, even when the list of matching items is empty.
        /// </summary>
        Dictionary<CommonInspectionHeader, List<CommonInspectionItem>> _children = new Dictionary<CommonInspectionHeader, List<CommonInspectionItem>>();
        
        Context _context = null;

        ImageLoader _imageLoader = null;
        #endregion

        #region Constructor

        public CommonInspectionListAdapter (Context context) : base() {
            _context = context;
            _imageLoader = new ImageLoader(500);
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Runs the base dispose first. When disposing is false, the adapter's own fields are left
        /// as they are.
        /// </summary>
        protected override void Dispose (bool disposing) {
            base.Dispose(disposing);
            if(disposing) {
                _context = null;
                if(_headers != null) {
                    _headers.Clear();
                }
                _headers = null;

                if(_children != null) {
                    _children.Clear();
                }
                _children = null;
                if(ExpandGroup != null) {
                    ExpandGroup = null;
                }
                if(CollapseGroup != null ) {
                    CollapseGroup = null;
                }
                if (_imageLoader != null) {
                    _imageLoader.Dispose();
                }
            }
        }
        #endregion

        #region Public Method
            
        /// <summary>
        /// If either argument is null, the previous data is kept unchanged. This method does not
        /// call NotifyDataSetChanged, so the list is not redrawn by it.
        /// </summary>
        public void UpdateItems(IList<CommonInspectionHeader> headers, IList<CommonInspectionItem> items, bool isVisiable) {
            if(headers == null || items == null) {
                return;
            }
            
            // The old dictionary entries are cleared so that headers from a previous call are not
            // left behind as keys.
            _children.Clear();
            if(_headers != null) {
                // _headers is always a copy made with ToList, so clearing it never empties the
                // caller's list.
                _headers.Clear();
            }
            _headers = null;
            // When isVisiable is true, every header is kept. When it is false, only headers whose
            // CheckGroupCode is "09" are kept. For example, headers coded "01" and "09" leave just
            // the "09" header.
            if (isVisiable) {
                //To avoid unanticipated change, make another list here.
                _headers = headers.ToList();
                foreach (var header in headers) {
                    // An item that matches no header is dropped. If the same header object appears
                    // twice in the input, Add throws.
                    var temps = items.Where(x => string.Equals(header.CoreCode, x.CoreCode)
                                                 && string.Equals(header.CheckGroupCode, x.CheckGroupCode)).OrderBy(x => x.CheckItemCode);

                    //To avoid unanticipated change, make another list here.
                    _children.Add(header, temps.ToList());
                }
            }
            else {
                _headers = headers.Where(x =>string.Equals(x.CheckGroupCode, "09")).ToList();
                foreach (var header in _headers) {
                    var temps = items.Where(x => string.Equals(header.CoreCode, x.CoreCode)
                                                 && string.Equals(header.CheckGroupCode, x.CheckGroupCode)).OrderBy(x => x.CheckItemCode);

                    //To avoid unanticipated change, make another list here.
                    _children.Add(header, temps.ToList());
                }
            }
        }

        #endregion
        
        #region Override Methods

        public override int GroupCount {
            get {
                if(_headers == null) {
                    return 0;
                }
                return _headers.Count;
            }
        }

        public override bool HasStableIds {
            get {
                return false;
            }
        }
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition) {
            // Throws if either position is out of range. This relies on UpdateItems having given
            // every header a dictionary entry.
            CommonInspectionItem child = _children[_headers[groupPosition]][childPosition];
            // The base adapter returns Java objects, so the item is wrapped. A new wrapper is
            // created on each call.
            return new JavaObjectWrapper<CommonInspectionItem> { Obj = child };
        }

        /// <summary>
        /// Ids are just positions, which matches HasStableIds returning false.
        /// </summary>
        public override long GetChildId(int groupPosition, int childPosition) {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition) {
            return _children[_headers[groupPosition]].Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent) {
            JavaObjectWrapper<CommonInspectionItem> child = GetChild(groupPosition, childPosition) as JavaObjectWrapper<CommonInspectionItem>;

            return GetChildViewCommon(groupPosition, childPosition, child.Obj, convertView);
        }

        View GetChildViewCommon(int groupPosition, int childPosition, CommonInspectionItem item, View convertView) {
            // A recycled view is reused only when it is an item cell. Any other view is replaced
            // by a new cell.
            var view = (convertView as CommonInspectionItemCell) ?? new CommonInspectionItemCell(_context);

            // Handlers are detached before SetItem and reattached after it. This way a reused cell
            // keeps exactly one subscription, and any change SetItem makes while filling the cell
            // is not reported back to the adapter.
            view.OnCheckedChange -= ChildCheckedChange;
            view.OnAfterTextChange -= ChildAfterTextChange;

            view.SetItem(item, groupPosition, childPosition);

            view.OnCheckedChange += ChildCheckedChange;
            view.OnAfterTextChange += ChildAfterTextChange;

            return view;
        }

        public override Java.Lang.Object GetGroup(int groupPosition) {
            return new JavaObjectWrapper<CommonInspectionHeader> { Obj = _headers[groupPosition] };
        }

        public override long GetGroupId(int groupPosition) {
            return groupPosition;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent) {
            JavaObjectWrapper<CommonInspectionHeader> group = GetGroup(groupPosition) as JavaObjectWrapper<CommonInspectionHeader>;

            return GetGroupViewCommon(groupPosition, isExpanded, group.Obj, convertView);
        }

        View GetGroupViewCommon(int groupPosition, bool isExpanded, CommonInspectionHeader item, View convertView) {
            // The same rules as for item cells apply here: reuse only a header cell, and detach
            // the handlers while SetItem fills it.
            var view = (convertView as CommonInspectionHeaderCell) ?? new CommonInspectionHeaderCell(_context);

            view.OnCheckedChange -= GroupCheckedChange;
            view.OnClicked -= Clicked;

            view.SetItem(item, groupPosition, isExpanded);
            // Every header cell shares the adapter's one ImageLoader for thumbnails.
            view.LoadThumbnail(_imageLoader, item.ThumbnailPath);
            view.OnCheckedChange += GroupCheckedChange;
            view.OnClicked += Clicked;

            return view;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition) {
            return true;
        }

        #endregion

        #region Action

        /// <summary>
        /// Raises ExpandGroup whether the group is expanded or not. The event is invoked without a
        /// null check, so it needs a subscriber.
        /// </summary>
        public void GroupClick(int groupPosition, bool isExpanded) {
            ExpandGroup(groupPosition);
        }

        /// <summary>
        /// Nothing is written back to the header. The list is redrawn only when the header has a
        /// dictionary entry.
        /// </summary>
        public void GroupCheckedChange(int groupPosition,int index) {
            PartCondition.CodeAt(index);

            CommonInspectionHeader header = _headers[groupPosition];
            
            List<CommonInspectionItem> children;
            if(!_children.TryGetValue(header, out children)) {
                return;
            }
            NotifyDataSetChanged();
        }

        public void ChildCheckedChange(int groupPosition, int childPosition, bool isOtherCheked, bool check) {
            CommonInspectionHeader header = _headers[groupPosition];

            List<CommonInspectionItem> children;
            if(!_children.TryGetValue(header, out children)) {
                return;
            }

            // The stored item records 1 for checked and 0 for unchecked.
            children[childPosition].State = (check ? 1 : 0);

            // Redrawing makes every visible cell show the stored values again.
            NotifyDataSetChanged();
        }

        public void ChildAfterTextChange(int groupPosition, int childPosition, bool isOtherCheked, string editText) {
            CommonInspectionHeader header = _headers[groupPosition];
            
            List<CommonInspectionItem> children;
            if (!_children.TryGetValue(header, out children)) {
                return;
            }

            // The edited text is kept on the item, so a recycled cell shows it again through
            // SetItem.
            children[childPosition].OtherContent = editText;

            NotifyDataSetChanged();
        }
        /// <summary>
        /// The sender's view id decides which picture event is raised. A sender that is not a View
        /// is ignored.
        /// </summary>
        public void Clicked(int groupPosition, object sender, EventArgs e) {
            var b = sender as View;
            if(b == null) {
                return;
            }
            int viewId = b.Id;
            // A view with any other id is ignored.
            if(viewId == Resource.Id.headerPictureButton) {
                TakePictureClicked(groupPosition);
                return;
            }
            else if(viewId == Resource.Id.headerThumbnail) {
                PopupPictureClicked(groupPosition);
                return;
            }
        }
        private void TakePictureClicked(int groupPosition) {
            // The event is invoked without a null check, so TakePicktureClick needs a subscriber
            // before a picture button is tapped.
            CommonInspectionHeader question = (GetGroup(groupPosition) as JavaObjectWrapper<CommonInspectionHeader>).Obj;
            TakePicktureClick(question);
            return;
        }

        private void PopupPictureClicked(int groupPosition) {
            // The same applies here: PopupPictureClick needs a subscriber before a thumbnail is
            // tapped.
            CommonInspectionHeader question = (GetGroup(groupPosition) as JavaObjectWrapper<CommonInspectionHeader>).Obj;
            PopupPictureClick(question);
            return;
        }

        #region PreDelivery
        public void ChildCheckedChangeDelivery(int groupPosition, int childPosition, bool check) {
            //I don't use the data set feature of expandable list view, because is will cause the expanded state reset.
            CommonInspectionHeader header = _headers[groupPosition];

            List<CommonInspectionItem> children;
            if(!_children.TryGetValue(header, out children)) {
                return;
            }

            CommonInspectionItem chk = children[childPosition];
        }
        #endregion

        #endregion

        /// <summary>
        /// Carries a managed object through the adapter methods typed as Java.Lang.Object.
        /// GetChildView, GetGroupView and the picture handlers unwrap it with an as cast.
        /// </summary>
        public class JavaObjectWrapper<T> : Java.Lang.Object {
            public T Obj { get; set; }
        }
    }
}
