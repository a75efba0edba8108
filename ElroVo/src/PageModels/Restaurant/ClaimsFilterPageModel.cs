/*
 * Lets the user edit a claim-list filter (search text and sort choice) and hands it back to the
 * calling page only when they search. Init builds its own Filter from the incoming one, with a new
 * list of the same claims, so edits here stay local until Search pops the page and returns Filter.
 * Back pops with null instead. SortOptions holds one entry per ClaimsSortOption value, and only
 * the caller's current sort field carries a direction. FilterCount is the number of claims
 * matching the search text, recomputed on Init and on reset.
 */
using Talteto.Shared.Controls;
using ElroVo.ViewModels.Filters;
using FreshMvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using System.Linq;
using Talteto.Models.Enums;

namespace ElroVo.PageModels.Restaurant
{
    public class ClaimsFilterPageModel : BasePageModel
    {
        /// <summary>
        /// Starts as an empty filter so bindings have a value before Init runs.
        /// </summary>
        private ClaimFilterViewModel _filter = new ClaimFilterViewModel();
        public ClaimFilterViewModel Filter
        {
            get => _filter;
            set
            {
                if (Equals(_filter, value))
                {
                    return;
                }

                _filter = value;
                RaisePropertyChanged();
            }
        }

        private int _filterCount;
        public int FilterCount
        {
            get => _filterCount;
            set
            {
                if (_filterCount == value)
                {
                    return;
                }
                _filterCount = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<SortOption> _sortOptions;
        public ObservableCollection<SortOption> SortOptions
        {
            get => _sortOptions;
            set
            {
                if (Equals(_sortOptions, value))
                {
                    return;
                }

                _sortOptions = value;
                RaisePropertyChanged();
            }
        }

        private ICommand _searchCommand;
        public ICommand SearchCommand
        {
            get => _searchCommand;
            set
            {
                if (Equals(_searchCommand, value))
                {
                    return;
                }

                _searchCommand = value;
                RaisePropertyChanged();
            }
        }

        public ClaimsFilterPageModel() : base()
        {
            // The secondary toolbar action clears the filter instead of leaving the page.
            SecondaryCommand = new Command(ResetFilter);
            // The command parameter is ignored.
            SearchCommand = new Command<object>(async (x) => await Search());
        }
        public override void Init(object initData)
        {
            base.Init(initData);

            var viewModel = initData as ClaimFilterViewModel;

            // If initData is not a ClaimFilterViewModel, Filter stays the default empty one,
            // SortOptions stays null and FilterCount is not computed.
            if (viewModel != null)
            {
                Filter = new ClaimFilterViewModel()
                {
                    Claims = viewModel.Claims == null ? new List<Talteto.Models.Restaurant.Claims.Claim>() : new List<Talteto.Models.Restaurant.Claims.Claim>(viewModel.Claims),
                    SearchString = viewModel.SearchString,
                    SortDirection = viewModel.SortDirection,
                    SortField = viewModel.SortField
                };

                SortOptions = new ObservableCollection<SortOption>();

                // Lists every value of the enum, so a new enum member appears here once its
                // translation key exists.
                foreach (Talteto.Models.Enums.ClaimsSortOption value in Enum.GetValues(typeof(Talteto.Models.Enums.ClaimsSortOption)))
                {
                    // The label key uses the lowercase enum name. Only the option equal to the
                    // caller's SortField gets the caller's SortDirection; every other option gets
                    // SortDirection.None.
                    SortOptions.Add(new SortOption(value, this.GetTranslationForKey($"claimsfilter.field.{value.ToString().ToLowerInvariant()}.label"), value == viewModel.SortField ? viewModel.SortDirection : SortDirection.None));
                }

                UpdateFilterCount();
            }
        }

        private void ResetFilter()
        {
            // Keeps the same claim list but leaves SearchString at its default, sorts ascending
            // and sets no sort field.
            Filter = new ClaimFilterViewModel()
            {
                Claims = Filter.Claims,
                SortDirection = Talteto.Models.Enums.SortDirection.Ascending,
                SortField = Talteto.Models.Enums.ClaimsSortOption.None
            };

            UpdateFilterCount();

            RaisePropertyChanged(nameof(Filter));
        }

        private void UpdateFilterCount()
        {
            if (Filter.Claims != null)
            {
                var count = Filter.Claims.Count;

                // A claim counts if the search text appears, ignoring case, in the product key,
                // the long description, the claim id or the state key. Each claim must have a
                // Product. With an empty SearchString every claim counts, because the claim id
                // text is never empty and Contains("") is true. With "ab", a claim whose StateKey
                // is "AB12" counts.
                count = Filter.Claims.Count(x =>
                                                (!string.IsNullOrEmpty(x.Product.ConsolidatedSuKey) && x.Product.ConsolidatedSuKey.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())) ||
                                                (!string.IsNullOrEmpty(x.Product.LongDescr) && x.Product.LongDescr.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())) ||
                                                (x.ClaimId.ToString().ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant())) ||
                                                (!string.IsNullOrEmpty(x.StateKey) && x.StateKey.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()))
                                            );
                FilterCount = count;
            }
        }

        private async Task Search()
        {
            // Returns the edited Filter to the previous page model through ReverseInit.
            await this.PopPageModel(Filter, true);
        }

        protected override async System.Threading.Tasks.Task Back(object data)
        {
            // Returning null lets the caller tell a cancel from a search.
            await this.PopPageModel(null, true);
        }
    }
}
