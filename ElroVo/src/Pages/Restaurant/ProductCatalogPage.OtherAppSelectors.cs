/*
 * Picks item templates for product lists: two nested DataTemplateSelectors look up named
 * DataTemplates in the App's resource dictionary from a view model's entry count and display
 * settings. PlaceProductCategoryTemplateSelector takes ProductHomePageViewModel items: exactly one
 * entry selects a "Single" key and any other count a "Multiple" key, then DisplayType and, for
 * FullPicture, FullPictureDisplayType choose among them. ProductCategoryTemplateSelector treats
 * each item as a HomePageViewModel and only ever picks a BigView key. Both return null when no
 * case matches, and every key is looked up on each call, so each must exist in App.Resources or
 * the dictionary indexer throws.
 */
using Talteto.Shared.Commands;
using Talteto.Shared.Pages;
using Talteto.Shared.Services.API.Places;
using Talteto.Shared.Services.API.Places.Products;
using ElroVo.ViewModels;
using MvvmHelpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductCatalogPage : BasePage
    {
        public ProductCatalogPage()
        {
            // Builds the controls declared in the page's XAML; named elements are usable only
            // after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Maps the entry count, display type and picture size to one of twelve resource keys.
        /// </summary>
        public class PlaceProductCategoryTemplateSelector : DataTemplateSelector
        {
            protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
            {
                // Items of any other type skip every branch and get null at the end.
                if (item is ProductHomePageViewModel HSHVM)
                {
                    // Only a count of exactly 1 takes the Single keys; a count of 0 or 2 and more
                    // goes to the Multiple branch below.
                    if (HSHVM.HomePageProductsEntries.Count == 1)
                    {
                        // A DisplayType outside these three cases leaves the switch without
                        // returning and falls through to the final return null.
                        switch (HSHVM.DisplayType)
                        {
                            case Talteto.Models.Shared.Places.Catalog.ProductCategory.EDisplayType.StandardList:
                                return (DataTemplate)(Application.Current as App).Resources["ProductHSHViewModelSingleStandardList"];
                            case Talteto.Models.Shared.Places.Catalog.ProductCategory.EDisplayType.BigViewer:
                                return (DataTemplate)(Application.Current as App).Resources["ProductHSHViewModelSingleBigView"];
                            case Talteto.Models.Shared.Places.Catalog.ProductCategory.EDisplayType.FullPicture:
                                // The picture size picks one of four FullPicture templates; any
                                // other size returns null right away.
                                switch (HSHVM.FullPictureDisplayType)
                                {
                                    case Talteto.Models.Shared.Places.Catalog.ProductCategory.EFullPictureSize.VerySmall:
                                        return (DataTemplate)(Application.Current as App).Resources["ProductHSHViewModelSingleFullPictureVerySmallTemplate"];
                                    case Talteto.Models.Shared.Places.Catalog.ProductCategory.EFullPictureSize.Small:
                                        return (DataTemplate)(Application.Current as App).Resources["ProductHSHViewModelSingleFullPictureSmallTemplate"];
                                    case Talteto.Models.Shared.Places.Catalog.ProductCategory.EFullPictureSize.Medium:
                                        return (DataTemplate)(Application.Current as App).Resources["ProductHSHViewModelSingleFullPictureMediumTemplate"];
                                    case Talteto.Models.Shared.Places.Catalog.ProductCategory.EFullPictureSize.Big:
                                        return (DataTemplate)(Application.Current as App).Resources["ProductHSHViewModelSingleFullPictureBigTemplate"];
                                    default:
                                        return null;
                                }
                        }
                    }
                    else
                    {
                        // Same layout as the single-entry switch, with Multiple keys in place of
                        // Single ones.
                        switch (HSHVM.DisplayType)
                        {
                            case Talteto.Models.Shared.Places.Catalog.ProductCategory.EDisplayType.StandardList:
                                return (DataTemplate)(Application.Current as App).Resources["ProductHSHViewModelMultipleStandardList"];
                            case Talteto.Models.Shared.Places.Catalog.ProductCategory.EDisplayType.BigViewer:
                                return (DataTemplate)(Application.Current as App).Resources["ProductHSHViewModelMultipleBigView"];
                            case Talteto.Models.Shared.Places.Catalog.ProductCategory.EDisplayType.FullPicture:
                                switch (HSHVM.FullPictureDisplayType)
                                {
                                    case Talteto.Models.Shared.Places.Catalog.ProductCategory.EFullPictureSize.VerySmall:
                                        return (DataTemplate)(Application.Current as App).Resources["ProductHSHViewModelMultipleFullPictureVerySmallTemplate"];
                                    case Talteto.Models.Shared.Places.Catalog.ProductCategory.EFullPictureSize.Small:
                                        return (DataTemplate)(Application.Current as App).Resources["ProductHSHViewModelMultipleFullPictureSmallTemplate"];
                                    case Talteto.Models.Shared.Places.Catalog.ProductCategory.EFullPictureSize.Medium:
                                        return (DataTemplate)(Application.Current as App).Resources["ProductHSHViewModelMultipleFullPictureMediumTemplate"];
                                    case Talteto.Models.Shared.Places.Catalog.ProductCategory.EFullPictureSize.Big:
                                        return (DataTemplate)(Application.Current as App).Resources["ProductHSHViewModelMultipleFullPictureBigTemplate"];
                                    default:
                                        return null;
                                }
                        }
                    }
                }

                // Reached for items of other types and for unmatched display types.
                return null;
            }
        }

        /// <summary>
        /// Chooses between two BigView templates for HomePageViewModel items with at least one
        /// entry.
        /// </summary>
        public class ProductCategoryTemplateSelector : DataTemplateSelector
        {
            protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
            {
                // The item is cast without a type check, so it must be a HomePageViewModel; a list
                // with no entries skips straight to null.
                if (!((HomePageViewModel)item).HomePageProductsEntries.IsNullOrEmpty())
                {
                    // Traces: 1 entry with BigViewer gives SingleBigView; 1 entry with any other
                    // display type gives MultipleBigView; 3 entries give MultipleBigView whatever
                    // the display type.
                    if (((HomePageViewModel)item).HomePageProductsEntries.Count == 1)
                        if (((HomePageViewModel)item).DisplayType == Talteto.Models.Shared.Places.Catalog.ProductCategory.EDisplayType.BigViewer)
                            return (DataTemplate)(Application.Current as App).Resources["ProductHomePageViewModelSingleBigView"];
                        else
                            return (DataTemplate)(Application.Current as App).Resources["ProductHomePageViewModelMultipleBigView"];
                    else
                        return (DataTemplate)(Application.Current as App).Resources["ProductHomePageViewModelMultipleBigView"];
                }

                // Returned only when HomePageProductsEntries has no entries.
                return null;
            }
        }
    }
}
