/*
 * Displays a claim field for one delivery. When a DeliveryItem is bound, it shows the delivery
 * date and the invoice case and unit counts; when none is bound, it shows a placeholder and a
 * dropdown arrow instead. A bound Product supplies the two unit-of-measure labels. Both bindable
 * properties push their values straight into the XAML-named elements from static change callbacks.
 * LayoutChildren repeats the same writes on every layout pass, so the elements reflect the current
 * values after each layout.
 */
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Models.Shared.Products;
using Talteto.Shared;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeliveryClaimFieldViewCell : BaseClaimFieldViewCell
    {
        /// <summary>
        /// Bound one-way; each change runs OnDeliveryPropertyChanged, which fills the labels and
        /// switches between the delivery details and the placeholder.
        /// </summary>
        public static readonly BindableProperty DeliveryProperty = BindableProperty.Create(
            "Delivery",
            typeof(DeliveryItem),
            typeof(DeliveryClaimFieldViewCell),
            default(DeliveryItem),
            BindingMode.OneWay,
            propertyChanged: OnDeliveryPropertyChanged
        );

        public DeliveryItem Delivery
        {
            get => (DeliveryItem)GetValue(DeliveryProperty);
            set
            {
                // Skips the write when the new value equals the current one under object.Equals,
                // so neither the change callback nor the notification fires for it.
                if (Equals(Delivery, value)) return;

                SetValue(DeliveryProperty, value);
                OnPropertyChanged(nameof(Delivery));
            }
        }

        /// <summary>
        /// Also runs for a null value: the text labels then keep their previous text, and only the
        /// visibility flips, with DeliveryDate and DeliveryInfo hidden and the arrow and
        /// placeholder shown. ForceLayout then re-lays out the cell.
        /// </summary>
        private static void OnDeliveryPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                switch (newValue)
                {
                    // The date uses the short date pattern "d" of the culture named by
                    // Settings.CurrentCulture. A missing date, case count or unit count yields an
                    // empty label; for example, InvoiceCases of 12 shows "12", and null shows
                    // nothing.
                    case DeliveryItem deliveryItem:
                        (bindable as DeliveryClaimFieldViewCell).DeliveryDateLabel.Text = deliveryItem.DeliveryDate.HasValue
                            ? deliveryItem.DeliveryDate.Value.ToString("d", new CultureInfo(Settings.CurrentCulture))
                            : string.Empty;
                        (bindable as DeliveryClaimFieldViewCell).InvoiceCases.Text = deliveryItem.InvoiceCases.HasValue
                            ? deliveryItem.InvoiceCases.Value.ToString()
                            : string.Empty;
                        (bindable as DeliveryClaimFieldViewCell).InvoiceUnits.Text = deliveryItem.InvoiceUnits.HasValue
                            ? deliveryItem.InvoiceUnits.Value.ToString()
                            : string.Empty;
                        break;
                }
            }

            (bindable as DeliveryClaimFieldViewCell).DeliveryDate.IsVisible = newValue != null;
            (bindable as DeliveryClaimFieldViewCell).DeliveryInfo.IsVisible = newValue != null;
            (bindable as DeliveryClaimFieldViewCell).DropdownArrow.IsVisible = newValue == null;
            (bindable as DeliveryClaimFieldViewCell).PlaceHolder.IsVisible = newValue == null;
            (bindable as DeliveryClaimFieldViewCell).ForceLayout();
        }

        /// <summary>
        /// Bound one-way; each change runs OnProductPropertyChanged to fill the two unit-of-measure
        /// labels.
        /// </summary>
        public static readonly BindableProperty ProductProperty = BindableProperty.Create(
            "Product",
            typeof(Product),
            typeof(DeliveryClaimFieldViewCell),
            default(Product),
            BindingMode.OneWay,
            propertyChanged: OnProductPropertyChanged
        );

        public Product Product
        {
            get => (Product)GetValue(ProductProperty);
            set
            {
                if (Equals(Product, value)) return;

                SetValue(ProductProperty, value);
                OnPropertyChanged(nameof(Product));
            }
        }

        /// <summary>
        /// Only a non-null Product writes the unit labels; setting it to null leaves the previous
        /// keys in SuUomKey and IndUomKey.
        /// </summary>
        private static void OnProductPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                switch (newValue)
                {
                    case Product product:
                        (bindable as DeliveryClaimFieldViewCell).SuUomKey.Text = product.SuUomKey;
                        (bindable as DeliveryClaimFieldViewCell).IndUomKey.Text = product.IndUomKey;
                        break;
                }
            }
        }

        public DeliveryClaimFieldViewCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reapplies both properties after the base layout, mirroring the two change callbacks, so
        /// the elements match the current Delivery and Product whenever the cell is laid out.
        /// </summary>
        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            base.LayoutChildren(x, y, width, height);

            if (Delivery != null)
            {
                DeliveryDateLabel.Text = Delivery.DeliveryDate.HasValue
                    ? Delivery.DeliveryDate.Value.ToString("d", new CultureInfo(Settings.CurrentCulture))
                    : string.Empty;
                InvoiceCases.Text = Delivery.InvoiceCases.HasValue
                    ? Delivery.InvoiceCases.Value.ToString()
                    : string.Empty;
                InvoiceUnits.Text = Delivery.InvoiceUnits.HasValue
                    ? Delivery.InvoiceUnits.Value.ToString()
                    : string.Empty;
            }
            // Same visibility rule as the callback: the details show when a delivery is set, and
            // the placeholder and arrow show otherwise.
            DeliveryDate.IsVisible = Delivery != null;
            DeliveryInfo.IsVisible = Delivery != null;
            DropdownArrow.IsVisible = Delivery == null;
            PlaceHolder.IsVisible = Delivery == null;

            if (Product != null)
            {
                SuUomKey.Text = Product.SuUomKey;
                IndUomKey.Text = Product.IndUomKey;
            }
        }
    }
}
