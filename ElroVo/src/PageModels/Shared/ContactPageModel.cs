/*
 * Loads contact locations from the contact service into bindable collections for a page, lets the
 * user filter them by country, and opens a tapped contact URI with the platform launcher.
 * LoadContactData keeps the unfiltered list in AllTaltetoLocations, fills LocationsList with each
 * location's country and shows every location in TaltetoLocations. Setting SelectedTaltetoLocation
 * then refills TaltetoLocations from AllTaltetoLocations. Loading runs on Init and again when the
 * connection is restored while the page is showing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Talteto.Models.Shared;
using Talteto.Shared.Services.Restaurant.Interfaces;
using MvvmHelpers;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace ElroVo.PageModels.Shared
{
    public class ContactPageModel : BasePageModel
    {
        private readonly IContactService _contactService;
        private ObservableRangeCollection<string> _locationsList = new ObservableRangeCollection<string>();
        private ObservableRangeCollection<TaltetoLocation> _taltetoLocations = new ObservableRangeCollection<TaltetoLocation>();
        private string _selectedTaltetoLocation;
        /// <summary>
        /// Unfiltered copy from the last non-empty load, so each country filter starts from the
        /// full set rather than from an earlier filtered result.
        /// </summary>
        private List<TaltetoLocation> AllTaltetoLocations;

        public ObservableRangeCollection<string> LocationsList
        {
            get => _locationsList;
            set
            {
                if (Equals(_locationsList, value))
                {
                    return;
                }

                _locationsList = value;
                RaisePropertyChanged(nameof(LocationsList));
            }
        }

        public ObservableRangeCollection<TaltetoLocation> TaltetoLocations
        {
            get => _taltetoLocations;
            set
            {
                if (Equals(_taltetoLocations, value))
                {
                    return;
                }

                _taltetoLocations = value;
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(TaltetoLocations));
            }
        }

        /// <summary>
        /// This reads the live collection, so the UI only sees a new value when a HasData change is
        /// raised, and every path here that changes TaltetoLocations raises it.
        /// </summary>
        public bool HasData => TaltetoLocations.Count > 0;

        public ICommand TapContactMethodCommand { get; }

        public string SelectedTaltetoLocation
        {
            get => _selectedTaltetoLocation;
            set
            {
                if (string.Equals(_selectedTaltetoLocation, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedTaltetoLocation = value;
                RaisePropertyChanged(nameof(SelectedTaltetoLocation));
                
                // Countries are compared with ordinal equality, so only locations whose
                // CountryDescription matches the picked string exactly stay. A string that matches
                // none leaves the list empty.
                TaltetoLocations.ReplaceRange(AllTaltetoLocations?.Where((l) => l.CountryDescription == _selectedTaltetoLocation));
                
                // ReplaceRange changes the collection in place and never runs the
                // TaltetoLocations setter, so HasData has to be raised here by hand.
                RaisePropertyChanged(nameof(HasData));
            }
        }
        
        public ContactPageModel(IContactService contactService)
        {
            _contactService = contactService;
            TapContactMethodCommand = new Command<Uri>(async x => await TapContactMethod(x));
        }

        /// <summary>
        /// Because this is async void, Init returns before loading finishes. LoadContactData
        /// catches and reports its own exceptions.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            await LoadContactData();
        }

        public async Task LoadContactData()
        {
            try
            {
                IsBusy = true;
                // This is set to true at the start of each load. Only an empty result while
                // offline turns it false, and an empty result while connected leaves it true.
                HasCachedData = true;
                var results = await _contactService.GetContactInformation(false);

                // An empty result keeps whatever the collections held from a previous load.
                if (results.Any())
                {
                    AllTaltetoLocations = results.ToList();
                    LocationsList.ReplaceRange(results.Select(l => l.CountryDescription));
                    TaltetoLocations.ReplaceRange(results);
                    RaisePropertyChanged(nameof(HasData));
                }
                else if(!IsConnected)
                {
                    HasCachedData = false;
                    RaisePropertyChanged(nameof(HasCachedData));
                }
            }
            catch (Exception e)
            {
                _errorReportingService.ReportError(e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task TapContactMethod(Uri uri)
        {
            // A null URI from the binding is ignored.
            if (uri != null)
            {
                await Launcher.OpenAsync(uri);
            }
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            ConnectionRestored += ContactPageModel_ConnectionRestored;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            ConnectionRestored -= ContactPageModel_ConnectionRestored;
        }

        /// <summary>
        /// The handler is attached only between appearing and disappearing, so each visit adds one
        /// handler and a hidden page does not reload.
        /// </summary>
        protected async void ContactPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            await LoadContactData();
        }
    }
}
