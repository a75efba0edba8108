/*
 * Renders CollectionView with the stock renderer but skips base setup when there is no new
 * element. Any exception thrown during element change handling is swallowed.
 */
using System;
using Android.Content;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CollectionView), typeof(Talteto.Shared.Droid.Renderers.TaltetoCollectionViewRenderer))]
namespace Talteto.Shared.Droid.Renderers
{
    public class TaltetoCollectionViewRenderer : CollectionViewRenderer
    {
        public TaltetoCollectionViewRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<ItemsView> e)
        {

            try
            {
                if (e.NewElement == null)
                    return;

                base.OnElementChanged(e);
               
            }
            catch (Exception ex)
            {

            }
        }
    }
}
