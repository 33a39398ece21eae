/*
 * Builds the capture page in code: a rotatable photo with condition, rotate and edit buttons
 * overlaid, a capture button, class and comment pickers, and a comment editor, all bound to the
 * auto-wired view model.
 */
using SoltaRen.Base;
using SoltaRen.ViewModels;
using System;
using SoltaRen.Controls;
using SoltaRen.Utils;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Client.Result;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisassemblyCapturePage : PageBase
    {
        public const string Name = "DisassemblyCapturePage";
        public DisassemblyCapturePage()
        {
            InitializeComponent();
        }

        private static string Localize(string key)
        {
            // Gets a translated string outside XAML by calling the Translate markup extension
            // directly, with no service provider.
            return (string)((IMarkupExtension)new Translate { Text = key }).ProvideValue(null);
        }

        private void InitializeComponent()
        {
            var dateTimeToString = new DateTimeToStringConverter();
            Resources = new ResourceDictionary();
            Resources.Add("dateTimeToString", dateTimeToString);

            SetValue(ViewModelLocator.AutowireViewModelProperty, true);
            IsGestureEnabled = false;
            BackgroundColor = (Color)Application.Current.Resources["ColorWhiteGrey"];
            Title = Localize("PartsEditPage_Title");
            NavigationPage.SetHasBackButton(this, Device.RuntimePlatform == Device.iOS);

            // Photo area
            var imageView = new RotatableImageView();
            imageView.BackgroundColor = Color.Black;
            imageView.SetBinding(RotatableImageView.ImagePathProperty, new Binding("CurrentPath.Value"));
            imageView.SetBinding(RotatableImageView.RotateDegreesProperty, new Binding("CurrentRotateDegrees.Value"));
            imageView.SetBinding(RotatableImageView.InvalidatorProperty, new Binding("Invalidator.Value"));
            imageView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsImageControlEnabled"));
            AbsoluteLayout.SetLayoutFlags(imageView, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(imageView, new Rectangle(0.5, 0.5, 1d, 1d));

            var conditionButton = new PartConditionButton();
            conditionButton.SetBinding(PartConditionButton.SelectedIndexProperty, new Binding("CurrentParts.Value.StatusIndex"));
            conditionButton.SetBinding(Effect.AddPicker.SelectedIndexProperty, new Binding("CurrentParts.Value.StatusIndex", BindingMode.TwoWay));
            conditionButton.SetValue(Effect.AddPicker.TitleProperty, Localize("Common_ProblemType_Title"));
            conditionButton.SetValue(Effect.AddPicker.ItemsSourceProperty, Consts.PartCondition.DisplayNames);
            conditionButton.SetValue(Effect.AddPicker.IsEnabledProperty, true);
            conditionButton.SetDynamicResource(VisualElement.WidthRequestProperty, "Commom_PartsStatusButtonWidth");
            conditionButton.SetDynamicResource(VisualElement.HeightRequestProperty, "Commom_PartsStatusButtonHeight");
            AbsoluteLayout.SetLayoutFlags(conditionButton, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(conditionButton, new Rectangle(0.95, 0.95, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            conditionButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsAnyControlEnabled"));

            var rotateLeftButton = new RoundImageButton();
            rotateLeftButton.Image = "ic_rotate_90_ccw_white.png";
            rotateLeftButton.SetValue(RoundImageButton.ButtonColorProperty, RoundImageButton.Color.Gray);
            rotateLeftButton.SetBinding(Button.CommandProperty, new Binding("OnRotateLeftClickedCommndAsync"));
            rotateLeftButton.SetDynamicResource(VisualElement.WidthRequestProperty, "Common_EditorCircleButtonSize");
            rotateLeftButton.SetDynamicResource(VisualElement.HeightRequestProperty, "Common_EditorCircleButtonSize");
            AbsoluteLayout.SetLayoutFlags(rotateLeftButton, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(rotateLeftButton, new Rectangle(0.1, 0.95, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            rotateLeftButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsAnyControlEnabled"));

            var editPictureButton = new RoundImageButton();
            editPictureButton.Image = "ics_edit_white.png";
            editPictureButton.SetValue(RoundImageButton.ButtonColorProperty, RoundImageButton.Color.Gray);
            editPictureButton.SetBinding(Button.CommandProperty, new Binding("OnEditPictureClickedCommndAsync"));
            editPictureButton.SetDynamicResource(VisualElement.WidthRequestProperty, "Common_EditorCircleButtonSize");
            editPictureButton.SetDynamicResource(VisualElement.HeightRequestProperty, "Common_EditorCircleButtonSize");
            AbsoluteLayout.SetLayoutFlags(editPictureButton, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(editPictureButton, new Rectangle(0.25, 0.95, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            editPictureButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsAnyControlEnabled"));

            var imageArea = new AbsoluteLayout();
            imageArea.SetDynamicResource(VisualElement.HeightRequestProperty, "CapturePage_ImageHeight");
            imageArea.Children.Add(imageView);
            imageArea.Children.Add(conditionButton);
            imageArea.Children.Add(rotateLeftButton);
            imageArea.Children.Add(editPictureButton);

            var imageSpacer = new BoxView();
            imageSpacer.SetDynamicResource(VisualElement.HeightRequestProperty, "Common_EditorCircleButtonSize");

            // Class title and capture date
            var classTitleLabel = new ExtLabel();
            classTitleLabel.Text = Localize("Title_SelectClassType");
            classTitleLabel.TextColor = Color.Black;
            classTitleLabel.VerticalTextAlignment = TextAlignment.Center;
            classTitleLabel.SetDynamicResource(Label.FontSizeProperty, "Small");
            AbsoluteLayout.SetLayoutFlags(classTitleLabel, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(classTitleLabel, new Rectangle(0.075, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var captureDateLabel = new ExtLabel();
            captureDateLabel.SetBinding(Label.TextProperty, new Binding("CurrentParts.Value.CaptureDateTime", converter: dateTimeToString));
            captureDateLabel.TextColor = Color.Black;
            captureDateLabel.SetDynamicResource(Label.FontSizeProperty, "Small");
            captureDateLabel.HorizontalTextAlignment = TextAlignment.End;
            captureDateLabel.VerticalTextAlignment = TextAlignment.Center;
            AbsoluteLayout.SetLayoutFlags(captureDateLabel, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(captureDateLabel, new Rectangle(0.9, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            var headerArea = new AbsoluteLayout();
            headerArea.Children.Add(classTitleLabel);
            headerArea.Children.Add(captureDateLabel);

            var photoStack = new StackLayout();
            photoStack.Spacing = 0d;
            photoStack.SetDynamicResource(VisualElement.WidthRequestProperty, "DisplayWidth");
            photoStack.Children.Add(imageArea);
            photoStack.Children.Add(imageSpacer);
            photoStack.Children.Add(headerArea);

            var captureButton = new RoundImageButton();
            captureButton.SetDynamicResource(VisualElement.WidthRequestProperty, "CapturePage_CaptureButtonSize");
            captureButton.SetDynamicResource(VisualElement.HeightRequestProperty, "CapturePage_CaptureButtonSize");
            captureButton.Image = "ic_photo_camera_white.png";
            captureButton.SetValue(RoundImageButton.ButtonColorProperty, RoundImageButton.Color.Red);
            captureButton.SetBinding(Button.CommandProperty, new Binding("OnCaptureClickedCommndAsync"));
            AbsoluteLayout.SetLayoutFlags(captureButton, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(captureButton, new Rectangle(0.5, 0.95, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            captureButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsAnyControlEnabled"));

            var captureArea = new AbsoluteLayout();
            captureArea.Children.Add(photoStack);
            captureArea.Children.Add(captureButton);

            var captureSpacer = new BoxView();
            captureSpacer.SetDynamicResource(VisualElement.HeightRequestProperty, "15DP");

            // Class selection
            var classPicker = new ClassPicker();
            classPicker.SetDynamicResource(VisualElement.WidthRequestProperty, "ReportCreatePage_InputWidth");
            classPicker.SetDynamicResource(VisualElement.HeightRequestProperty, "ReportCreatePage_InputHeight");
            classPicker.HorizontalOptions = LayoutOptions.Center;
            classPicker.SetBinding(ClassPicker.ClassCodeProperty, new Binding("CurrentParts.Value.ClassCode", BindingMode.TwoWay));
            classPicker.SetDynamicResource(ClassPicker.FontSizeProperty, "Small");
            classPicker.LargeTitle = Localize("Title_SelectLargeType");
            classPicker.MiddleTitle = Localize("Title_SelectMiddleType");

            var classSpacer = new BoxView();
            classSpacer.SetDynamicResource(VisualElement.HeightRequestProperty, "15DP");

            // Comment type selection
            var commentTypePicker = new TitledPicker();
            commentTypePicker.SetDynamicResource(VisualElement.HeightRequestProperty, "TitledPickerHeight");
            commentTypePicker.SetBinding(Controls.Picker.SelectedIndexProperty, new Binding("CurrentParts.Value.CommentType"));
            commentTypePicker.Title = Localize("PartsEdit_Label_Comment");
            commentTypePicker.SetDynamicResource(TitledPicker.TitleSizeProperty, "Small");
            commentTypePicker.SetDynamicResource(Controls.Picker.PickerTextSizeProperty, "Small");
            commentTypePicker.Placeholder = Localize("Title_SelectCommentType");
            commentTypePicker.DialogTitle = Localize("DialogTitle_SelectCommentType");
            commentTypePicker.Negative = Localize("Common_Cancel");
            commentTypePicker.SetValue(Controls.Picker.ItemsSourceProperty, Consts.CommentCode.DisplayNames);
            commentTypePicker.SetValue(Controls.Picker.PickerTypeProperty, Controls.Picker.Type.DialogPicker);

            var commentTypeSpacer = new BoxView();
            commentTypeSpacer.SetDynamicResource(VisualElement.HeightRequestProperty, "15DP");

            // Free comment
            var freeCommentLabel = new ExtLabel();
            freeCommentLabel.SetDynamicResource(VisualElement.WidthRequestProperty, "ReportCreatePage_HeadingWidth");
            freeCommentLabel.HorizontalOptions = LayoutOptions.Center;
            freeCommentLabel.Text = Localize("Title_FreeComment");
            freeCommentLabel.TextColor = Color.Black;
            freeCommentLabel.FontAttributes = FontAttributes.Bold;
            freeCommentLabel.VerticalTextAlignment = TextAlignment.Center;
            freeCommentLabel.SetDynamicResource(Label.FontSizeProperty, "Small");

            var freeCommentSpacer = new BoxView();
            freeCommentSpacer.SetDynamicResource(VisualElement.HeightRequestProperty, "10DP");

            var commentEditor = new ExtEditor();
            commentEditor.SetDynamicResource(VisualElement.WidthRequestProperty, "ReportCreatePage_InputWidth");
            commentEditor.HorizontalOptions = LayoutOptions.Center;
            commentEditor.SetDynamicResource(Editor.FontSizeProperty, "Small");
            commentEditor.SetBinding(Editor.TextProperty, new Binding("CurrentParts.Value.Comment"));
            commentEditor.TextColor = Color.Black;
            commentEditor.HeightRequest = Device.RuntimePlatform == Device.iOS ? 120d : 0d;

            var bottomSpacer = new BoxView();
            bottomSpacer.SetDynamicResource(VisualElement.HeightRequestProperty, "20DP");

            var commentStack = new StackLayout();
            commentStack.Spacing = 0d;
            commentStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurrentParts.Value.IsVisibleComment"));
            commentStack.Children.Add(freeCommentLabel);
            commentStack.Children.Add(freeCommentSpacer);
            commentStack.Children.Add(commentEditor);
            commentStack.Children.Add(bottomSpacer);

            var mainStack = new StackLayout();
            mainStack.Spacing = 0d;
            mainStack.Children.Add(captureArea);
            mainStack.Children.Add(captureSpacer);
            mainStack.Children.Add(classPicker);
            mainStack.Children.Add(classSpacer);
            mainStack.Children.Add(commentTypePicker);
            mainStack.Children.Add(commentTypeSpacer);
            mainStack.Children.Add(commentStack);

            var scrollView = new ScrollView();
            scrollView.Content = mainStack;

            Content = scrollView;
        }
    }
}
