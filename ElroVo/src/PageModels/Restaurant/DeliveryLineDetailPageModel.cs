/*
 * Backs a page that shows one delivery line and lets the user edit its delivered case count. Init
 * takes the DeliveryLine and seeds NewQuantity from DeliveredCases, then loads the change log. The
 * add and remove commands step NewQuantity up or down. The save command sends it to the delivery
 * service together with the line's header and line versions. On success, the line is replaced by
 * the one the service returns and the change log is reloaded, and _quantityChanged records the
 * save so Back can report it to the previous page.
 */
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Shared.Services.Restaurant.Interfaces;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Talteto.Shared.Services.Interfaces;
using Talteto.Models.Shared.BusinessChangelogs;
using System;
using System.Collections.Generic;

namespace ElroVo.PageModels.Restaurant
{
    public class DeliveryLineDetailPageModel : BasePageModel
    {
        private readonly IDeliveryService _deliveryService;
        private readonly IBusinessChangeLogService _changeLogService;

        /// <summary>
        /// Set to true only after a successful save and never reset; Back passes it to
        /// PopPageModel.
        /// </summary>
        private bool _quantityChanged = false;
        private DeliveryLine _deliveryLine;
        /// <summary>
        /// Working copy of the count, compared with DeliveredCases in SaveNewQuantity to decide
        /// whether the service is called at all.
        /// </summary>
        private int newQuantity;
        private Command addQuantityCommand;
        private Command removeQuantityCommand;
        private Command saveNewQuantityCommand;
        private bool _isSavingQuantity;
        private bool _isLoadingChangeLog;
        private ObservableCollection<BusinessChangelogItem> _changeLog = new ObservableCollection<BusinessChangelogItem>();

        public DeliveryLine DeliveryLine
        {
            get => _deliveryLine;
            set
            {
                if (object.Equals(_deliveryLine, value))
                    return;
                _deliveryLine = value;
                this.RaisePropertyChanged("QuantityChanged");
                this.RaisePropertyChanged(nameof(DeliveryLine));
            }
        }

        public int NewQuantity
        {
            get => newQuantity;
            private set
            {
                if (newQuantity == value)
                    return;
                newQuantity = value;
                this.RaisePropertyChanged(nameof(Increasable));
                this.RaisePropertyChanged(nameof(Decreasable));
                this.RaisePropertyChanged("QuantityChanged");
                this.RaisePropertyChanged(nameof(NewQuantity));
            }
        }

        public ObservableCollection<BusinessChangelogItem> ChangeLog
        {
            get => _changeLog;
            set
            {
                if (object.Equals(_changeLog, value))
                    return;
                _changeLog = value;
                this.RaisePropertyChanged(nameof(ShowChangeLog));
                this.RaisePropertyChanged(nameof(ChangeLog));
            }
        }

        /// <summary>
        /// Stays false while a load is running, even if earlier entries are present; the ChangeLog
        /// and IsLoadingChangeLog setters both raise its change notification.
        /// </summary>
        public bool ShowChangeLog => this.ChangeLog.Count > 0 && !IsLoadingChangeLog;

        public Command AddQuantityCommand
        {
            get => addQuantityCommand;
            set
            {
                if (object.Equals(addQuantityCommand, value))
                    return;
                addQuantityCommand = value;
                this.RaisePropertyChanged(nameof(AddQuantityCommand));
            }
        }

        public Command RemoveQuantityCommand
        {
            get => removeQuantityCommand;
            set
            {
                if (object.Equals(removeQuantityCommand, value))
                    return;
                removeQuantityCommand = value;
                this.RaisePropertyChanged(nameof(RemoveQuantityCommand));
            }
        }

        public Command SaveNewQuantityCommand
        {
            get => saveNewQuantityCommand;
            set
            {
                if (object.Equals(saveNewQuantityCommand, value))
                    return;
                saveNewQuantityCommand = value;
                this.RaisePropertyChanged(nameof(SaveNewQuantityCommand));
            }
        }

        /// <summary>
        /// The 10000 limit is the same one ChangeQuantity checks before incrementing.
        /// </summary>
        public bool Increasable => NewQuantity < 10000;

        public bool Decreasable => NewQuantity > 0;

        public bool IsSavingQuantity
        {
            get => _isSavingQuantity;
            set
            {
                if (_isSavingQuantity == value) return;
                _isSavingQuantity = value;
                this.RaisePropertyChanged(nameof(IsSavingQuantity));
            }
        }

        public bool IsLoadingChangeLog
        {
            get => _isLoadingChangeLog;
            private set
            {
                if (_isLoadingChangeLog == value) return;
                _isLoadingChangeLog = value;
                this.RaisePropertyChanged(nameof(ShowChangeLog));
                this.RaisePropertyChanged(nameof(IsLoadingChangeLog));
            }
        }
        public DeliveryLineDetailPageModel(IDeliveryService deliveryService, IBusinessChangeLogService changeLogService)
        {
            _deliveryService = deliveryService;
            _changeLogService = changeLogService;
            this.AddQuantityCommand = new Command(() => ChangeQuantity(true));
            this.RemoveQuantityCommand = new Command(() => ChangeQuantity(false));
            // The lambda awaits SaveNewQuantity, so its finally block runs only after the service
            // call has completed.
            this.SaveNewQuantityCommand = new Command(async (x) => await SaveNewQuantity());
        }

        /// <summary>
        /// Because this is async void, Init returns to its caller before the change log has loaded.
        /// Data of any other type leaves DeliveryLine unset. A null DeliveredCases starts the count
        /// at 0.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            if (initData is DeliveryLine)
            {
                DeliveryLine = initData as DeliveryLine;
                NewQuantity = (int)DeliveryLine.DeliveredCases.GetValueOrDefault();
                this.RaisePropertyChanged(nameof(Increasable));
                this.RaisePropertyChanged(nameof(Decreasable));
                this.RaisePropertyChanged("QuantityChanged");

                await LoadChangeLog();
            }
        }

        /// <summary>
        /// Removing at 0 does nothing: for example, with NewQuantity at 0, the check -1 &gt;= 0 is
        /// false and the value stays 0.
        /// </summary>
        private void ChangeQuantity(bool add)
        {
            if (add && NewQuantity + 1 <= 10000)
            {
                NewQuantity += 1;
            }
            else if (NewQuantity - 1 >= 0)
            {
                NewQuantity -= 1;
            }

            this.RaisePropertyChanged(nameof(Increasable));
            this.RaisePropertyChanged(nameof(Decreasable));
            this.RaisePropertyChanged("QuantityChanged");
        }

        /// <summary>
        /// The previous page receives whether any save succeeded while this page was open.
        /// </summary>
        protected override async Task Back(object data)
        {
            await PopPageModel(_quantityChanged, false);
        }

        private async Task SaveNewQuantity()
        {
            try
            {
                // Nothing is sent when the count is unchanged. For example, with DeliveredCases 5
                // and NewQuantity 5, only the finally block runs.
                if (NewQuantity != (int)DeliveryLine.DeliveredCases.GetValueOrDefault())
                {
                    IsSavingQuantity = true;
                    // DeliveryLineId is a string; if it does not parse as an int, -1 is sent as
                    // the id.
                    int iDeliveryLineId = int.TryParse(DeliveryLine.DeliveryLineId, out int parsedId) ? parsedId : -1;
                    var res = await _deliveryService.UpdateDeliveryLine(iDeliveryLineId, DeliveryLine.HeaderVersion.Value, DeliveryLine.Version.Value, NewQuantity);
                    // Item1 is the success flag and Item2 carries the updated delivery data; a
                    // null result or a false flag shows the warning alert instead.
                    if (res != null && res.Item1)
                    {
                        _quantityChanged = true;
                        // Only the first line of the first display group is taken as the refreshed
                        // line. If the service returns no groups or no lines, the old DeliveryLine
                        // is kept and NewQuantity keeps the edited value.
                        if (res.Item2.DisplayGroups.Any() && res.Item2.DisplayGroups.FirstOrDefault().DeliveryLines.Any())
                        {
                            DeliveryLine = res.Item2.DisplayGroups.FirstOrDefault().DeliveryLines.FirstOrDefault();
                            NewQuantity = (int)DeliveryLine.DeliveredCases.GetValueOrDefault();
                            this.RaisePropertyChanged(nameof(Increasable));
                            this.RaisePropertyChanged(nameof(Decreasable));
                            this.RaisePropertyChanged("QuantityChanged");

                            // Reloading picks up the change-log entries for the new quantity.
                            await LoadChangeLog();
                        }
                    }
                    else
                    {
                        await _dialogService.ShowAlertAsync(GetTranslationForKey("deliverylinedetail.alert.cannotchangequantity.label"), GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                    }
                }
            }
            finally
            {
                // Runs even when the service call throws, so the saving indicator is always
                // cleared.
                IsSavingQuantity = false;
            }
        }

        /// <summary>
        /// Fetches the entries for this line under the "distdeliline" key and stamps each one with
        /// the product's SuUOMKey unit. It then sorts them newest first, marks the oldest with
        /// IsFirst, and replaces ChangeLog as a whole so that its setter raises notifications.
        /// </summary>
        private async Task LoadChangeLog()
        {
            try
            {
                IsLoadingChangeLog = true;
                this.RaisePropertyChanged(nameof(ShowChangeLog));
                IEnumerable<BusinessChangelogItem> data = await _changeLogService.GetBusinessChangeLog(DeliveryLine.DeliveryLineId, "distdeliline");
                foreach (var item in data)
                {
                    item.UnitOfMeasurement = DeliveryLine.Product.SuUOMKey;
                }
                // ToList produces one sorted list, so the item flagged by LastOrDefault is the
                // same object that is placed into ChangeLog.
                data = data.OrderByDescending(x => x.DateGenerated).ToList();
                // After the descending sort, the last item is the oldest. For example, dates Mon,
                // Wed, Tue sort to Wed, Tue, Mon, and Mon gets IsFirst.
                var first = data.LastOrDefault();
                if (first != null)
                {
                    first.IsFirst = true;
                }
                ChangeLog = new ObservableCollection<BusinessChangelogItem>(data);
            }
            finally
            {
                // Cleared in finally so ShowChangeLog can become true again even if the fetch
                // throws.
                IsLoadingChangeLog = false;
                this.RaisePropertyChanged(nameof(ShowChangeLog));
            }
        }

    }
}
