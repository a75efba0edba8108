/*
 * Edits the sort and search filter for return lines. Init takes a copy of the caller's filter and
 * builds one sort option per ReturnsSortOption value. Search pops back with the edited copy. Back
 * pops with null, so the caller's filter stays as it was. SecondaryCommand resets the copy to
 * default sorting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ElroVo.PageModels.Restaurant
{
    public class ReturnsDetailFilterPageModel : BasePageModel
    {
        /// <summary>
        /// If Init gets no ReturnsLineFilterViewModel, this default stays and SortOptions remains
        /// null.
        /// </summary>
        private ViewModels.Filters.ReturnsLineFilterViewModel _filter = new ViewModels.Filters.ReturnsLineFilterViewModel();
        private ObservableCollection<Talteto.Shared.Controls.SortOption> _sortOptions;
        private System.Windows.Input.ICommand _searchCommand;

        public ReturnsDetailFilterPageModel()
        {
            SecondaryCommand = new MvvmHelpers.Commands.Command(ResetFilter);
            SearchCommand = new MvvmHelpers.Commands.Command(async x => await Search());
        }

        public ViewModels.Filters.ReturnsLineFilterViewModel Filter
        {
            get => _filter;
            set
            {
                if (Equals(_filter, value)) return;
                _filter = value;
                RaisePropertyChanged();
            }
        }
        
        public ObservableCollection<Talteto.Shared.Controls.SortOption> SortOptions
        {
            get => _sortOptions;
            set
            {
                if (Equals(_sortOptions, value)) return;
                _sortOptions = value;
                RaisePropertyChanged();
            }
        }

        public System.Windows.Input.ICommand SearchCommand
        {
            get => _searchCommand;
            set
            {
                if (Equals(_searchCommand, value)) return;
                _searchCommand = value;
                RaisePropertyChanged();
            }
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData is ViewModels.Filters.ReturnsLineFilterViewModel filter)
            {
                // A copy with its own PromoReturn list, so edits here stay local until Search.
                // filter.PromoReturn must not be null, since the List constructor throws on null.
                Filter = new ViewModels.Filters.ReturnsLineFilterViewModel()
                {
                    PromoReturn = new List<Talteto.Models.Restaurant.Returns.PromoReturnLine>(filter.PromoReturn),
                    SearchString = filter.SearchString,
                    SortDirection = filter.SortDirection,
                    SortField = filter.SortField
                };

                // A fresh collection on each Init, with no options carried over from an earlier
                // call.
                SortOptions = new ObservableCollection<Talteto.Shared.Controls.SortOption>();
                // One option is created per enum value. Only the field currently sorted on carries
                // the direction; the others get None. Example: ProductName uses the key
                // "returnsdetailfilter.field.productname.label".
                foreach (var option in (Talteto.Models.Enums.ReturnsSortOption[]) Enum.GetValues(typeof(Talteto.Models.Enums.ReturnsSortOption)))
                {
                    SortOptions.Add(
                        new Talteto.Shared.Controls.SortOption(
                            option,
                            GetTranslationForKey($"returnsdetailfilter.field.{option.ToString().ToLowerInvariant()}.label"),
                            option == filter.SortField ? filter.SortDirection : Talteto.Models.Enums.SortDirection.None)
                        );
                }
            }
        }

        /// <summary>
        /// SortOptions is not rebuilt here, so the options shown keep the directions they had
        /// before the reset.
        /// </summary>
        private void ResetFilter()
        {
            // Keeps the same PromoReturn list rather than copying it, clears the search string,
            // and resets sorting to Default ascending.
            Filter = new ViewModels.Filters.ReturnsLineFilterViewModel()
            {
                PromoReturn = Filter.PromoReturn,
                SortDirection = Talteto.Models.Enums.SortDirection.Ascending,
                SortField = Talteto.Models.Enums.ReturnsSortOption.Default
            };
            // Repeats the notification the setter raises when the new filter differs from the old
            // one.
            RaisePropertyChanged(nameof(Filter));
        }

        private async Task Search()
        {
            // The caller receives the edited copy as returned data.
            await PopPageModel(Filter, true);
        }

        /// <summary>
        /// Null tells the caller nothing was chosen; the edits on the copy are dropped.
        /// </summary>
        protected override async Task Back(object data)
        {
            await PopPageModel(null, true);
        }
    }
}
