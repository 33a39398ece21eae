/*
 * Builds the part-editing page in code: an image flipper bound to the view model's current part
 * list and selection, with overlaid rotate, edit and condition buttons, followed by class, comment
 * and free-text inputs in a scroll view.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SoltaRen.Base;
using SoltaRen.Models;
using SoltaRen.ViewModels;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using ZXing;
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Controls.Base;
using SoltaRen.Effect;
using SoltaRen.Utils;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DisassemblyPartsEditPage : PageBase
	{
		public const string Name = "DisassemblyPartsEditPage";

		public DisassemblyPartsEditPage()
		{
            InitializeComponent();
		}

        /// <summary>
        /// The scroll view binds its IsEnabled to this flipper's IsScrolling through the
        /// boolInverter converter.
        /// </summary>
        private RemanPartsImageFlipper DisassemblyPartsImageView;

        private void InitializeComponent()
        {
            Resources = new ResourceDictionary
            {
                { "dateTimeToString", new DateTimeToStringConverter() }
            };
            SetValue(ViewModelLocator.AutowireViewModelProperty, (bool?)true);
            IsGestureEnabled = false;
            BackgroundColor = (Color)Application.Current.Resources["ColorWhiteGrey"];
            Title = Localize("PartsEditPage_Title");
            NavigationPage.SetHasBackButton(this, Device.RuntimePlatform == Device.iOS);

            var copyPhotoItem = new ToolbarItem
            {
                Text = Localize("Common_CopyPhoto"),
                Order = ToolbarItemOrder.Secondary
            };
            copyPhotoItem.SetBinding(MenuItem.CommandProperty, "OnToolbarItemClickedCommandAsync");
            copyPhotoItem.SetBinding(MenuItem.CommandParameterProperty, "ParamSave");
            ToolbarItems.Add(copyPhotoItem);

            var deleteItem = new ToolbarItem
            {
                Text = Localize("Common_Delete"),
                Order = ToolbarItemOrder.Secondary
            };
            deleteItem.SetBinding(MenuItem.CommandProperty, "OnToolbarItemClickedCommandAsync");
            deleteItem.SetBinding(MenuItem.CommandParameterProperty, "ParamDelete");
            ToolbarItems.Add(deleteItem);

            DisassemblyPartsImageView = new RemanPartsImageFlipper();
            DisassemblyPartsImageView.StyleId = "DisassemblyPartsImageView";
            DisassemblyPartsImageView.SetBinding(ImageFlipperBase<RemanPartMaster>.ItemsSourceProperty, "CurrentPartsList");
            DisassemblyPartsImageView.SetBinding(ImageFlipperBase<RemanPartMaster>.SelectedItemProperty, "CurrentParts");
            DisassemblyPartsImageView.SetBinding(RemanPartsImageFlipper.InvalidatorProperty, "Invalidator.Value");
            DisassemblyPartsImageView.SetBinding(ImageFlipperBase<RemanPartMaster>.CommandProperty, "OnSelectedItemChangedCommand");
            DisassemblyPartsImageView.SetBinding(RemanPartsImageFlipper.IsScrollingProperty, "IsScrolling.Value", BindingMode.TwoWay);
            AbsoluteLayout.SetLayoutFlags(DisassemblyPartsImageView, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(DisassemblyPartsImageView, new Rectangle(0.5, 0.5, 1d, 1d));

            var scrollView = new ExtScrollView();
            scrollView.SetBinding(VisualElement.IsEnabledProperty, new Binding(
                "IsScrolling",
                converter: (IValueConverter)Application.Current.Resources["boolInverter"],
                source: DisassemblyPartsImageView));

            var stack = new StackLayout { Spacing = 0d };

            var imageLayout = new AbsoluteLayout { BackgroundColor = Color.Black };
            imageLayout.SetDynamicResource(HeightRequestProperty, "CapturePage_ImageHeight");
            imageLayout.Children.Add(DisassemblyPartsImageView);

            var conditionButton = new PartConditionButton();
            conditionButton.SetBinding(PartConditionButton.SelectedIndexProperty, "CurrentParts.StatusIndex");
            conditionButton.SetBinding(AddPicker.SelectedIndexProperty, "CurrentParts.StatusIndex", BindingMode.TwoWay);
            conditionButton.SetValue(AddPicker.TitleProperty, Localize("Common_ProblemType_Title"));
            conditionButton.SetValue(AddPicker.ItemsSourceProperty, PartCondition.DisplayNames);
            conditionButton.SetValue(AddPicker.IsEnabledProperty, true);
            conditionButton.SetDynamicResource(WidthRequestProperty, "Commom_PartsStatusButtonWidth");
            conditionButton.SetDynamicResource(HeightRequestProperty, "Commom_PartsStatusButtonHeight");
            AbsoluteLayout.SetLayoutFlags(conditionButton, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(conditionButton, new Rectangle(0.95, 0.95, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            imageLayout.Children.Add(conditionButton);

            var rotateButton = new RoundImageButton();
            rotateButton.SetValue(Xamarin.Forms.Button.ImageProperty, new FileImageSource { File = "ic_rotate_90_ccw_white.png" });
            rotateButton.SetValue(RoundImageButton.ButtonColorProperty, RoundImageButton.Color.Gray);
            rotateButton.SetBinding(Xamarin.Forms.Button.CommandProperty, "OnRotatePictureClickedCommand");
            rotateButton.SetDynamicResource(WidthRequestProperty, "Common_EditorCircleButtonSize");
            rotateButton.SetDynamicResource(HeightRequestProperty, "Common_EditorCircleButtonSize");
            AbsoluteLayout.SetLayoutFlags(rotateButton, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(rotateButton, new Rectangle(0.1, 0.95, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            imageLayout.Children.Add(rotateButton);

            var editButton = new RoundImageButton();
            editButton.SetValue(Xamarin.Forms.Button.ImageProperty, new FileImageSource { File = "ics_edit_white.png" });
            editButton.SetValue(RoundImageButton.ButtonColorProperty, RoundImageButton.Color.Gray);
            editButton.SetBinding(Xamarin.Forms.Button.CommandProperty, "OnEditPictureClickedCommandAsync");
            editButton.SetDynamicResource(WidthRequestProperty, "Common_EditorCircleButtonSize");
            editButton.SetDynamicResource(HeightRequestProperty, "Common_EditorCircleButtonSize");
            AbsoluteLayout.SetLayoutFlags(editButton, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(editButton, new Rectangle(0.25, 0.95, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            imageLayout.Children.Add(editButton);

            stack.Children.Add(imageLayout);
            stack.Children.Add(CreateSpacer("10DP"));

            var classTypeLabel = new ExtLabel
            {
                Text = Localize("Title_SelectClassType"),
                TextColor = Color.Black,
                VerticalTextAlignment = TextAlignment.Center
            };
            classTypeLabel.SetDynamicResource(Label.FontSizeProperty, "Small");
            AbsoluteLayout.SetLayoutFlags(classTypeLabel, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(classTypeLabel, new Rectangle(0.075, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            stack.Children.Add(classTypeLabel);

            var captureDateLabel = new ExtLabel
            {
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center
            };
            captureDateLabel.SetBinding(Label.TextProperty, new Binding(
                "CurrentParts.CaptureDateTime",
                converter: (IValueConverter)Resources["dateTimeToString"]));
            captureDateLabel.SetDynamicResource(Label.FontSizeProperty, "Small");
            AbsoluteLayout.SetLayoutFlags(captureDateLabel, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(captureDateLabel, new Rectangle(0.9, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            stack.Children.Add(captureDateLabel);

            stack.Children.Add(CreateSpacer("10DP"));

            var classPicker = new ClassPicker
            {
                HorizontalOptions = LayoutOptions.Center,
                LargeTitle = Localize("Title_SelectLargeType"),
                MiddleTitle = Localize("Title_SelectMiddleType")
            };
            classPicker.SetDynamicResource(WidthRequestProperty, "ReportCreatePage_InputWidth");
            classPicker.SetDynamicResource(HeightRequestProperty, "ReportCreatePage_InputHeight");
            classPicker.SetBinding(ClassPicker.ClassCodeProperty, "CurrentParts.ClassCode", BindingMode.TwoWay);
            classPicker.SetDynamicResource(ClassPicker.FontSizeProperty, "Small");
            stack.Children.Add(classPicker);

            stack.Children.Add(CreateSpacer("15DP"));

            var commentPicker = new TitledPicker
            {
                Title = Localize("PartsEdit_Label_Comment"),
                Placeholder = Localize("Title_SelectCommentType"),
                DialogTitle = Localize("DialogTitle_SelectCommentType"),
                Negative = Localize("Common_Cancel")
            };
            commentPicker.SetDynamicResource(HeightRequestProperty, "TitledPickerHeight");
            commentPicker.SetBinding(Controls.Picker.SelectedIndexProperty, "CurrentParts.CommentType");
            commentPicker.SetDynamicResource(TitledPicker.TitleSizeProperty, "Small");
            commentPicker.SetDynamicResource(Controls.Picker.PickerTextSizeProperty, "Small");
            commentPicker.SetValue(Controls.Picker.ItemsSourceProperty, CommentCode.DisplayNames);
            commentPicker.SetValue(Controls.Picker.PickerTypeProperty, Controls.Picker.Type.DialogPicker);
            stack.Children.Add(commentPicker);

            stack.Children.Add(CreateSpacer("15DP"));

            var commentLayout = new StackLayout { Spacing = 0d };
            commentLayout.SetBinding(IsVisibleProperty, "CurrentParts.IsVisibleComment");

            var commentLabel = new ExtLabel
            {
                HorizontalOptions = LayoutOptions.Center,
                Text = Localize("Title_FreeComment"),
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Center
            };
            commentLabel.SetDynamicResource(WidthRequestProperty, "ReportCreatePage_HeadingWidth");
            commentLabel.SetDynamicResource(Label.FontSizeProperty, "Small");
            commentLayout.Children.Add(commentLabel);

            commentLayout.Children.Add(CreateSpacer("10DP"));

            var commentEditor = new ExtEditor
            {
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.Black
            };
            commentEditor.SetDynamicResource(WidthRequestProperty, "ReportCreatePage_InputWidth");
            commentEditor.SetDynamicResource(Editor.FontSizeProperty, "Small");
            commentEditor.SetBinding(Editor.TextProperty, "CurrentParts.Comment");
            var editorHeight = new OnPlatform<double>();
            editorHeight.Platforms.Add(new On { Platform = new List<string> { Device.iOS }, Value = 120d });
            commentEditor.HeightRequest = editorHeight;
            commentLayout.Children.Add(commentEditor);

            commentLayout.Children.Add(CreateSpacer("20DP"));

            stack.Children.Add(commentLayout);

            scrollView.Content = stack;
            Content = scrollView;
        }

        private static BoxView CreateSpacer(string heightKey)
        {
            var spacer = new BoxView();
            // Because this is a dynamic resource, the spacer's height follows later changes to the
            // keyed value.
            spacer.SetDynamicResource(HeightRequestProperty, heightKey);
            return spacer;
        }

        private static string Localize(string key)
        {
            // Calls the Translate markup extension directly with a null service provider.
            return (string)new Translate { Text = key }.ProvideValue(null);
        }
	}
}
