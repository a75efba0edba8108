/*
 * Loads document catalogs from the document service and groups each catalog's blobs under its long
 * description. It exposes them as a bindable list that a search string narrows. Init calls
 * LoadItems, which stores the full list in _allDocuments and calls Repopulate. Repopulate runs
 * ApplyFilter over that list and refills the same Documents collection. Setting SearchText writes
 * into the shared Filter and runs Repopulate again. While the view is visible, a restored
 * connection reloads everything, and selecting an item whose path is a web address opens it in a
 * browser.
 */
using Talteto.Models.Shared.StaticContent;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Filters;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroVo.PageModels.Shared
{
    public class DocumentsPageModel : BasePageModel
    {
        private readonly IDocumentService _documentService;

        /// <summary>
        /// Repopulate refills this same instance in place, so the setter and its HasData
        /// notification run only when a whole new collection is assigned.
        /// </summary>
        public ObservableRangeCollection<DocumentGrouping> Documents
        {
            get => _documents;
            set
            {
                if (object.Equals(_documents, value))
                {
                    return;
                }

                _documents = value;
                RaisePropertyChanged(nameof(HasData));
                RaisePropertyChanged(nameof(Documents));
            }
        }

        public bool IsLoadingDocuments
        {
            get => _isLoadingDocuments;
            set
            {
                if (_isLoadingDocuments == value)
                {
                    return;
                }

                _isLoadingDocuments = value;
                RaisePropertyChanged(nameof(IsLoadingDocuments));
            }
        }

        /// <summary>
        /// Reads the count of the current collection, so it has to be raised again whenever the
        /// contents change; Repopulate and LoadItems do this explicitly.
        /// </summary>
        public bool HasData => Documents.Count > 0;

        public ICommand ItemSelectedCommand
        {
            get => _itemSelectedCommand;
            set
            {
                if (object.Equals(_itemSelectedCommand, value))
                {
                    return;
                }

                _itemSelectedCommand = value;
                RaisePropertyChanged(nameof(ItemSelectedCommand));
            }
        }

        public DocumentFilterViewModel Filter
        {
            get => _filter;
            set
            {
                if (object.Equals(_filter, value))
                {
                    return;
                }

                _filter = value;
                RaisePropertyChanged(nameof(SearchText));
                RaisePropertyChanged(nameof(Filter));
            }
        }

        /// <summary>
        /// Passes through to Filter.SearchString. A null value stores an empty string but skips the
        /// rebuild and the change notifications. Any other new value rebuilds the list at once.
        /// </summary>
        public string SearchText
        {
            get => Filter.SearchString;
            set
            {
                if (Filter.SearchString == value)
                {
                    return;
                }

                Filter.SearchString = value ?? string.Empty;

                if (value != null)
                {
                    Filter.SearchString = value;
                    Repopulate();
                    RaisePropertyChanged(nameof(SearchText));
                    RaisePropertyChanged(nameof(Filter));
                }
            }
        }

        /// <summary>
        /// Holds the unfiltered result of the last load that returned data; every filter pass reads
        /// from this list.
        /// </summary>
        private List<StaticContentItem> _allDocuments = new List<StaticContentItem>();

        ObservableRangeCollection<DocumentGrouping> _documents = new ObservableRangeCollection<DocumentGrouping>();

        private bool _isLoadingDocuments;

        private ICommand _itemSelectedCommand;

        private DocumentFilterViewModel _filter = new DocumentFilterViewModel();

        public DocumentsPageModel(IDocumentService documentService)
        {
            _documentService = documentService;

            // The command parameter arrives typed as StaticContentItemBlob, which is the element
            // type held in each group.
            ItemSelectedCommand = new Command<StaticContentItemBlob>(async (x) => await ItemSelected(x));
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            LoadItems();
        }

        private async Task ItemSelected(StaticContentItemBlob item)
        {
            if (item != null)
            {
                // Opens only paths that begin with "http". The check is case-sensitive, so "https"
                // matches but "HTTP" does not; empty or other paths are ignored.
                if (!string.IsNullOrEmpty(item.Path) && item.Path.StartsWith("http", StringComparison.Ordinal))
                {
                    await Browser.OpenAsync(item.Path);
                }
            }
        }

        private async void LoadItems()
        {
            // The shared IsLoading flag blocks a second load, for example a connection-restored
            // reload that arrives while the load started by Init is still running.
            if (IsLoading)
            {
                return;
            }

            try
            {
                IsLoading = true;

                _allDocuments = await _documentService.GetAllDocuments();

                // An empty result skips Repopulate, so the groups already shown stay on screen
                // instead of being cleared.
                if (_allDocuments.Any())
                {
                    Repopulate();
                }
            }
            catch (Exception exc)
            {
                _errorReportingService.ReportError(exc);
            }
            finally
            {
                // This is raised even after a failure, so bindings re-read the count of whatever
                // is currently shown.
                RaisePropertyChanged(nameof(HasData));
                IsLoading = false;
            }
        }

        /// <summary>
        /// Returns an empty list when Filter is null. Catalogs with no blobs are always skipped.
        /// With a search string, each catalog keeps only the blobs whose ShortDescription contains
        /// that string, ignoring case, and catalogs with no match are dropped.
        /// </summary>
        private List<DocumentGrouping> ApplyFilter(IEnumerable<StaticContentItem> documents)
        {
            var filteredList = new List<DocumentGrouping>();

            if (Filter != null)
            {
                //Filtering
                if (!string.IsNullOrEmpty(Filter.SearchString))
                {
                    foreach (var catalog in _allDocuments)
                    {
                        if (catalog.ListBlob.Count > 0)
                        {
                            // Both sides are lowered with the invariant culture, so the search
                            // "Menu" matches "Lunch menu". Blobs with a null ShortDescription
                            // never match.
                            var articles = catalog.ListBlob.Where(x => x.ShortDescription != null && x.ShortDescription.ToLowerInvariant().Contains(Filter.SearchString.ToLowerInvariant()));

                            if (articles.Any())
                            {
                                filteredList.Add(new DocumentGrouping(catalog.LongDescription, articles));
                            }
                        }
                    }
                }
                else
                {
                    foreach (StaticContentItem catalog in documents)
                    {
                        if (catalog.ListBlob.Count > 0)
                        {
                            filteredList.Add(new DocumentGrouping(catalog.LongDescription, catalog.ListBlob));
                        }
                    }
                }
            }

            return filteredList;
        }

        private void Repopulate()
        {
            // Set around the rebuild so the view can show progress; the finally resets it even if
            // filtering throws.
            IsLoadingDocuments = true;
         
            try
            {
                var result = ApplyFilter(_allDocuments);

                // Clearing and refilling the same instance keeps existing bindings attached to it.
                // The property setter is bypassed here, which is why HasData is raised by hand.
                Documents.Clear();
                Documents.AddRange(result);
                RaisePropertyChanged(nameof(HasData));
            }
            finally
            {
                IsLoadingDocuments = false;
            }
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            // The handler is added when the view appears and removed when it disappears. A
            // restored connection therefore reloads documents only while this page is shown, and
            // the handler is never attached twice.
            ConnectionRestored += DocumentCatalogPageModel_ConnectionRestored;
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            ConnectionRestored -= DocumentCatalogPageModel_ConnectionRestored;
        }

        protected void DocumentCatalogPageModel_ConnectionRestored(object sender, System.EventArgs e)
        {
            LoadItems();
        }
    }
}
