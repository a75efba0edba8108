/*
 * Runs a step-by-step wizard that creates a new local event or edits an existing one, held in
 * LocalEventModel and moved through page positions 0 to 6 by ChangeWizardPage. Init first loads
 * the repeat-unit, category and cluster dictionaries from the events service, and when handed an
 * int id it loads that event into the model through the same dictionaries. Moving forward is gated
 * by ValidatePage, and pages 3 and 4 are skipped in both directions when MoreLessAverage is false.
 * SaveEditEvent maps the model back with those dictionaries, sends it to the service, and pops
 * with the saved view on success. Closing goes through a confirmation overlay built in
 * SetupOverlays.
 */
using FormsToolkit;
using Talteto.Models.Restaurant.Events;
using Talteto.Shared.Controls.Overlays;
using Talteto.Shared.Helpers;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.Mappings;
using ElroVo.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class EventWizardCreateEditPageModel : BasePageModel
    {
        #region Interface Variables

        const int MinTitleLength = 3;
        private readonly IEventsService _eventsService;
        /// <summary>
        /// Starts as a blank new event carrying the minimum title length, and Init replaces it only
        /// when an event id is passed in.
        /// </summary>
        EventCreateEditViewModel _localEvent = new EventCreateEditViewModel { MinTitleLength = MinTitleLength };
        Overlay _confirmCloseOverlay;
        ICommand _nextPageCommand;
        ICommand _backPageCommand;
        ICommand _createEventCommand;
        ICommand _categorySelectedCommand;
        ICommand _localEventClusterSelectedCommand;
        ICommand _moreLessAverageChangedCommand;
        ICommand _selectDateUnitCommand;
        ICommand _salesImpactCommand;
        ICommand _closeCreateEventCommand;
        /// <summary>
        /// Zero-based wizard page index: forward moves stop at 6 and backward moves at 0 leave the
        /// wizard instead of going lower.
        /// </summary>
        int _currentWizardPagePosition;
        Dictionary<string, string> _repeatDateUnits;
        Dictionary<string, string> _categories;
        Dictionary<string, string> _localEventClusters;

        #endregion

        #region Getters and Setters

        protected Overlay ConfirmCloseOverlay { get => _confirmCloseOverlay; set { if (Equals(_confirmCloseOverlay, value)) return; _confirmCloseOverlay = value; RaisePropertyChanged(nameof(ConfirmCloseOverlay)); } }

        /// <summary>
        /// CreateEventButtonText is raised as well because its create/edit label depends on
        /// IsNewEvent of whichever model is now set.
        /// </summary>
        public EventCreateEditViewModel LocalEventModel { get => _localEvent; set { if (Equals(_localEvent, value)) return; _localEvent = value; RaisePropertyChanged(nameof(CreateEventButtonText)); RaisePropertyChanged(nameof(LocalEventModel)); } }

        public ICommand NextPageCommand { get => _nextPageCommand; set { if (Equals(_nextPageCommand, value)) return; _nextPageCommand = value; RaisePropertyChanged(nameof(NextPageCommand)); } }

        public ICommand BackPageCommand { get => _backPageCommand; set { if (Equals(_backPageCommand, value)) return; _backPageCommand = value; RaisePropertyChanged(nameof(BackPageCommand)); } }

        public ICommand CreateEventCommand { get => _createEventCommand; set { if (Equals(_createEventCommand, value)) return; _createEventCommand = value; RaisePropertyChanged(nameof(CreateEventCommand)); } }

        public ICommand CategorySelectedCommand { get => _categorySelectedCommand; set { if (Equals(_categorySelectedCommand, value)) return; _categorySelectedCommand = value; RaisePropertyChanged(nameof(CategorySelectedCommand)); } }
        
        public ICommand LocalEventClusterSelectedCommand { get => _localEventClusterSelectedCommand; set { if (Equals(_localEventClusterSelectedCommand, value)) return; _localEventClusterSelectedCommand = value; RaisePropertyChanged(nameof(LocalEventClusterSelectedCommand)); } }

        public ICommand MoreLessAverageChangedCommand { get => _moreLessAverageChangedCommand; set { if (Equals(_moreLessAverageChangedCommand, value)) return; _moreLessAverageChangedCommand = value; RaisePropertyChanged(nameof(MoreLessAverageChangedCommand)); } }

        public ICommand SelectDateUnitCommand { get => _selectDateUnitCommand; set { if (Equals(_selectDateUnitCommand, value)) return; _selectDateUnitCommand = value; RaisePropertyChanged(nameof(SelectDateUnitCommand)); } }

        public ICommand SalesImpactCommand { get => _salesImpactCommand; set { if (Equals(_salesImpactCommand, value)) return; _salesImpactCommand = value; RaisePropertyChanged(nameof(SalesImpactCommand)); } }

        public ICommand CloseCreateEventCommand { get => _closeCreateEventCommand; set { if (Equals(_closeCreateEventCommand, value)) return; _closeCreateEventCommand = value; RaisePropertyChanged(nameof(CloseCreateEventCommand)); } }

        public int CurrentWizardPagePosition { get => _currentWizardPagePosition; set { if (_currentWizardPagePosition == value) return; _currentWizardPagePosition = value; RaisePropertyChanged(nameof(CurrentWizardPagePosition)); } }

        public Dictionary<string, string> RepeatDateUnits { get => _repeatDateUnits; internal set { if (Equals(_repeatDateUnits, value)) return; _repeatDateUnits = value; RaisePropertyChanged(nameof(RepeatDateUnits)); } }

        public Dictionary<string, string> LocalEventCategories { get => _categories; internal set { if (Equals(_categories, value)) return; _categories = value; RaisePropertyChanged(nameof(LocalEventCategories)); } }

        public Dictionary<string, string> LocalEventClusters { get => _localEventClusters; internal set { if (Equals(_localEventClusters, value)) return; _localEventClusters = value; RaisePropertyChanged(nameof(LocalEventClusters)); } }

        /// <summary>
        /// Upper-cased label that reads "create" for a new event and "edit" otherwise.
        /// </summary>
        public string CreateEventButtonText => LocalEventModel.IsNewEvent ? GetTranslationForKey("eventwizard.page.createevent.label").ToUpper() : GetTranslationForKey("eventwizard.page.editevent.label").ToUpper();

        /// <summary>
        /// Validation text formatted with the same MinTitleLength (3) given to the model.
        /// </summary>
        public string TitleValidationMessage => GetFormattedTranslationForKey("eventwizard.validation.title.label", MinTitleLength);

        #endregion

        #region Constructors

        public EventWizardCreateEditPageModel(IEventsService eventsService)
        {
            _eventsService = eventsService;

            NextPageCommand = new Command(async () =>
            {
                await ChangeWizardPage(true);
            });

            BackPageCommand = new Command(async () =>
            {
                await ChangeWizardPage(false);
            });

            // Choosing more or less than average advances the wizard, so the page 2 skip rule in
            // ChangeWizardPage applies right away.
            MoreLessAverageChangedCommand = new Command(async () =>
            {
                await ChangeWizardPage(true);
            });

            // Steps back one page, the same way BackPageCommand does.
            SalesImpactCommand = new Command(async () =>
            {
                await ChangeWizardPage(false);
            });

            CreateEventCommand = new Command(SaveEditEvent);

            // The base PrimaryCommand only asks for confirmation, and the wizard is actually
            // closed by CloseCreateEventCommand.
            PrimaryCommand = new Command(ShowConfirmCloseOverlay);

            CloseCreateEventCommand = new Command(async () =>
            {
                // Pops with null data, so the caller receives no event.
                await PopPageModel(null, false);
            });

            SelectDateUnitCommand = new Command(async () =>
            {
                // The sheet lists the display values of the service's repeat units, and the chosen
                // display text, not its key, is what gets stored.
                string action = (await CoreMethods.DisplayActionSheet(string.Empty, GetTranslationForKey("eventwizard.form.cancel.button"), null, eventsService.RepeatDateUnits.Values.ToArray()));
                // Picking cancel clears the unit to null rather than keeping the earlier choice.
                LocalEventModel.EventRepeatDateUnit = action != GetTranslationForKey("eventwizard.form.cancel.button") ? action : null;
            });

            CategorySelectedCommand = new Command<KeyValuePair<string, string>>(async (category) =>
            {
                string action = GetTranslationForKey("eventwizard.form.cancel.button");
                // Stores the display value, or null if it equals the cancel text, then advances,
                // which validates page 0 through IsCategoryValid.
                LocalEventModel.CategorySelected = category.Value != action ? category.Value : null;
                await ChangeWizardPage(true);
            });

            LocalEventClusterSelectedCommand = new Command<KeyValuePair<string, string>>(async (hasSalesImpactOn) =>
            {
                string action = GetTranslationForKey("eventwizard.form.cancel.button");
                // Same pattern for the cluster choice, stored in HasSalesImpactOn and checked by
                // IsSalesImpactValid on page 3.
                LocalEventModel.HasSalesImpactOn = hasSalesImpactOn.Value != action ? hasSalesImpactOn.Value : null;
                await ChangeWizardPage(true);
            });
        }

        #endregion

        #region On Clicked Methods

        async Task ChangeWizardPage(bool incrementPage)
        {
            if (incrementPage)
            {
                // Turned on before validating so the view can show errors, and turned off only
                // after a successful move, so a failed page keeps its errors visible.
                LocalEventModel.CheckValidation = true;
                // From page 2 with MoreLessAverage false, the wizard jumps straight to page 5
                // (When) and skips pages 3 and 4 without validating them.
                if (CurrentWizardPagePosition == 2 && !LocalEventModel.MoreLessAverage)
                {
                    CurrentWizardPagePosition = 5;
                    LocalEventModel.CheckValidation = false;
                }
                else
                {
                    // The page must pass validation and be below 6, so for example page 5 with a
                    // valid When goes to 6, and no move is made from 6.
                    if (CurrentWizardPagePosition < 6 && ValidatePage(CurrentWizardPagePosition))
                    {
                        CurrentWizardPagePosition++;
                        LocalEventModel.CheckValidation = false;
                    }
                }
            }
            else
            {
                if (CurrentWizardPagePosition == 0)
                {
                    // Going back from the first page leaves the wizard and passes false to the
                    // previous page.
                    await PopPageModel(false, false);
                }
                else
                {
                    // Mirrors the forward skip so that going back from page 5 returns to 2 when
                    // pages 3 and 4 were skipped.
                    if (CurrentWizardPagePosition == 5 && !LocalEventModel.MoreLessAverage)
                    {
                        CurrentWizardPagePosition = 2;
                    }
                    else if (CurrentWizardPagePosition - 1 >= 0)
                    {
                        CurrentWizardPagePosition--;
                    }
                }
            }
        }


        /// <summary>
        /// Handler behind CreateEventCommand, declared async void, so every failure is caught here
        /// and the loading flag is always cleared in finally.
        /// </summary>
        async void SaveEditEvent()
        {
            try
            {
                IsLoading = true;

                var eventView = LocalEventModel.ToLocalEventView(LocalEventCategories, LocalEventClusters, RepeatDateUnits);

                // The second argument is true only for an existing event, which is one with an id
                // above 0.
                var saved = await _eventsService.AddEditLocalEvent(eventView, LocalEventModel.EventId > 0);

                if (saved)
                {
                    // The mapped view is handed back to the page that opened the wizard.
                    await PopPageModel(eventView, false);
                }
                else
                {
                    // A false result shows the same alert as an exception, but only the exception
                    // is also reported.
                    await _dialogService.ShowAlertAsync(GetTranslationForKey("eventwizard.alert.eventnotsavedmessage.label"), GetTranslationForKey("eventwizard.alert.eventnotsavedtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                await _dialogService.ShowAlertAsync(GetTranslationForKey("eventwizard.alert.eventnotsavedmessage.label"), GetTranslationForKey("eventwizard.alert.eventnotsavedtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
            }
            finally
            {
                IsLoading = false;
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Declared async void, so any failure while loading is reported and shown in an alert
        /// instead of being thrown to the caller.
        /// </summary>
        public override async void Init(object initData)
        {
            try
            {
                base.Init(initData);
                IsLoading = true;
                // The dictionaries must be set before the event is mapped below, because the
                // mapping reads them.
                RepeatDateUnits = _eventsService.RepeatDateUnits;
                LocalEventCategories = _eventsService.LocalEventCategories;
                LocalEventClusters = _eventsService.LocalEventClusters;

                // Only an int means edit, and any other init data keeps the blank new-event model.
                if (initData != null && initData is int)
                {
                    var eventId = (int)initData;
                    var localEvent = await _eventsService.GetLocalEvent(eventId);
                    LocalEventModel = localEvent.ToLocalEventViewModel(LocalEventCategories, LocalEventClusters, RepeatDateUnits);
                }
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportError(ex);
                await _dialogService.ShowAlertAsync(GetTranslationForKey("eventwizard.alert.eventnotopenedmessage.label"), GetTranslationForKey("eventwizard.alert.eventnotopenedtitle.label"), GetTranslationForKey("generic.alert.ok.button"));
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Platform back steps through wizard pages, and only on page 0 does it fall through to the
        /// base navigation.
        /// </summary>
        protected override async Task Back(object data)
        {
            if (CurrentWizardPagePosition > 0)
            {
                await ChangeWizardPage(false);
            }
            else
            {
                await base.Back(data);
            }
        }

        /// <summary>
        /// Maps each page index to the model check that must pass before leaving that page.
        /// </summary>
        bool ValidatePage(int pageNum)
        {
            switch (pageNum)
            {
                case 0:
                    return LocalEventModel.IsCategoryValid;
                case 1:
                    return LocalEventModel.IsTitleValid;
                case 2:
                    //Needs to be default as the user can select whatever they want and this will need to be cached!
                    return true;
                case 3:
                    return LocalEventModel.IsSalesImpactValid;
                case 4:
                    return LocalEventModel.IsImpactValid;
                case 5:
                    return LocalEventModel.IsWhenValid;
                // Page 6 and any other index fail, so the forward move from the last page is also
                // blocked here.
                default:
                    return false;
            }
        }

        #endregion

        #region Overlays

        protected override void SetupOverlays()
        {
            base.SetupOverlays();

            // The overlay body is the view resource named ConfirmClose, looked up on CurrentPage.
            ConfirmCloseOverlay = new Overlay { Template = new ControlTemplate(typeof(IconOverlayTemplate)), Content = ResourceFinder.GetLocalResource<View>(CurrentPage, "ConfirmClose") };
        }

        /// <summary>
        /// Fills in the shared overlay title, pumpkin colours, animated warning icon and "continue
        /// anyway" button text before showing the close confirmation.
        /// </summary>
        void ShowConfirmCloseOverlay()
        {
            OverlayTitle = GetTranslationForKey("generic.action.confirmclose.label");
            OverlayHeaderBackgroundColor = ResourceFinder.Get<Color>("pumpkin");
            OverlayIconBackgroundColor = ResourceFinder.Get<Color>("pumpkin");
            HasLightOverlayHeader = true;
            OverlayAnimatedIcon = "exclamationmark.json";
            HasAnimatedIcon = true;
            OverlayButtonText = GetTranslationForKey("generic.action.continueanyway.button");
            ShowOverlay(ConfirmCloseOverlay);
        }
        #endregion
    }
}
