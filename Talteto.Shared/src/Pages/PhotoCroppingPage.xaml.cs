/*
 * Hosts a photo cropper control. Rotate turns the cropper's bitmap a quarter turn and redraws it,
 * and Done publishes the cropped result through the MessagingService under "PictureCropSuccess".
 * The constructor sets a light status bar and the iOS safe area. BitmapExtensions adds a
 * DrawBitmap overload that fits a bitmap into a destination rectangle by fill, uniform,
 * uniform-to-fill or no scaling, then places it by horizontal and vertical alignment.
 */
using System;
using FormsToolkit;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Talteto.Shared.Pages
{
    public partial class PhotoCroppingPage : ContentPage
    {
        #region Instance Fields

        private SKBitmap croppedBitmap;

        #endregion

        #region Instance Fields

        /// <summary>
        /// Null when the platform registers no IStatusBar; the constructor and SetUseSafeArea then
        /// leave the status bar and the status row untouched.
        /// </summary>
        private readonly Interfaces.IStatusBar _statusBar;

        #endregion

        #region Constructors

        public PhotoCroppingPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _statusBar = DependencyService.Get<Interfaces.IStatusBar>();
            if (_statusBar != null)
            {
                _statusBar.HasLightStatusBar = true;
            }

            SetUseSafeArea(true);
        }

        #endregion

        #region Instance Methods

        private void OnDoneButtonClicked(object sender, EventArgs args)
        {
            // The null-conditional sends a null payload to subscribers when the cropper control is
            // absent, instead of throwing.
            MessagingService.Current.SendMessage("PictureCropSuccess", photoCropper?.CroppedBitmap);
        }

        private void OnRotateButtonClicked(object sender, EventArgs args)
        {
            
            // Checking both the control and its bitmap keeps RotateBitmap from reading the size of
            // a null bitmap.
            if(photoCropper != null && photoCropper.Bitmap != null)
            {
                photoCropper.Bitmap = RotateBitmap(photoCropper?.Bitmap, 90);
                // InvalidateSurface asks the canvas to repaint with the newly assigned rotated
                // bitmap.
                photoCropper.InvalidateSurface();
            }
            
        }

        private void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;

            canvas.Clear();

            // BitmapStretch.Uniform scales the bitmap to fit the whole canvas while keeping its
            // aspect ratio, centred by the default alignments.
            canvas.DrawBitmap(croppedBitmap, info.Rect, BitmapStretch.Uniform);
        }

        /// <summary>
        /// Sets UseSafeArea for Page in iOS
        /// </summary>
        /// <param name="useSafeArea"></param>
        protected void SetUseSafeArea(bool useSafeArea)
        {
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), useSafeArea);

            if (_statusBar != null)
            {
                // With the safe area on, iOS already insets the content, so the status row
                // collapses to 0. With it off, the row takes the status bar height to keep content
                // below the bar.
                if (useSafeArea)
                {
                    StatusRowDefinition.Height = 0;
                }
                else
                {
                    StatusRowDefinition.Height = _statusBar.StatusbarHeight;
                }
            }
        }

        /// <summary>
        /// Returns a new bitmap and leaves the source unchanged. For a 400x300 source and the
        /// default 90 degrees, the result is 300x400. The origin moves to x=300 and the clockwise
        /// rotation maps source point (x,y) to (300-y, x), so the image fills 0..300 by 0..400.
        /// </summary>
        public static SKBitmap RotateBitmap(SKBitmap bitmap, int degrees = 90)
        {
            // Create a new bitmap with the dimensions of the original with its height & width swapped
            var rotatedBitmap = new SKBitmap(bitmap.Height, bitmap.Width);
            
            using (var canvas = new SKCanvas(rotatedBitmap))
            {
                // Rotate the bitmap by translating it over to the right so the image is "pivoted" off of the edge and then rotating & drawing the original bitmap.
                canvas.Translate(rotatedBitmap.Width, 0);
                canvas.RotateDegrees(degrees);
                canvas.DrawBitmap(bitmap, 0, 0);
            }

            return rotatedBitmap;
        }

        #endregion
    }

    internal static class BitmapExtensions
    {
        /// <summary>
        /// Fill stretches the bitmap over the whole destination. The other modes compute one scale
        /// for both axes so the aspect ratio is kept, then position the scaled size with
        /// CalculateDisplayRect.
        /// </summary>
        public static void DrawBitmap(this SKCanvas canvas, SKBitmap bitmap, SKRect dest, BitmapStretch stretch, BitmapAlignment horizontal = BitmapAlignment.Center, BitmapAlignment vertical = BitmapAlignment.Center, SKPaint paint = null)
        {
            if (stretch == BitmapStretch.Fill)
            {
                canvas.DrawBitmap(bitmap, dest, paint);
            }
            else
            {
                float scale = 1;

                switch (stretch)
                {
                    case BitmapStretch.Uniform:
                        // Uniform takes the smaller ratio so the whole bitmap fits: a 200x100
                        // bitmap in a 100x100 rect gives min(0.5, 1) = 0.5 and is drawn as 100x50.
                        scale = (float)Math.Min(dest.Width / bitmap.Width, dest.Height / bitmap.Height);
                        break;
                    case BitmapStretch.UniformToFill:
                        // UniformToFill takes the larger ratio so the bitmap covers the rect and
                        // overflows on one axis: the same case gives 1 and is drawn as 200x100.
                        scale = (float)Math.Max(dest.Width / bitmap.Width, dest.Height / bitmap.Height);
                        break;
                    // None and any unlisted mode keep scale 1, drawing at the bitmap's pixel size.
                    case BitmapStretch.None:
                        break;
                    default:
                        break;
                }

                SKRect displayRect = CalculateDisplayRect(dest, scale * bitmap.Width, scale * bitmap.Height, horizontal, vertical);

                canvas.DrawBitmap(bitmap, displayRect, paint);
            }
        }

        /// <summary>
        /// Offsets are computed relative to dest and then shifted by its top-left corner.
        /// Continuing the uniform example centred in a rect at (0,0): x = (100-100)/2 = 0 and y =
        /// (100-50)/2 = 25, giving the rect 0,25,100,75. A bitmap larger than dest gives negative
        /// offsets, which centres the overflow.
        /// </summary>
        private static SKRect CalculateDisplayRect(SKRect dest, float bmpWidth, float bmpHeight, BitmapAlignment horizontal, BitmapAlignment vertical)
        {
            float x = 0;
            float y = 0;

            switch (horizontal)
            {
                case BitmapAlignment.Center:
                    x = (dest.Width - bmpWidth) / 2;
                    break;
                case BitmapAlignment.End:
                    x = dest.Width - bmpWidth;
                    break;
                case BitmapAlignment.Start:
                default:
                    break;
            }

            switch (vertical)
            {
                case BitmapAlignment.Center:
                    y = (dest.Height - bmpHeight) / 2;
                    break;
                case BitmapAlignment.End:
                    y = dest.Height - bmpHeight;
                    break;
                case BitmapAlignment.Start:
                default:
                    break;
            }

            x += dest.Left;
            y += dest.Top;

            return new SKRect(x, y, x + bmpWidth, y + bmpHeight);
        }
    }
}
