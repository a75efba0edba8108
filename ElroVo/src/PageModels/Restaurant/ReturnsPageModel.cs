/*
 * Shows a searchable list of promotion returns fetched from the returns service. Init, a reverse
 * navigation that returns true and a restored connection all call LoadItems. LoadItems stores the
 * full list in _allReturns and then calls Repopulate, which filters that cached list into the
 * bound Returns collection. Editing SearchText therefore re-filters without another service call,
 * and selecting a row pushes the detail page model with the chosen return.
 */
using Talteto.Models.Restaurant.Returns;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels.Filters;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class ReturnsPageModel : BasePageModel
    {
        private readonly IReturnsService _returnsService;
        
        /// <summary>
        /// Replacing the collection also notifies HasData, because HasData is computed from its
        /// count.
        /// </summary>
        public ObservableRangeCollection<PromoReturn> Returns { get { return returns; } set { if (Equals(returns, value)) return; returns = value; RaisePropertyChanged(nameof(HasData)); RaisePropertyChanged(); } }
        private ObservableRangeCollection<PromoReturn> returns = new ObservableRangeCollection<PromoReturn>();

        private bool isLoadingReturns;
        public bool IsLoadingReturns { get { return isLoadingReturns; } set { if (isLoadingReturns == value) return; isLoadingReturns = value; RaisePropertyChanged(); } }

        /// <summary>
        /// Hides the base HasData with the count of the filtered list; it has no backing field, so
        /// changes to Returns are followed by an explicit notification for it.
        /// </summary>
        public new bool HasData => Returns.Count > 0;

        public ICommand ItemSelectedCommand { get { return itemSelectedCommand; } set { if (Equals(itemSelectedCommand, value)) return; itemSelectedCommand = value; RaisePropertyChanged(); } }
        private ICommand itemSelectedCommand;

        public ReturnsLineFilterViewModel Filter { get { return filter; } set { if (Equals(filter, value)) return; filter = value; RaisePropertyChanged(nameof(SearchText)); RaisePropertyChanged(); } }
        private ReturnsLineFilterViewModel filter = new ReturnsLineFilterViewModel();
        /// <summary>
        /// The search string is stored in Filter; a change re-runs Repopulate over the cached list
        /// and notifies both SearchText and Filter.
        /// </summary>
        public string SearchText { get { return Filter.SearchString; } set { if (Filter.SearchString == value) return; Filter.SearchString = value ?? string.Empty; if (value != null) { Filter.SearchString = value; Repopulate(); RaisePropertyChanged(); RaisePropertyChanged(nameof(Filter)); } } }
        
        /// <summary>
        /// Unfiltered result of the last service call; ApplyFilter starts from this list, not from
        /// Returns.
        /// </summary>
        private List<PromoReturn> _allReturns = new List<PromoReturn>();

        public ReturnsPageModel(IReturnsService returnsService)
        {
            _returnsService = returnsService;
            ItemSelectedCommand = new Command<PromoReturn>(async x => await ItemSelected(x));
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            LoadItems();
        }

        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            // Reloads only when the page popped back to this one passed true; any other value,
            // including null, keeps the current list.
            if (returnedData is bool b && b)
                LoadItems();
        }

        private async Task ItemSelected(PromoReturn item)
        {

            if (item != null)
            {
                await this.PushPageModel<ReturnsDetailPageModel>(item);
            }
        }

        private async void LoadItems()
        {
            try
            {
                // IsLoading keeps a second load from starting while one is awaiting the service.
                if (IsLoading)
                    return;

                IsLoading = true;

                _allReturns = await _returnsService.GetAllReturns();
                await Repopulate();
            }
            catch (Exception exc)
            {
                _errorReportingService.ReportError(exc);
                await ShowGenericErrorMessage();
            }
            finally
            {
                RaisePropertyChanged(nameof(HasData));
                IsLoading = false;
            }
        }

        /// <summary>
        /// Keeps returns whose long or short description contains the search string, comparing both
        /// in lower case, and sorts them by EndQuestPeriod ascending. An empty search string
        /// matches every return, and "bag" matches a header described as "Safe Bag Promo".
        /// </summary>
        private List<PromoReturn> ApplyFilter(IEnumerable<PromoReturn> returns)
        {
            return returns
                .Where(x => x.PromoReturnHeader.LongDescr.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()) || x.PromoReturnHeader.ShortDescr.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()))
                .OrderBy(x => x.PromoReturnHeader.EndQuestPeriod)
                .ToList();
        } 

        private async Task Repopulate()
        {
            IsLoadingReturns = true;

            try
            {
                var filteredReturns = ApplyFilter(_allReturns);

                // Clearing and adding a range into the same instance keeps the view bound to
                // Returns; the setter is not used here.
                Returns.Clear();
                Returns.AddRange(filteredReturns);

                RaisePropertyChanged(nameof(HasData));
            }
            catch (Exception exc)
            {
                _errorReportingService.ReportError(exc);
                await ShowGenericErrorMessage();
            }
            finally
            {
                IsLoadingReturns = false;
            }
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);

            // Subscribed while visible and removed on disappearing, so a connection restored on
            // another page does not reload this one and repeated appearances do not stack
            // handlers.
            ConnectionRestored += ReturnsPageModel_ConnectionRestored;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);

            ConnectionRestored -= ReturnsPageModel_ConnectionRestored;
        }

        protected void ReturnsPageModel_ConnectionRestored(object sender, EventArgs e)
        {
            LoadItems();
        }
    }
}
