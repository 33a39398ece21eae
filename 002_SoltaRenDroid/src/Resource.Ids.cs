// The ids of the resources 002 uses (the generated designer beside this file holds only Styleable and Xml).
namespace SoltaRen.Droid
{
	public partial class Resource
	{
		public partial class Animation
		{
			/// <summary>
			/// Each constant is a compile-time const, so any assembly that uses it keeps the number
			/// itself rather than a reference to this field. If the built resource table gives a
			/// resource a different id, every such use must be rebuilt after the value here is
			/// changed to match. These two animations share the 0x7F01 high half and differ only in
			/// the low half.
			/// </summary>
			public const int appear_anim = 0x7F010000;
			public const int disappear_anim = 0x7F010001;
		}
		public partial class Drawable
		{
			/// <summary>
			/// The eleven drawables share the 0x7F07 high half, with low halves counting from
			/// 0x0000 to 0x000A in the order listed. Each value has to equal the id the built
			/// resources give the drawable of that name.
			/// </summary>
			public const int Editor = 0x7F070000;
			public const int EntryBackground = 0x7F070001;
			public const int ImageButton_Blue = 0x7F070002;
			public const int ImageButton_Green = 0x7F070003;
			public const int ImageButton_Red = 0x7F070004;
			public const int ImageButton_Yellow = 0x7F070005;
			public const int selectable = 0x7F070006;
			public const int square_button_bg_blue = 0x7F070007;
			public const int square_button_bg_green = 0x7F070008;
			public const int square_button_bg_orange = 0x7F070009;
			public const int square_button_bg_purple = 0x7F07000A;
		}
		public partial class Id
		{
			/// <summary>
			/// View ids share the 0x7F08 high half. Every name needs its own value: if two names
			/// held the same number, a lookup by one would find whatever the other one names.
			/// </summary>
			public const int address = 0x7F080000;
			public const int cells_customer_code_and_name = 0x7F080001;
			public const int cells_hour_meter = 0x7F080002;
			public const int cells_model_code_and_name = 0x7F080003;
			public const int cells_pin = 0x7F080004;
			public const int cells_serial_number = 0x7F080005;
			/// <summary>
			/// check_box (0x7F080006) and checkbox (0x7F080007) are separate ids. Code must use the
			/// spelling the layout declares, because the other spelling matches a different
			/// element.
			/// </summary>
			public const int check_box = 0x7F080006;
			public const int checkbox = 0x7F080007;
			public const int clear = 0x7F080008;
			public const int closeButton = 0x7F080009;
			public const int comment = 0x7F08000A;
			public const int customerCodeAndName = 0x7F08000B;
			public const int distance = 0x7F08000C;
			public const int edit_text = 0x7F08000D;
			public const int entry = 0x7F08000E;
			/// <summary>
			/// et_primary and etPrimary are likewise two ids with different values. Mixing the two
			/// spellings looks for the wrong element.
			/// </summary>
			public const int et_primary = 0x7F08000F;
			public const int etPrimary = 0x7F080010;
			public const int etSecondary = 0x7F080011;
			public const int floor = 0x7F080012;
			public const int headerPictureButton = 0x7F080168;
			public const int headerThumbnail = 0x7F080178;
			public const int headerThumbnailCount = 0x7F080015;
			public const int headerTitle = 0x7F080016;
			public const int ib_clear = 0x7F080017;
			public const int icon = 0x7F080018;
			public const int imageview = 0x7F080019;
			public const int imgbutton = 0x7F08001A;
			public const int inspection_bg = 0x7F08001B;
			public const int inspection_delete = 0x7F08001C;
			public const int inspection_edit = 0x7F08001D;
			public const int inspection_left = 0x7F08001E;
			public const int inspection_main_button = 0x7F08001F;
			public const int inspection_right = 0x7F080020;
			public const int inspection_rotation = 0x7F080021;
			public const int item_cell = 0x7F080022;
			public const int label1 = 0x7F080023;
			public const int label2 = 0x7F080024;
			public const int label3 = 0x7F080025;
			public const int label4 = 0x7F080026;
			public const int label5 = 0x7F080027;
			public const int LargeClassCode = 0x7F080028;
			public const int LargeImage = 0x7F080029;
			public const int LargeParent = 0x7F08002A;
			public const int mapGoButton = 0x7F08002B;
			public const int menubtn_button = 0x7F08002C;
			public const int menubtn_icon = 0x7F08002D;
			public const int menubtn_text = 0x7F08002E;
			public const int MiddleClassCode = 0x7F08002F;
			public const int MiddleImage = 0x7F080030;
			public const int MiddleParent = 0x7F080031;
			public const int modelCodeAndName = 0x7F080032;
			public const int nativeCommonReportListCellLayoutView = 0x7F080033;
			public const int numberPicker1 = 0x7F080034;
			public const int numberPicker2 = 0x7F080035;
			public const int numberPicker3 = 0x7F080036;
			public const int otherManufacturerButton = 0x7F080037;
			public const int part_condition_icon = 0x7F080038;
			public const int Picker_Image = 0x7F080039;
			public const int Picker_Value = 0x7F08003A;
			public const int Picker_Wrapper = 0x7F08003B;
			public const int popupimage = 0x7F08003C;
			public const int ProductListCell = 0x7F08003D;
			public const int progressbar = 0x7F08003E;
			public const int rangebar = 0x7F08003F;
			public const int report_base = 0x7F080040;
			public const int rl_wrapper = 0x7F080041;
			public const int searchButton = 0x7F080042;
			public const int Setting_Title = 0x7F080043;
			public const int sp_left_top = 0x7F080044;
			public const int sp_lt = 0x7F080045;
			public const int sp_rb = 0x7F080046;
			public const int sp_right_bottom = 0x7F080047;
			public const int spaceLT = 0x7F080048;
			public const int spaceRB = 0x7F080049;
			public const int spLT = 0x7F08004A;
			public const int spRB = 0x7F08004B;
			public const int sub = 0x7F08004C;
			public const int switchControl = 0x7F08004D;
			public const int text = 0x7F08004E;
			public const int textView = 0x7F08004F;
			public const int title = 0x7F080050;
			/// <summary>
			/// The snake_case names here (tv_primary, tv_sub, tv_title) and the camelCase tvSub and
			/// tvTitle further down are separate ids, each with its own value.
			/// </summary>
			public const int tv_primary = 0x7F080051;
			public const int tv_sub = 0x7F080052;
			public const int tv_title = 0x7F080053;
			public const int tvMenuHeader = 0x7F080054;
			public const int tvSub = 0x7F080055;
			public const int tvTitle = 0x7F080056;
			public const int update = 0x7F080057;
			public const int value = 0x7F080058;
			public const int value_selector = 0x7F080059;
			/// <summary>
			/// Wrapper and wrapper differ only in case. C# names are case-sensitive, so both
			/// compile as distinct members, with 0x7F08005A and 0x7F08005B as their values.
			/// </summary>
			public const int Wrapper = 0x7F08005A;
			public const int wrapper = 0x7F08005B;
			/// <summary>
			/// The last three ids continue the numbering after wrapper (0x7F08005C to 0x7F08005E)
			/// instead of sorting by name. Where a member sits in this class does not change its
			/// value, so order only matters for reading.
			/// </summary>
			public const int inspection_dial = 0x7F08005C;
			public const int inspection_shot_button = 0x7F08005D;
			public const int inspection_check_button = 0x7F08005E;
		}
		public partial class Layout
		{
			/// <summary>
			/// Layout ids share the 0x7F0B high half. The forty layouts count from 0x7F0B0000
			/// (CellMachineSearch) to 0x7F0B0027 (view_titled_picker) in the order listed. Each
			/// must equal the built id of the layout file with that name.
			/// </summary>
			public const int CellMachineSearch = 0x7F0B0000;
			public const int CellSpecialInspectionReport = 0x7F0B0001;
			public const int ClassPicker = 0x7F0B0002;
			public const int CommonInspectionItemCell = 0x7F0B0003;
			public const int DatePickerView = 0x7F0B0004;
			public const int DialogPickerTest = 0x7F0B0005;
			public const int ExtFooter = 0x7F0B0006;
			public const int gallery_popup = 0x7F0B0007;
			public const int GalleryAdapterView = 0x7F0B0008;
			public const int IconLabel = 0x7F0B0009;
			public const int inspection_mode_selector = 0x7F0B000A;
			public const int InspectionImageFlipper = 0x7F0B000B;
			public const int InstallationInspectionReportCell = 0x7F0B000C;
			public const int LayoutCommonInspectionHeader = 0x7F0B000D;
			public const int LocationSearchCell = 0x7F0B000E;
			public const int menubtn_layout = 0x7F0B000F;
			public const int MenuHeader = 0x7F0B0010;
			public const int native_checkbox = 0x7F0B0011;
			public const int native_checkbox_no_border = 0x7F0B0012;
			public const int native_disassembly_report_cell = 0x7F0B0013;
			public const int NativeCommonReportListCell = 0x7F0B0014;
			public const int NativeMachineSearchFooter = 0x7F0B0015;
			public const int NativeSettingHomePositionControl = 0x7F0B0016;
			public const int NativeSettingSwitchControl = 0x7F0B0017;
			public const int NativeSortButton = 0x7F0B0018;
			public const int NativeTitledCheckBox = 0x7F0B0019;
			public const int NativeWheelPickerControl = 0x7F0B001A;
			public const int part_condition_selection_view = 0x7F0B001B;
			public const int Progressbar = 0x7F0B001C;
			public const int select_dialog_item_material = 0x7F0B001D;
			public const int setting_picker = 0x7F0B001E;
			public const int SettingDistanceSlider = 0x7F0B001F;
			public const int tabs = 0x7F0B0020;
			public const int text_empty = 0x7F0B0021;
			public const int TitledEntry = 0x7F0B0022;
			public const int TitledTwinAutoCompleteEntry = 0x7F0B0023;
			public const int toolbar = 0x7F0B0024;
			public const int view_titled_autocomplete_entry = 0x7F0B0025;
			public const int view_titled_label = 0x7F0B0026;
			public const int view_titled_picker = 0x7F0B0027;
		}
		public partial class Styleable
		{
			/// <summary>
			/// Unlike the consts above, these are mutable static int[] fields declared without an
			/// initializer. Each one starts null and stays null until something assigns it, so
			/// indexing one before then throws NullReferenceException.
			/// </summary>
			public static int[]
				ActionBar, ActionBarLayout, ActionMenuItemView, ActionMenuView, ActionMode, ActivityChooserView,
				AlertDialog, AnimatedStateListDrawableCompat, AnimatedStateListDrawableItem, AnimatedStateListDrawableTransition, AppBarLayout, AppBarLayoutStates,
				AppBarLayout_Layout, AppCompatImageView, AppCompatSeekBar, AppCompatTextHelper, AppCompatTextView, AppCompatTheme,
				BottomAppBar, BottomNavigationView, BottomSheetBehavior_Layout, ButtonBarLayout, Capability, CardView,
				Chip, ChipGroup, CollapsingToolbarLayout, CollapsingToolbarLayout_Layout, ColorStateListItem, CompoundButton,
				CoordinatorLayout, CoordinatorLayout_Layout, DesignTheme, DrawerArrowToggle, DrawerLayout, FloatingActionButton,
				FloatingActionButton_Behavior_Layout, FlowLayout, FontFamily, FontFamilyFont, ForegroundLinearLayout, Fragment,
				FragmentContainerView, GradientColor, GradientColorItem, LinearLayoutCompat, LinearLayoutCompat_Layout, ListPopupWindow,
				LoadingImageView, MapAttrs, MaterialButton, MaterialCardView, MaterialComponentsTheme, MediaRouteButton,
				MenuGroup, MenuItem, MenuView, NavigationView, PopupWindow, PopupWindowBackgroundState,
				RecycleListView, RecyclerView, ScrimInsetsFrameLayout, ScrollingViewBehavior_Layout, SearchView, SignInButton,
				Snackbar, SnackbarLayout, Spinner, StateListDrawable, StateListDrawableItem, SwitchCompat,
				TabItem, TabLayout, TextAppearance, TextInputLayout, ThemeEnforcement, Toolbar,
				View, ViewBackgroundHelper, ViewStubCompat;
		}
	}
}
