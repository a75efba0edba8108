/*
 * Edits a private copy of a news stream filter and keeps FilterCount equal to the number of news
 * items the current settings would show. Each toggle command flips one flag, re-raises Filter and
 * recounts. SecondaryCommand resets every setting except the item list, SearchCommand pops with
 * the edited filter, and Back pops with null so the caller's filter stays unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Forms;
using ElroVo.ViewModels.Filters;
using Talteto.Models.Shared.StaticContent;

namespace ElroVo.PageModels.Restaurant
{
    public class NewsStreamFilterPageModel : BasePageModel
    {
        #region Interface Variables
        NewsStreamFilterViewModel _filter = new NewsStreamFilterViewModel();
        int _filterCount;
        ICommand _searchCommand;

        #endregion

        #region Getters and Setters
        /// <summary>
        /// The toggle properties build a new Command on each read, so their names are raised too so
        /// that bindings pick up commands bound to the new filter.
        /// </summary>
        public NewsStreamFilterViewModel Filter { get => _filter; set { if (Equals(_filter, value)) return; _filter = value; RaisePropertyChanged(nameof(ToggleNormalCommand)); RaisePropertyChanged(nameof(ToggleImportantCommand)); RaisePropertyChanged(nameof(ToggleUrgentCommand)); RaisePropertyChanged(nameof(ToggleReadCommand)); RaisePropertyChanged(nameof(TogglePinnedCommand)); RaisePropertyChanged(nameof(ToggleUnreadCommand)); RaisePropertyChanged(nameof(Filter)); } }

        public int FilterCount { get => _filterCount; set { if (_filterCount == value) return; _filterCount = value; RaisePropertyChanged(nameof(FilterCount)); } }

        public ICommand SearchCommand { get => _searchCommand; set { if (Equals(_searchCommand, value)) return; _searchCommand = value; RaisePropertyChanged(nameof(SearchCommand)); } }

        /// <summary>
        /// Raising Filter after changing one of its flags makes bindings re-read the same instance,
        /// then the match count is recomputed.
        /// </summary>
        public ICommand ToggleNormalCommand => new Command(() => { Filter.ShowNormal = !Filter.ShowNormal; RaisePropertyChanged(nameof(Filter)); UpdateFilterCount(); });

        public ICommand ToggleImportantCommand => new Command(() => { Filter.ShowImportant = !Filter.ShowImportant; RaisePropertyChanged(nameof(Filter)); UpdateFilterCount(); });

        public ICommand ToggleUrgentCommand => new Command(() => { Filter.ShowUrgent = !Filter.ShowUrgent; RaisePropertyChanged(nameof(Filter)); UpdateFilterCount(); });

        public ICommand ToggleReadCommand => new Command(() => { Filter.ShowRead = !Filter.ShowRead; RaisePropertyChanged(nameof(Filter)); UpdateFilterCount(); });

        public ICommand TogglePinnedCommand => new Command(() => { Filter.ShowPinned = !Filter.ShowPinned; RaisePropertyChanged(nameof(Filter)); UpdateFilterCount(); });

        public ICommand ToggleUnreadCommand => new Command(() => { Filter.ShowUnread = !Filter.ShowUnread; RaisePropertyChanged(nameof(Filter)); UpdateFilterCount(); });
        #endregion

        public NewsStreamFilterPageModel()
        {
            //Right Button
            SecondaryCommand = new Command(ResetFilter);

            //Call to action button
            SearchCommand = new Command(async (x) => { await Search(); });
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Any other init data keeps the default filter and leaves FilterCount at 0.
            if (!(initData is NewsStreamFilterViewModel filter)) return;

            // Copies the caller's filter, including a new item list, so toggles made here don't
            // touch it unless Search returns it; the copy requires NewsItems to be non-null.
            Filter = new NewsStreamFilterViewModel
            {
                ShowNormal = filter.ShowNormal,
                ShowImportant = filter.ShowImportant,
                SearchString = filter.SearchString,
                ShowPinned = filter.ShowPinned,
                ShowRead = filter.ShowRead,
                ShowUnread = filter.ShowUnread,
                ShowUrgent = filter.ShowUrgent,
                NewsItems = new List<StaticContentItem>(filter.NewsItems)
            };

            UpdateFilterCount();
        }

        #region On Clicked Methods

        void ResetFilter()
        {
            // Keeps the same item list, while every other setting takes the view model's defaults.
            Filter = new NewsStreamFilterViewModel
            {
                NewsItems = Filter.NewsItems
            };
            UpdateFilterCount();
            RaisePropertyChanged(nameof(Filter));
        }   

        /// <summary>
        /// Counts items that pass all three tests: search text, read/pinned state, and severity.
        /// </summary>
        void UpdateFilterCount()
        {
            if (Filter.NewsItems == null) return;

            var count = Filter.NewsItems.Count;

            count = Filter.NewsItems.Count(x =>
            {
                // Case-insensitive match on either description; an empty search string matches
                // every item, and SearchString must not be null.
                var containsSearchText = x.LongDescription.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()) || x.ShortDescription.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant());

                // With none of read, unread and pinned on, this test passes; otherwise an item
                // needs any one match, so with only ShowRead on, an unread pinned item fails until
                // ShowPinned is also on.
                var containsProperyRead = (!Filter.ShowRead && !Filter.ShowUnread && !Filter.ShowPinned) || (x.IsRead && Filter.ShowRead || !x.IsRead && Filter.ShowUnread || x.IsPinned && Filter.ShowPinned);

                // The flags map to codes unlike their names: ShowNormal matches "LOW", ShowUrgent
                // "HIGH" and ShowImportant "NORMAL"; with all three off, every severity passes.
                var containsProperySeverity = !Filter.ShowNormal && !Filter.ShowUrgent && !Filter.ShowImportant || x.Severity == "LOW" && Filter.ShowNormal || x.Severity == "HIGH" && Filter.ShowUrgent || x.Severity == "NORMAL" && Filter.ShowImportant;
                return containsSearchText && containsProperyRead && containsProperySeverity;
            });

            FilterCount = count;
        }

        async Task Search()
        {
            // Returns the edited filter to the page that opened this one.
            await PopPageModel(Filter, true);
        }

        #endregion

        #region Override methods
        /// <summary>
        /// The passed data is ignored and null is returned, so leaving this way discards the edits.
        /// </summary>
        protected override async Task Back(object data)
        {
            await PopPageModel(null, true);
        }

        #endregion
    }
}
