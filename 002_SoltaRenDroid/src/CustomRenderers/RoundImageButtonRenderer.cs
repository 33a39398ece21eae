/*
 * Renders RoundImageButton as a native Android ImageButton. The native button is created once. Its
 * image and background are set when an element attaches, and again when the Image or ButtonColor
 * property changes. The image name is resolved to a drawable resource of this app, and ButtonColor
 * picks one of four background drawables. A click runs the element's Command with its
 * CommandParameter.
 */
using SoltaRen.Controls;
using SoltaRen.Droid;
using SoltaRen.Droid.CustomRenderers;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using System.ComponentModel;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Button = Xamarin.Forms.Button;
using ImageButton = Android.Widget.ImageButton;

[assembly: ExportRenderer(typeof(RoundImageButton), typeof(RoundImageButtonRenderer))]
namespace SoltaRen.Droid.CustomRenderers
{
    public class RoundImageButtonRenderer : ViewRenderer<RoundImageButton, ImageButton>
    {
        public RoundImageButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<RoundImageButton> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                var imageButton = new ImageButton(Context);
                imageButton.Click += OnClicked;
                SetNativeControl(imageButton);
            }
            if(e.NewElement != null)
            {
                UpdateImage();
                UpdateBackground();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == Button.ImageProperty.PropertyName)
            {
                UpdateImage();
            }
            if (e.PropertyName == RoundImageButton.ButtonColorProperty.PropertyName)
            {
                UpdateBackground();
            }
        }

        private void UpdateImage()
        {
            // A null element or an empty image name leaves the current bitmap unchanged.
            string imagePath = ((RoundImageButton)Element)?.Image;
            if (string.IsNullOrEmpty(imagePath)) return;

            // Drawable resources are looked up by name without an extension, so "camera.png"
            // becomes "camera"; only the part before the first dot is kept, so "a.b.png" becomes
            // "a".
            var fileName = imagePath.Split('.')[0];
            var packageName = MainApplication.GetApplicationContext().PackageName;
            var resources = MainApplication.GetApplicationContext().Resources;
            // Looks the name up among the drawable resources of this application's package.
            var resourceId = MainApplication.GetApplicationContext().Resources.GetIdentifier(fileName, "drawable", packageName);

            Bitmap icon = BitmapFactory.DecodeResource(resources, resourceId);

            Control.SetImageBitmap(icon);
        }

        private void UpdateBackground()
        {
            if (Element == null) return;

            int resorce;

            // Any color not listed falls through to the blue drawable, the same as Blue.
            switch (Element.ButtonColor)
            {
                case RoundImageButton.Color.Red:
                    resorce = Resource.Drawable.ImageButton_Red;
                    break;
                case RoundImageButton.Color.Green:
                    resorce = Resource.Drawable.ImageButton_Green;
                    break;
                case RoundImageButton.Color.Blue:
                    resorce = Resource.Drawable.ImageButton_Blue;
                    break;
                case RoundImageButton.Color.Yellow:
                    resorce = Resource.Drawable.ImageButton_Yellow;
                    break;
                default:
                    resorce = Resource.Drawable.ImageButton_Blue;
                    break;


            }


            Control.SetBackgroundResource(resorce);
            // Asks for a redraw so the new background shows straight away.
            Invalidate();
        }

        /// <summary>
        /// With no Command the click is ignored; otherwise CanExecute must allow the parameter
        /// before Execute runs.
        /// </summary>
        private void OnClicked(object sender, System.EventArgs e)
        {
            var command = Element.Command;
            if (command == null) return;

            var commandParameter = Element.CommandParameter;
            if (command.CanExecute(commandParameter))
            {
                command.Execute(commandParameter);
            }
        }
    }
}
