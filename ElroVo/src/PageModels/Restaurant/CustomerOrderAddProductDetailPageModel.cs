/*
 * Lets the user choose how many units of one product to add to an existing customer order and then
 * sends that to the order service. Init takes a Tuple of the product and the order id and starts
 * the quantity at one order layer. The plus and minus commands step by the layer size within a cap
 * of 10000 and the minimum order quantity, while a typed quantity is accepted only as a layer
 * multiple; otherwise an overlay offers the value rounded up to the next multiple, which the
 * correction command applies. TotalPrice, Increasable and Decreasable are computed, so the Product
 * and QuantityToAdd setters raise change for them as well. AddToOrder posts product key, quantity
 * and order id and pops back with true on success.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using System.Runtime;
using Talteto.Shared.Helpers;
using Talteto.Models.Shared.Products;
using Talteto.Shared.Services.Restaurant.Interfaces;
using System.Threading.Tasks;

namespace ElroVo.PageModels.Restaurant
{
    public class CustomerOrderAddProductDetailPageModel : BasePageModel
    {
        /// <summary>
        /// Used only by AddToOrder to post the product to the order.
        /// </summary>
        private readonly IOrderService _orderService;

        #region Public Properties
        Product product;
        public Product Product
        {
            get => product;
            set
            {
                // Raising TotalPrice and Decreasable here is needed because both are computed from
                // the product and have no setters of their own.
                if (Equals(product, value))
                    return;

                product = value;
                RaisePropertyChanged("TotalPrice");
                RaisePropertyChanged("Decreasable");
                RaisePropertyChanged("Product");
            }
        }

        string orderId;
        public string OrderId
        {
            get => orderId;
            set
            {
                if (orderId == value)
                    return;

                orderId = value;
                RaisePropertyChanged("OrderId");
            }
        }

        #region Commands
        ICommand addQuantityCommand;
        public ICommand AddQuantityCommand
        {
            get => addQuantityCommand;
            set
            {
                if (Equals(addQuantityCommand, value))
                    return;

                addQuantityCommand = value;
                RaisePropertyChanged("AddQuantityCommand");
            }
        }

        ICommand removeQuantityCommand;
        public ICommand RemoveQuantityCommand
        {
            get => removeQuantityCommand;
            set
            {
                if (Equals(removeQuantityCommand, value))
                    return;

                removeQuantityCommand = value;
                RaisePropertyChanged("RemoveQuantityCommand");
            }
        }

        ICommand addToOrderCommand;
        public ICommand AddToOrderCommand
        {
            get => addToOrderCommand;
            set
            {
                if (Equals(addToOrderCommand, value))
                    return;

                addToOrderCommand = value;
                RaisePropertyChanged("AddToOrderCommand");
            }
        }

        ICommand manualChangeCommand;
        public ICommand ManualChangeCommand
        {
            get => manualChangeCommand;
            set
            {
                if (Equals(manualChangeCommand, value))
                    return;

                manualChangeCommand = value;
                RaisePropertyChanged("ManualChangeCommand");
            }
        }

        ICommand manualChangeCorrectionCommand;
        public ICommand ManualChangeCorrectionCommand
        {
            get => manualChangeCorrectionCommand;
            set
            {
                if (Equals(manualChangeCorrectionCommand, value))
                    return;

                manualChangeCorrectionCommand = value;
                RaisePropertyChanged("ManualChangeCorrectionCommand");
            }
        }
        #endregion

        int roundedQty;

        public int RoundedQty
        {
            get => roundedQty;
            set
            {
                if (roundedQty == value)
                    return;

                roundedQty = value;
                RaisePropertyChanged("RoundedQty");
            }
        }

        string multiplesQty;

        public string MultiplesQty
        {
            get => multiplesQty;
            set
            {
                if (string.Equals(multiplesQty, value, StringComparison.Ordinal))
                    return;

                multiplesQty = value;
                RaisePropertyChanged("MultiplesQty");
            }
        }

        string suggestedQty;

        public string SuggestedQty
        {
            get => suggestedQty;
            set
            {
                if (string.Equals(suggestedQty, value, StringComparison.Ordinal))
                    return;

                suggestedQty = value;
                RaisePropertyChanged("SuggestedQty");
            }
        }

        string previousQty;

        public string PreviousQty
        {
            get => previousQty;
            set
            {
                if (string.Equals(previousQty, value, StringComparison.Ordinal))
                    return;

                previousQty = value;
                RaisePropertyChanged("PreviousQty");
            }
        }

        Overlay multiplesValidationOverlay;
        public Overlay MultiplesValidationOverlay
        {
            get => multiplesValidationOverlay;
            set
            {
                if (Equals(multiplesValidationOverlay, value))
                    return;

                multiplesValidationOverlay = value;
                RaisePropertyChanged("MultiplesValidationOverlay");
            }
        }

        int? selectedItemMinOrdQty;
        public int? SelectedItemMinOrdQty
        {
            get => selectedItemMinOrdQty;
            set
            {
                if (Equals(selectedItemMinOrdQty, value))
                    return;

                selectedItemMinOrdQty = value;
                RaisePropertyChanged("SelectedItemMinOrdQty");
            }
        }

        int? selectedItemOrdLayerQty;

        public int? SelectedItemOrdLayerQty
        {
            get => selectedItemOrdLayerQty;
            set
            {
                if (Equals(selectedItemOrdLayerQty, value))
                    return;

                selectedItemOrdLayerQty = value;
                RaisePropertyChanged("SelectedItemOrdLayerQty");
            }
        }

        int quantityToAdd;

        public int QuantityToAdd
        {
            get => quantityToAdd;
            set
            {
                // Only a real change raises notifications, which is why other methods step the
                // value down and up by one to force a refresh.
                if (quantityToAdd == value)
                    return;

                quantityToAdd = value;

                RaisePropertyChanged("TotalPrice");
                RaisePropertyChanged("Increasable");
                RaisePropertyChanged("Decreasable");
                RaisePropertyChanged("QuantityToAdd");
            }
        }

        /// <summary>
        /// Holds QuantityToAdd times the product's Ind2SuConv after each plus or minus step; Init
        /// sets it to one layer and a typed quantity does not change it.
        /// </summary>
        int totalQuantity;
        public int TotalQuantity
        {
            get => totalQuantity;
            set
            {
                if (totalQuantity == value)
                    return;

                totalQuantity = value;
                RaisePropertyChanged("TotalQuantity");
            }
        }

        /// <summary>
        /// Unit price times quantity, for example 2.5 per unit at 12 units gives 30; a missing
        /// price counts as 0.
        /// </summary>
        public double TotalPrice => Product.PricePerSu.GetValueOrDefault() * QuantityToAdd;

        /// <summary>
        /// The plus control is enabled only below 10000, the same cap AddQuantity checks.
        /// </summary>
        public bool Increasable => QuantityToAdd < 10000;

        /// <summary>
        /// The minus control is enabled while the quantity is above the minimum order quantity, or
        /// above 0 when the product has none.
        /// </summary>
        public bool Decreasable => QuantityToAdd > (Product?.MinOrdQty ?? 0);
        #endregion

        #region Constructors
        public CustomerOrderAddProductDetailPageModel(IOrderService orderService)
        {
            _orderService = orderService;
            AddQuantityCommand = new Command(AddQuantity);
            RemoveQuantityCommand = new Command(RemoveQuantity);
            AddToOrderCommand = new Command(async () => await AddToOrder());
            // The command parameter must be a Tuple whose first item is the typed quantity.
            ManualChangeCommand = new Command<Tuple<int, object>>((x) => ManualChangeQuantity(x.Item1, x.Item2));
            ManualChangeCorrectionCommand = new Command<int>((val) =>  ManualChangeCorrectionQty(val));

            // After the overlay closes, stepping the quantity down and back up makes the setter
            // raise its notifications twice, so a bound entry that still shows a rejected typed
            // value re-reads the real quantity; assigning the same value would be ignored.
            CloseOverlayCommand = new Command(() =>
            {
                IsOverlayVisible = false;
                if (Product != null)
                {
                    QuantityToAdd -= 1;
                    QuantityToAdd += 1;
                }
            });
        }
        #endregion

        #region Life Cycle
        public override void Init(object initData)
        {
            base.Init(initData);

            // Any other init data leaves product and order id unset.
            var tpl = initData as Tuple<Product,string>;

            if (tpl != null)
            {
                Product = tpl.Item1;
                OrderId = tpl.Item2;
                // A missing minimum becomes 0 and a missing layer 1, so the quantity starts at one
                // layer, for example 6 for a layer of 6.
                SelectedItemMinOrdQty = Product.MinOrdQty ?? 0;
                SelectedItemOrdLayerQty = Product.OrdLayerQty ?? 1;
                QuantityToAdd = Product.OrdLayerQty ?? 1;
                TotalQuantity = Product.OrdLayerQty ?? 1;
                RaisePropertyChanged("TotalPrice");
            }
        }
        #endregion

        #region Methods
        public async Task AddToOrder()
        {
            try
            {
                // Any open overlay is hidden and the saving indicator shown before the call to the
                // order service.
                IsOverlayVisible = false;
                IsSaving = true;
                IsSavingText = GetTranslationForKey("customerorderaddproduct.info.addingproduct.label");
                var result = await _orderService.AddProductToCustOrder(Product.SuKey, QuantityToAdd, OrderId);
                if (result)
                {  
                    // Returns true to the previous page so it can tell a product was added.
                    await PopPageModel(true, false);
                }
                else
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("customerorderaddproduct.alert.cantaddtoorder.label"),
                                                  GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                                                  GetTranslationForKey("generic.alert.ok.button"));
            }
            catch (Exception ex)
            {
                // A thrown error is reported and shown the same alert as a refused add; finally
                // clears the saving state on every path.
                _errorReportingService.ReportError(ex);
                IsSaving = false;
                await _dialogService.ShowAlertAsync(GetTranslationForKey("customerorderaddproduct.alert.cantaddtoorder.label"),
                                                  GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                                                  GetTranslationForKey("generic.alert.ok.button"));
            }
            finally
            {
                IsSaving = false;
            }
        }

        public void AddQuantity()
        {
            // Steps up by one layer only when the result stays within 10000, for example 6 to 12
            // with a layer of 6, while at 9996 nothing happens; a missing layer adds 0.
            if ((this.QuantityToAdd + this.Product.OrdLayerQty.GetValueOrDefault())
                <= 10000)
            {
                this.QuantityToAdd += this.Product.OrdLayerQty.GetValueOrDefault();
                this.TotalQuantity = this.QuantityToAdd * Convert.ToInt32(this.Product.Ind2SuConv.GetValueOrDefault());

                RaisePropertyChanged("Increasable");
                RaisePropertyChanged("Decreasable");
                RaisePropertyChanged("TotalPrice");
            }
        }

        public void RemoveQuantity()
        {
            // Steps down by one layer only if the result stays at or above the minimum order
            // quantity, or 1 when there is none; with layer 6 and minimum 6, 12 goes to 6 but 6
            // stays at 6.
            int minQty = this.Product?.MinOrdQty ?? 1;
            if ((this.QuantityToAdd - this.Product.OrdLayerQty.GetValueOrDefault())
                >= minQty)
            {
                this.QuantityToAdd -= this.Product.OrdLayerQty.GetValueOrDefault();
                this.TotalQuantity = this.QuantityToAdd * Convert.ToInt32(this.Product.Ind2SuConv.GetValueOrDefault());
                RaisePropertyChanged("Increasable");
                RaisePropertyChanged("Decreasable");
                RaisePropertyChanged("TotalPrice");

            }
        }


        void ManualChangeQuantity(int item1, object item2)
        {
            // A typed amount is accepted only if it is at least 1 and is a multiple of
            // OrdLayerQty, or the layer is 1, 0 or missing.
            if (item1 >= 1 &&
                (((Product.OrdLayerQty ?? 0) <= 1 || item1 % Product.OrdLayerQty == 0) ||
                Product.OrdLayerQty == 1)
                )
            {
                // Only accepted values reach QuantityToAdd, so the overlay built below still sees
                // the previous quantity.
                this.QuantityToAdd = item1;
                RaisePropertyChanged("Increasable");
                RaisePropertyChanged("Decreasable");
                RaisePropertyChanged("TotalPrice");
            }
            else
            {
                // Any open overlay is hidden first so the validation overlay replaces it instead
                // of stacking on it.
                this.IsOverlayVisible = false;
                this.ShowMultiplesValidationOverlay(item1);
            }
        }



        /// <summary>
        /// Applies the quantity offered by the validation overlay; the down-and-up step forces
        /// notifications even when the value equals the current one, and finally hides the overlay
        /// whether or not this succeeds.
        /// </summary>
        void ManualChangeCorrectionQty(int qty)
        {
            try
            {
                QuantityToAdd = qty;
                QuantityToAdd -= 1;
                QuantityToAdd += 1;
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                IsOverlayVisible = false;
            }

        }

        void ShowMultiplesValidationOverlay(int item1)
        {
            this.OverlayTitle = GetTranslationForKey("productcatalog.title.multiplesvalidation.label");

            if (this.Product != null)
            {
                // Rounds the typed value up to whole layers: with layer 6, typing 14 gives 14 / 6
                // = 2.33, ceiling 3, suggestion 18; a layer of 0 or 1 never gets here because such
                // values pass the acceptance rule.
                decimal typedQuantity = item1;
                decimal? layerQuantity = this.Product.OrdLayerQty;
                decimal? layers = typedQuantity / layerQuantity;
                decimal wholeLayers = Math.Ceiling(layers ?? 1);
                decimal? roundedQuantity = layerQuantity * wholeLayers;
                int result = (int)(roundedQuantity ?? 0);

                // A zero result falls back to one layer, for example typing 0 with layer 6 gives
                // ceiling 0 and a suggestion of 6.
                if (result != 0)
                    this.RoundedQty = result;
                else
                    this.RoundedQty = this.Product.OrdLayerQty ?? 0;

                // Each text pairs a number with the product's unit key; PreviousQty shows the last
                // accepted quantity, since the typed one was never assigned.
                this.MultiplesQty = String.Format("{0} {1}", this.Product.OrdLayerQty, this.Product.SuUomKey);
                this.SuggestedQty = String.Format("{0} {1}", this.RoundedQty, this.Product.SuUomKey);
                this.PreviousQty = String.Format("{0} {1}", this.QuantityToAdd, this.Product.SuUomKey);
            }

            this.HasLightOverlayHeader = true;
            this.OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("medium_blue");
            // Needs SetupOverlays to have built this overlay first.
            ShowOverlay(this.MultiplesValidationOverlay);
        }
        #endregion
        #region Overlays
        /// <summary>
        /// Builds the validation overlay from the product overlay template with the page's local
        /// resource named "MultiplesValidation" as its content.
        /// </summary>
        protected override  void SetupOverlays()
        {
            base.SetupOverlays();

            MultiplesValidationOverlay = new Overlay
            {
                Template = new ControlTemplate(typeof(Talteto.Shared.Controls.Overlays.ProductOverlayTemplate)),
                Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "MultiplesValidation"),

            };
        }
        #endregion
    }
}
