/*
 * Shows a bitmap scaled to fit the view and cuts the square copy on request. Setting Bitmap
 * repaints the view through its property-changed callback. CroppedBitmap reads the same Bitmap and
 * builds a new copy on every read, so the preview always shows the whole image and only the copy
 * is cropped.
 */
using System;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Talteto.Shared.Pages;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    /// <summary>
    /// The cropper of PhotoCroppingPage: shows Bitmap and crops it to the largest centred square,
    /// the shape of a profile photo.
    /// </summary>
    public class PhotoCropperView : SKCanvasView
    {
        public static readonly BindableProperty BitmapProperty = BindableProperty.Create(nameof(Bitmap), typeof(SKBitmap), typeof(PhotoCropperView), propertyChanged: (b, o, n) => ((PhotoCropperView)b).InvalidateSurface());

        public SKBitmap Bitmap
        {
            get => (SKBitmap)GetValue(BitmapProperty);
            set => SetValue(BitmapProperty, value);
        }

        public SKBitmap CroppedBitmap
        {
            get
            {
                if (Bitmap == null)
                    return null;

                // The side is the shorter edge, and half the surplus is trimmed from each end of
                // the longer one: a 400×300 bitmap gives side 300, left 50, top 0. Each read
                // allocates a new SKBitmap for the caller.
                var side = Math.Min(Bitmap.Width, Bitmap.Height);
                var cropped = new SKBitmap(side, side);
                using (var canvas = new SKCanvas(cropped))
                {
                    var left = (Bitmap.Width - side) / 2;
                    var top = (Bitmap.Height - side) / 2;
                    canvas.DrawBitmap(Bitmap, new SKRect(left, top, left + side, top + side), new SKRect(0, 0, side, side));
                }

                return cropped;
            }
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            e.Surface.Canvas.Clear();
            if (Bitmap != null)
                e.Surface.Canvas.DrawBitmap(Bitmap, e.Info.Rect, BitmapStretch.Uniform);
            base.OnPaintSurface(e);
        }
    }
}
