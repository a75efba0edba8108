/*
 * Shows one delivery line and lets the user edit its delivered case count within 0 to 10,000, save
 * it, see its change history, or open claim creation. Init takes the line from a
 * DeliveryCheckItemViewModel, seeds NewQuantity from DeliveredCases and starts loading the change
 * log. The add and remove commands change only the local NewQuantity, and QuantityChanged compares
 * it with the line. Saving sends the count with the line's header and line versions to the
 * delivery service. On success the returned line replaces the current one and the history reloads.
 * IsSavingQuantity and IsLoadingChangeLog drive busy state and ShowChangeLog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using FreshMvvm;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Models.Shared.BusinessChangelogs;
using Talteto.Shared.Services.Interfaces;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels.DeliveryCheck;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant.DeliveryCheck
{
    public class DeliveryProductDetailPageModel : BasePageModel
    {
        private readonly IDeliveryService _deliveryService;
        private readonly IBusinessChangeLogService _changeLogService;

        private ObservableCollection<BusinessChangelogItem> _changeLog =
            new ObservableCollection<BusinessChangelogItem>();

        private DeliveryLine _deliveryLine;

        /// <summary>
        /// The edited case count, kept apart from DeliveryLine.DeliveredCases until a save
        /// succeeds.
        /// </summary>
        private int _newQuantity;

        private ICommand _addQuantityCommand;

        private ICommand _removeQuantityCommand;

        private ICommand _saveNewQuantityCommand;

        private ICommand _createClaimCommand;

        private bool _isSavingQuantity;

        private bool _isLoadingChangeLog;

        /// <summary>
        /// Example: DeliveredCases 5 with NewQuantity 6 gives true. After a successful save both
        /// match and it gives false.
        /// </summary>
        public bool QuantityChanged => DeliveryLine != null && NewQuantity != DeliveryLine.DeliveredCases;

        public DeliveryLine DeliveryLine
        {
            get => _deliveryLine;
            set
            {
                if (Equals(_deliveryLine, value))
                    return;
                _deliveryLine = value;
                // QuantityChanged reads the line, so replacing the line after a save must refresh
                // it.
                RaisePropertyChanged(nameof(QuantityChanged));
                RaisePropertyChanged(nameof(DeliveryLine));
            }
        }

        public ObservableCollection<BusinessChangelogItem> ChangeLog
        {
            get => _changeLog;
            set
            {
                if (Equals(_changeLog, value))
                    return;
                _changeLog = value;
                // ShowChangeLog depends on Count, and LoadChangeLog always assigns a new instance,
                // so it is raised here.
                RaisePropertyChanged(nameof(ShowChangeLog));
                RaisePropertyChanged(nameof(ChangeLog));
            }
        }

        public int NewQuantity
        {
            get => _newQuantity;
            // The setter is private, so only Init, ChangeQuantity and SaveNewQuantity move the
            // value.
            private set
            {
                if (_newQuantity == value)
                    return;
                _newQuantity = value;
                RaisePropertyChanged(nameof(Increasable));
                RaisePropertyChanged(nameof(Decreasable));
                RaisePropertyChanged(nameof(QuantityChanged));
                RaisePropertyChanged(nameof(NewQuantity));
            }
        }

        public ICommand AddQuantityCommand
        {
            get => _addQuantityCommand;
            set
            {
                if (Equals(_addQuantityCommand, value))
                    return;
                _addQuantityCommand = value;
                RaisePropertyChanged(nameof(AddQuantityCommand));
            }
        }

        public ICommand RemoveQuantityCommand
        {
            get => _removeQuantityCommand;
            set
            {
                if (Equals(_removeQuantityCommand, value))
                    return;
                _removeQuantityCommand = value;
                RaisePropertyChanged(nameof(RemoveQuantityCommand));
            }
        }

        public ICommand SaveNewQuantityCommand
        {
            get => _saveNewQuantityCommand;
            set
            {
                if (Equals(_saveNewQuantityCommand, value))
                    return;
                _saveNewQuantityCommand = value;
                RaisePropertyChanged(nameof(SaveNewQuantityCommand));
            }
        }

        public ICommand CreateClaimCommand
        {
            get => _createClaimCommand;
            set
            {
                if (Equals(_createClaimCommand, value))
                    return;
                _createClaimCommand = value;
                RaisePropertyChanged(nameof(CreateClaimCommand));
            }
        }

        /// <summary>
        /// Matches the bound checked in ChangeQuantity: 9,999 gives true and 10,000 gives false.
        /// </summary>
        public bool Increasable => NewQuantity < 10_000;
        
        public bool Decreasable => NewQuantity > 0;
        
        /// <summary>
        /// Stays hidden while a load runs, even if older entries are still in ChangeLog.
        /// </summary>
        public bool ShowChangeLog => ChangeLog.Count > 0 && !IsLoadingChangeLog;

        public bool IsSavingQuantity
        {
            get => _isSavingQuantity;
            set
            {
                if (_isSavingQuantity == value)
                    return;
                _isSavingQuantity = value;
                RaisePropertyChanged(nameof(IsSavingQuantity));
            }
        }

        public bool IsLoadingChangeLog
        {
            get => _isLoadingChangeLog;
            private set
            {
                if (_isLoadingChangeLog == value)
                    return;
                _isLoadingChangeLog = value;
                RaisePropertyChanged(nameof(ShowChangeLog));
                RaisePropertyChanged(nameof(IsLoadingChangeLog));
            }
        }

        public DeliveryProductDetailPageModel(IDeliveryService deliveryService, IBusinessChangeLogService changeLogService)
        {
            _deliveryService = deliveryService;
            _changeLogService = changeLogService;

            // Add and remove touch only NewQuantity. Nothing reaches the server until
            // SaveNewQuantityCommand runs.
            AddQuantityCommand = new Command(() => { ChangeQuantity(true); });

            RemoveQuantityCommand = new Command(() => { ChangeQuantity(false); });

            // The command parameter is ignored.
            SaveNewQuantityCommand = new Command<object>(async x => { await SaveNewQuantity(); });

            CreateClaimCommand = new Command(async () =>
            {
                await PushPageModel<CreateClaimPageModel>();
            });
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            var deliveryLine = initData as DeliveryCheckItemViewModel;

            if (deliveryLine != null)
            {
                DeliveryLine = deliveryLine.DeliveryLine;
                // A null DeliveredCases starts the editor at 0.
                NewQuantity = (int) DeliveryLine.DeliveredCases.GetValueOrDefault();
                // The NewQuantity setter returns early when the value is unchanged, so these are
                // raised explicitly for a newly assigned line.
                RaisePropertyChanged(nameof(Increasable));
                RaisePropertyChanged(nameof(Decreasable));
                RaisePropertyChanged(nameof(QuantityChanged));
                // Not awaited, so Init returns before the history arrives. IsLoadingChangeLog
                // covers that gap.
                LoadChangeLog();
            }
        }

        protected override async Task Back(Object data)
        {
            await PopPageModel();
        }

        private void ChangeQuantity(bool add)
        {
            // Steps by one. Removing at 0 does nothing, because 0 - 1 fails the check.
            if (add && NewQuantity + 1 <= 10_000)
            {
                NewQuantity += 1;
            }
            else if (NewQuantity - 1 >= 0)
            {
                NewQuantity -= 1;
            }

            // Raised even when the value did not move, so button states still refresh.
            RaisePropertyChanged(nameof(Increasable));
            RaisePropertyChanged(nameof(Decreasable));
            RaisePropertyChanged(nameof(QuantityChanged));
        }

        private async Task SaveNewQuantity()
        {
            try
            {
                // Nothing is sent when the edited count equals the stored count, with null read as
                // 0. The finally block still runs.
                if (NewQuantity != (int) DeliveryLine.DeliveredCases.GetValueOrDefault())
                {
                    IsSavingQuantity = true;
                    
                    // An ID that does not parse as an integer is sent as -1.
                    var id = int.TryParse(DeliveryLine.DeliveryLineId, out var convertedId) ? convertedId : -1;

                    // The result's first item is treated as the success flag and its second as the
                    // updated delivery.
                    var result = await _deliveryService.UpdateDeliveryLine(
                        id
                        , DeliveryLine.HeaderVersion.Value
                        , DeliveryLine.Version.Value
                        , NewQuantity
                    );

                    if (result != null && result.Item1)
                    {
                        // The first line of the first display group is taken as the updated line.
                        // If the save succeeded but no lines came back, the edited values stay and
                        // no alert is shown.
                        if (result.Item2.DisplayGroups.Any()
                            && result.Item2.DisplayGroups.FirstOrDefault()
                                .DeliveryLines.Any())
                        {
                            DeliveryLine = result.Item2.DisplayGroups.FirstOrDefault().DeliveryLines
                                .FirstOrDefault();
                            // Resyncs to the server's count, so QuantityChanged becomes false.
                            NewQuantity = (int) DeliveryLine.DeliveredCases.GetValueOrDefault();
                            RaisePropertyChanged(nameof(Increasable));
                            RaisePropertyChanged(nameof(Decreasable));
                            RaisePropertyChanged(nameof(QuantityChanged));
                            LoadChangeLog();
                            // Returning inside try still runs the finally, which clears
                            // IsSavingQuantity.
                            return;
                        }
                    }
                    else
                    {
                        // Reached for a null result or a failed flag. NewQuantity keeps the edited
                        // value, so the user can retry.
                        await _dialogService.ShowAlertAsync(GetTranslationForKey("deliverylinedetail.alert.cannotchangequantity.label"),
                            GetTranslationForKey("generic.warning.warningtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                    }
                }
            }
            finally
            {
                // Cleared on every exit path. An exception still propagates out of the command's
                // async lambda.
                IsSavingQuantity = false;
            }
        }

        private async Task LoadChangeLog()
        {
            try
            {
                IsLoadingChangeLog = true;
                RaisePropertyChanged(nameof(ShowChangeLog));
                // Fetches history keyed by this line's ID.
                var items = await _changeLogService.GetBusinessChangeLog(DeliveryLine.DeliveryLineId, "distdeliline");

                foreach (var item in items)
                {
                    // Each entry is stamped with the product's unit key for display.
                    item.UnitOfMeasurement = DeliveryLine.Product.SuUOMKey;
                }

                // Sorts newest first. LastOrDefault then returns the oldest entry, which is the
                // one marked IsFirst.
                items = items.OrderByDescending((x) => x.DateGenerated).ToList();
                var lastChange = items.LastOrDefault();

                if (lastChange != null)
                {
                    lastChange.IsFirst = true;
                }
                
                // Assigning a new instance fires the setter, which raises both ChangeLog and
                // ShowChangeLog.
                ChangeLog = new ObservableCollection<BusinessChangelogItem>(items);
            }
            finally
            {
                // Cleared even when the fetch throws, so ShowChangeLog can reappear with the
                // previous entries.
                IsLoadingChangeLog = false;
                RaisePropertyChanged(nameof(ShowChangeLog));
            }
        }
    }
}
