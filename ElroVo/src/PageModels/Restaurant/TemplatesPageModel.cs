/*
 * Loads the user's order templates and lists them sorted by short description. The constructor
 * starts PopulateTemplates without awaiting it, so loading begins when the page model is created.
 * IsLoading is set while the load runs. Each template gets placeholder thumbnails based on its
 * line count. Tapping a template pushes TemplatesDetailPageModel with that template as init data.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Talteto.Models;
using Talteto.Models.Restaurant.OrderTemplates;
using Talteto.Shared.Services.Restaurant.Interfaces;
using ElroVo.ViewModels;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class TemplatesPageModel : BasePageModel
    {
        private readonly IOrderTemplateService _templateService;
        private ObservableRangeCollection<OrderTemplateViewModel> _templates = new ObservableRangeCollection<OrderTemplateViewModel>();

        public ObservableRangeCollection<OrderTemplateViewModel> Templates
        {
            get { return _templates; }
            set
            {
                if (Equals(_templates, value))
                    return;
                _templates = value;
                RaisePropertyChanged(nameof(Templates));
            }
        }

        public TemplatesPageModel(IOrderTemplateService templateService)
        {
            _templateService = templateService;
            OpenTemplateCommand = new Command<OrderTemplateViewModel>(async (s) => await PushPageModel<TemplatesDetailPageModel>(s.OrderTemplate));
            // PopulateTemplates is async void, so the constructor returns before the templates
            // arrive.
            PopulateTemplates();
        }

        public async void PopulateTemplates()
        {
            try
            {
                IsLoading = true;

                var templates = await _templateService.GetTemplates();
                var viewModels = new ObservableCollection<OrderTemplateViewModel>();

                foreach (var template in templates)
                {
                    // The first placeholder appears for any LineCount of 0 or more, and the second
                    // and third appear only at 3 or more. For example, 2 lines show one image and
                    // 5 lines show three.
                    var images = new TaltetoImageThumbnailsModel
                    {
                        ImageOne = new TaltetoImageThumbnailItemModel { Source = template.CustOrdTemplHeader.LineCount >= 0 ? "noproductimage.png" : null, IsVisible = template.CustOrdTemplHeader.LineCount >= 0 },
                        ImageTwo = new TaltetoImageThumbnailItemModel { Source = template.CustOrdTemplHeader.LineCount >= 3 ? "noproductimage.png" : null, IsVisible = template.CustOrdTemplHeader.LineCount >= 3 },
                        ImageThree = new TaltetoImageThumbnailItemModel { Source = template.CustOrdTemplHeader.LineCount >= 3 ? "noproductimage.png" : null, IsVisible = template.CustOrdTemplHeader.LineCount >= 3 }

                    };
                    viewModels.Add(new OrderTemplateViewModel { OrderTemplate = template, Images = images });
                }

                // Sorts ascending by ShortDescr and swaps the whole list in one call instead of
                // adding items one at a time.
                Templates.ReplaceRange(viewModels.OrderBy(x => x.OrderTemplate.CustOrdTemplHeader.ShortDescr));
            }
            catch (Exception ex)
            {
                // On failure the error is reported without a message to the user, and Templates
                // keeps its previous contents.
                _errorReportingService.ReportError(ex);
            }
            finally
            {
                // Runs on both success and failure, so the loading indicator always clears.
                IsLoading = false;
            }
        }

        public ICommand OpenTemplateCommand
        {
            get { return _openTemplateCommand; }
            set
            {
                if (Equals(_openTemplateCommand, value))
                    return;
                _openTemplateCommand = value;
                RaisePropertyChanged(nameof(OpenTemplateCommand));
            }
        }
        private ICommand _openTemplateCommand;
    }

}
