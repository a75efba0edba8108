/*
 * Search bar renderer that, once a native control exists, looks up the platform's search magnifier
 * icon by resource name and finds that view in the renderer's hierarchy. Any exception along the
 * way goes to the error-reporting service.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using Talteto.Shared.Services.Interfaces;
using ElroVo.Droid;
using ElroVo.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SearchBar), typeof(TaltetoSearchBarRenderer))]
namespace ElroVo.Droid.Renderers
{
    public class TaltetoSearchBarRenderer : SearchBarRenderer
    {
        private readonly IErrorReportingService _errorReportingService = AppContainer.Resolve<IErrorReportingService>();

        public TaltetoSearchBarRenderer(Context context)
            : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);

            if (Control == null) return;
            UpdateSearchIcon();
        }

        private void UpdateSearchIcon()
        {
            try
            {
                // GetIdentifier returns 0 when no resource has that name, and the method then
                // stops before searching the views.
                int searchGlassId = Control.Resources.GetIdentifier("android:id/search_mag_icon", null, null);
                if (searchGlassId == 0)
                {
                    return;
                }

                var iconView = FindViewById<ImageView>(searchGlassId);
            }
            catch (Exception exc)
            {
                _errorReportingService.ReportError(exc);
            }
        }
    }

}
