/*
 * Displays one news stream item passed into Init, rendering its LongDescription as an HTML page
 * for a web view, and starts marking it as read through the news stream service. Attachment links
 * open in the system browser only when their path starts with "http", and each open is logged to
 * the tracker. On back, the previous page learns through the navigation data whether the item was
 * unread when shown.
 */
using FormsToolkit;
using Talteto.Models.Shared.StaticContent;
using Talteto.Shared.Services.Restaurant.Interfaces;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class NewsStreamDetailsPageModel : BasePageModel
    {
        #region Interface Variables

        private readonly INewsStreamService _newsStreamService;
        private StaticContentItem _selectedItem;
        HtmlWebViewSource _selectedItemHtmlContent;
        ICommand _attachmentSelectedCommand;

        #endregion

        #region Getters and Setters

        public StaticContentItem SelectedItem { get => _selectedItem; set { if (Equals(_selectedItem, value)) return; _selectedItem = value; RaisePropertyChanged(nameof(SelectedItem)); } }

        public HtmlWebViewSource SelectedItemHtmlContent { get => _selectedItemHtmlContent; private set { if (Equals(_selectedItemHtmlContent, value)) return; _selectedItemHtmlContent = value; RaisePropertyChanged(nameof(SelectedItemHtmlContent)); } }

        public ICommand AttachmentSelectedCommand { get => _attachmentSelectedCommand; set { if (Equals(_attachmentSelectedCommand, value)) return; _attachmentSelectedCommand = value; RaisePropertyChanged(nameof(AttachmentSelectedCommand)); } }

        #endregion

        #region Constructors

        public NewsStreamDetailsPageModel(INewsStreamService newsStreamService)
        {
            _newsStreamService = newsStreamService;

            AttachmentSelectedCommand = new Command<StaticContentItemBlob>(async (x) => { await ItemSelected(x); });
        }
        #endregion

        #region Interface Methods
        protected override Task Back(object data)
        {
            //Use the data object to inform whether you should refetch the data from the backend so you have updated read status.
            return base.Back(!SelectedItem.IsRead);
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            if (initData is StaticContentItem item)
            {
                SelectedItem = item;
                // The item's HTML is wrapped in a page with a fixed, non-zoomable device-width
                // viewport and the system font.
                SelectedItemHtmlContent = new HtmlWebViewSource
                {
                    Html = "<html><head><meta name='viewport' content='width=device-width, initial-scale=1.0, maximum-scale=1.0, minimum-scale=1.0, user-scalable=no'></head><body style='font-family:\"-apple-system\"'>" + SelectedItem.LongDescription + "</body></html>"
                };
                RaisePropertyChanged(nameof(SelectedItemHtmlContent));

                // Not awaited, so Init returns before the read update completes, and any result or
                // error of that task is not observed here.
                _newsStreamService.MarkMessageAsRead(SelectedItem).ConfigureAwait(false);
            }
        }

        async Task ItemSelected(StaticContentItemBlob item)
        {
            // The prefix check is ordinal and case-sensitive, so "https" paths pass while "HTTP"
            // or relative paths are ignored silently.
            if (item != null && !string.IsNullOrEmpty(item.Path) && item.Path.StartsWith("http", StringComparison.Ordinal))
            {
                // The tracking label joins the item id, the item title and the attachment title
                // with " - ".
                _trackerService.TrackEvent("news stream", "open attachment", $"{SelectedItem.StatContId} - {SelectedItem.ShortDescription} - {item.ShortDescription}");
                await Browser.OpenAsync(item.Path);
            }
        }
        #endregion
    }
}
