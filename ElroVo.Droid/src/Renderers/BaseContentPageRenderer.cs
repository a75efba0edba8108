/*
 * Android page renderer for BaseContentPage that paints an optional diagonal two-color gradient
 * behind the page and, when the page's DebugMode is on, tints every layout and view in its content
 * tree with a random background color. OnElementChanged copies the start and end colors from the
 * page, and DispatchDraw reads them on every draw. Both OnElementChanged and the DebugMode
 * property handler create a new _randomGen before walking the tree through IterateChildren.
 * Failures in setup or tinting are passed to the error-reporting service instead of escaping.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Talteto.Shared.Services.Interfaces;
using ElroVo.Droid;
using ElroVo.Droid.Renderers;
using ElroVo.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

[assembly: ExportRenderer(typeof(BaseContentPage), typeof(BaseContentPageRenderer))]
namespace ElroVo.Droid.Renderers
{
    public class BaseContentPageRenderer : PageRenderer
    {
        /// <summary>
        /// Resolved once when the type initializes and shared by every renderer instance.
        /// </summary>
        private static readonly IErrorReportingService _errorReportingService = AppContainer.Resolve<IErrorReportingService>();

        /// <summary>
        /// Set at the start of each debug tinting pass; GetRandomColor needs a pass to have
        /// started.
        /// </summary>
        Random _randomGen;

        public BaseContentPageRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Copied from the page in OnElementChanged; the gradient is drawn only when both colors
        /// are non-null.
        /// </summary>
        Color? StartColor { get; set; }
        Color? EndColor { get; set; }

        protected override void DispatchDraw(Canvas canvas)
        {
            if (StartColor != null && EndColor != null)
            {
                // The gradient line runs from (0, 2×Height) to (2×Width, 0), so a 100×200 view
                // shows only part of a line from (0,400) to (200,0); Clamp extends the end colors
                // beyond those points.
                var gradient = new LinearGradient(0, Height * 2, Width * 2, 0, StartColor.Value.ToAndroid(), EndColor.Value.ToAndroid(), Shader.TileMode.Clamp);
                var paint = new Paint
                {
                    Dither = true,
                };
                paint.SetShader(gradient);
                canvas.DrawPaint(paint);
            }


            // Painting the gradient before the base call keeps the page's children drawn on top of
            // it.
            base.DispatchDraw(canvas);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);

            // Setup runs only when a page is first attached; element swaps and detaches skip it,
            // so the colors from the first page stay.
            if (e.OldElement != null || Element == null)
                return;

            try
            {
                var bcp = e.NewElement as BaseContentPage;
                StartColor = bcp.StartColor;
                EndColor = bcp.EndColor;

                // Tinting has its own try, so a failure there is reported without undoing the
                // colors already copied above.
                if(bcp.DebugMode)
                {

                    try
                    {
                        _randomGen = new Random();
                        IterateChildren(bcp.Content);

                    }
                    catch(Exception exc)
                    {
                        _errorReportingService.ReportError(exc);
                    }


                }
            }
            catch (Exception exc)
            {
                _errorReportingService.ReportError(exc);
            }

        }


        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            var bcp = sender as BaseContentPage;

            // Each change of DebugMode to true re-tints the whole tree with fresh random colors;
            // turning it off leaves the current colors in place.
            if (e.PropertyName == BaseContentPage.DebugModeProperty.PropertyName && bcp.DebugMode)
            {

                try
                {
                    _randomGen = new Random();
                    IterateChildren(bcp.Content);

                }
                catch(Exception exc)
                {
                    _errorReportingService.ReportError(exc);
                }

            }
        }

        public Color GetRandomColor()
        {
            // Random.Next's upper bound is exclusive, so each channel falls between 0 and 254.
            Color newColor = Color.FromRgb((byte)_randomGen.Next(0, 255), (byte)_randomGen.Next(0, 255), (byte)_randomGen.Next(0, 255));
            return newColor;
        }

        private void IterateChildren(Element content)
        {
            // Layouts are tinted and then recursed into, other views are tinted as leaves, and
            // elements that are neither are skipped; IsSubclassOf needs a strict subtype, so an
            // element whose type is exactly Layout or View is not tinted.
            if (content.GetType().IsSubclassOf(typeof(Layout)))
            {
                (content as Layout).BackgroundColor = GetRandomColor();

                foreach (var child in (content as Layout).Children)
                {
                    IterateChildren(child);
                }

            }
            else if (content.GetType().IsSubclassOf(typeof(View)))
            {
                (content as View).BackgroundColor = GetRandomColor();
            }
        }



    }
}
