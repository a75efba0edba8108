/*
 * Shows a counting list built from a downloaded file and lets the user reuse that file. Init keeps
 * the incoming FileViewModel and maps it to a CountingListModel, passing a selector that picks the
 * file's OriginPath. ReuseCommand saves a new file from that same origin path and goes back with
 * it. Reuse depends on Init having received a FileViewModel first.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using ElroVo.Services.MIT.DownloadedFileService;
using ElroVo.ViewModels.MIT;
using ElroVo.ViewModels.MIT.CountingInfo;
using MvvmHelpers.Commands;
using static ElroVo.Mappings.ViewModelExtensions;

namespace ElroVo.PageModels.MIT
{
    public class CountListDetailsPageModel : BasePageModel
    {
        private readonly IMitFileService _mitFileService;
        /// <summary>
        /// Set only by PrepareList. It stays null when Init gets anything other than a
        /// FileViewModel, and Reuse reads it.
        /// </summary>
        private FileViewModel _originFileViewModel;
        private CountingListModel _countingListModel;

        public CountingListModel CountingListModel
        {
            get => _countingListModel;
            set
            {
                if (Equals(_countingListModel, value))
                {
                    return;
                }

                _countingListModel = value;
                RaisePropertyChanged();
            }
        }

        public ICommand ReuseCommand { get; } 
        
        public CountListDetailsPageModel(IMitFileService mitFileService)
        {
            _mitFileService = mitFileService;
            ReuseCommand = new AsyncCommand(Reuse);
        }

        private async Task Reuse()
        {
            FileViewModel fileViewModel = await _mitFileService.SaveFile(_originFileViewModel.OriginPath);
            // The newly saved FileViewModel is handed back as the navigation result.
            BackCommand?.Execute(fileViewModel);
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            if (initData is FileViewModel fileViewModel)
            {
                PrepareList(fileViewModel);
            }
        }

        private void PrepareList(FileViewModel originFileViewModel)
        {
            _originFileViewModel = originFileViewModel;
            CountingListModel = originFileViewModel.ToCountingListModel(provider => provider.OriginPath);
        }
    }
}
