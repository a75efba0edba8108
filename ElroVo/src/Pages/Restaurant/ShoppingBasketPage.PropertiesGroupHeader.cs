/*
 * Declares the bindable header properties of the shopping basket page and builds the data template
 * used for the basket list's group headers. Each property is a plain get/set wrapper around a
 * BindableProperty registered on ShoppingBasketPage, with no default or change callback. The
 * template factory produces a two-column grid per group: an order-name label bound to the group's
 * Key and a product-count label bound to its Count, both formatted through translated, upper-cased
 * strings. A data trigger tied to the page's own binding context replaces the order name with an
 * error heading. Resource lookups prefer the page dictionary and fall back to the application
 * dictionary.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using FFImageLoading.Forms;
using Talteto.Backend;
using Talteto.Models;
using Talteto.Models.Enums;
using Talteto.Shared.Controls;
using Talteto.Shared.Extensions;
using Talteto.Shared.i18n;
using Talteto.Shared.Interfaces;
using Talteto.Shared.Pages;
using Talteto.Shared.Services;
using ElroVo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [ExcludeFromCodeCoverage()]
    public partial class ShoppingBasketPage
    {
        private bool _isFromBackNavigation = false;
        /// <summary>
        /// Emits TimeSpan values for the basket countdown; being readonly, it can only be assigned
        /// by an initializer or a constructor of this partial class.
        /// </summary>
        private readonly Subject<TimeSpan> _shoppingBasketCountdownSubject;
        /// <summary>
        /// Both template names are readonly, so they are fixed once construction of the page
        /// finishes.
        /// </summary>
        private readonly string _dataTemplateNameReadOnly;
        private readonly string _dataTemplateNameEditMode;

        #region Bindable Properties

        #region BindableSquiggleHeader

        /// <summary>
        /// Registered without a default value or callbacks, so the property only holds what XAML, a
        /// binding or code assigns.
        /// </summary>
        public static readonly BindableProperty SquiggleColorProperty = 
            BindableProperty.Create(nameof(SquiggleColor), typeof(Color),
            typeof(ShoppingBasketPage));

        public Color SquiggleColor
        {
            get
            {
                // The cast relies on the property being registered with typeof(Color); storing
                // another type through SetValue would make this getter throw.
                return (Color)GetValue(SquiggleColorProperty);
            }
            set
            {
                SetValue(SquiggleColorProperty, value);
            }
        }

        #endregion

        #region LeftButtonImage Icon

        public static readonly BindableProperty LeftButtonIconImageProperty = 
            BindableProperty.Create(nameof(LeftButtonIconImage), typeof(CachedImage), 
            typeof(ShoppingBasketPage));

        /// <summary>
        /// Holds a CachedImage control instance, not an image source, so the same view object is
        /// what bindings and setters pass around.
        /// </summary>
        public CachedImage LeftButtonIconImage
        {
            get
            {
                return (CachedImage)GetValue(LeftButtonIconImageProperty);
            }
            set
            {
                SetValue(LeftButtonIconImageProperty, value);
            }
        }

        #endregion

        #region TopUrl Selector

        /// <summary>
        /// TopUrl and BottomUrl follow the same pattern as the other header properties: Uri-typed,
        /// no default and no validation of the address.
        /// </summary>
        public static readonly BindableProperty TopUrlProperty = 
            BindableProperty.Create(nameof(TopUrl), typeof(Uri), 
            typeof(ShoppingBasketPage));

        public Uri TopUrl
        {
            get
            {
                return (Uri)GetValue(TopUrlProperty);
            }
            set
            {
                SetValue(TopUrlProperty, value);
            }
        }

        #endregion

        #region BottomUrl Selector

        public static readonly BindableProperty BottomUrlProperty = 
            BindableProperty.Create(nameof(BottomUrl), typeof(Uri), 
            typeof(ShoppingBasketPage));

        public Uri BottomUrl
        {
            get
            {
                return (Uri)GetValue(BottomUrlProperty);
            }
            set
            {
                SetValue(BottomUrlProperty, value);
            }
        }

        #endregion

        #region Inherited but not needed for ShoppingBasketPage

        #region TopImageUnderlay

        public static readonly BindableProperty TopImageUnderlayProperty =
            BindableProperty.Create(nameof(TopImageUnderlay), typeof(Uri),
            typeof(ShoppingBasketPage));

        public Uri TopImageUnderlay
        {
            get
            {
                return (Uri)GetValue(TopImageUnderlayProperty);
            }
            set
            {
                SetValue(TopImageUnderlayProperty, value);
            }
        }
        #endregion

        #region BottomImageUnderlay

        public static readonly BindableProperty BottomImageUnderlayProperty =
            BindableProperty.Create(nameof(BottomImageUnderlay), typeof(Uri),
            typeof(ShoppingBasketPage));

        public Uri BottomImageUnderlay
        {
            get
            {
                return (Uri)GetValue(BottomImageUnderlayProperty);
            }
            set
            {
                SetValue(BottomImageUnderlayProperty, value);
            }
        }
        #endregion

        #region MainTitle

        public static readonly BindableProperty MainTitleProperty =
            BindableProperty.Create(nameof(MainTitle), typeof(string),
            typeof(ShoppingBasketPage));

        public string MainTitle
        {
            get
            {
                return (string)GetValue(MainTitleProperty);
            }
            set
            {
                SetValue(MainTitleProperty, value);
            }
        }
        #endregion

        #region MainSubTitle

        public static readonly BindableProperty MainSubTitleProperty =
            BindableProperty.Create(nameof(MainSubTitle), typeof(string),
            typeof(ShoppingBasketPage));

        public string MainSubTitle
        {
            get
            {
                return (string)GetValue(MainSubTitleProperty);
            }
            set
            {
                SetValue(MainSubTitleProperty, value);
            }
        }
        #endregion

        #region MainDetail

        public static readonly BindableProperty MainDetailProperty =
            BindableProperty.Create(nameof(MainDetail), typeof(string),
            typeof(ShoppingBasketPage));

        public string MainDetail
        {
            get
            {
                return (string)GetValue(MainDetailProperty);
            }
            set
            {
                SetValue(MainDetailProperty, value);
            }
        }
        #endregion

        #region MainImage

        public static readonly BindableProperty MainImageProperty =
            BindableProperty.Create(nameof(MainImage), typeof(Uri),
            typeof(ShoppingBasketPage));

        public Uri MainImage
        {
            get
            {
                return (Uri)GetValue(MainImageProperty);
            }
            set
            {
                SetValue(MainImageProperty, value);
            }
        }
        #endregion
        #endregion
        #endregion

        #region Group Header Template

        /// <summary>
        /// The factory lambda runs once for each header the list materialises, so each group gets
        /// its own grid, labels and trigger rather than sharing instances.
        /// </summary>
        private DataTemplate CreateGroupHeaderTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Padding = new Thickness(12d, 8d),
                    BackgroundColor = (Color)FindStaticResource("cool_gray_20")
                };

                var orderNameLabel = new Label
                {
                    Style = (Style)FindStaticResource("list_group_subheading"),
                    HorizontalTextAlignment = TextAlignment.Start
                };
                Grid.SetColumn(orderNameLabel, 0);
                // The translated text acts as the format string for Key, so a translation such as
                // "ORDER {0}" with a Key of "Lunch" displays "ORDER Lunch".
                orderNameLabel.SetBinding(Label.TextProperty,
                    new Binding("Key", stringFormat: TranslateUpperCase("shoppingbasket.overview.ordername.label")));

                // The source is the page itself, so the trigger follows the page's
                // BindingContext.SelectedDate.IsErrorGrouping rather than the group item; every
                // header flips to the error heading together when that flag matches "true".
                var errorTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("BindingContext.SelectedDate.IsErrorGrouping", source: this),
                    Value = "true"
                };
                // The error text is translated once, when the factory builds this header, and the
                // setter overrides the Key-based text while the trigger is active.
                errorTrigger.Setters.Add(new Setter
                {
                    Property = Label.TextProperty,
                    Value = TranslateUpperCase("shoppingbasket.overview.errors.label")
                });
                orderNameLabel.Triggers.Add(errorTrigger);
                grid.Children.Add(orderNameLabel);

                var productCountLabel = new Label
                {
                    Style = (Style)FindStaticResource("list_group_subheading"),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    HorizontalTextAlignment = TextAlignment.End
                };
                Grid.SetColumn(productCountLabel, 1);
                // Count is formatted the same way as Key: with a format of "{0} PRODUCTS" and
                // three items in the group, the label shows "3 PRODUCTS".
                productCountLabel.SetBinding(Label.TextProperty,
                    new Binding("Count", stringFormat: TranslateUpperCase("shoppingbasket.overview.productcount.label")));
                grid.Children.Add(productCountLabel);

                return grid;
            });
        }

        /// <summary>
        /// Looks in the page's own dictionary first so page-level styles and colours win over
        /// application-wide ones of the same key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // The application dictionary is read with its indexer and no TryGetValue guard, so a
            // key absent from both dictionaries does not come back as null here.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Runs TranslateExtension from code instead of XAML, with ConvertToUpperCase set so the
        /// whole translated string, format placeholders included, comes back upper-cased.
        /// </summary>
        private static string TranslateUpperCase(string key)
        {
            var translateExtension = new TranslateExtension
            {
                ConvertToUpperCase = true,
                Text = key
            };

            // ProvideValue is given no service provider, so this call depends on the extension
            // resolving Text without XAML context; the result is cast straight to string.
            return (string)((IMarkupExtension)translateExtension).ProvideValue(null);
        }

        #endregion
    }
}
