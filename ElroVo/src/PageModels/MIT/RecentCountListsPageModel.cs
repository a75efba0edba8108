/*
 * Lists every file from the MIT file service, completed or not, filling the list once in Init.
 * Tapping a file opens its count list details. When that page returns a FileViewModel, it is
 * passed straight back through BackCommand, so a chosen file travels to the page that opened this
 * one.
 */
using ElroVo.Mappings;
using ElroVo.Services.MIT.DownloadedFileService;
using ElroVo.ViewModels.MIT;
using MvvmHelpers.Commands;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms.Internals;

namespace ElroVo.PageModels.MIT
{
	public class RecentCountListsPageModel : BasePageModel
	{
		private readonly IMitFileService _mitFileService;
		public ICommand ClickItemCommand { get; }
		public ObservableCollection<FileViewModel> OriginCollection { get; } = new ObservableCollection<FileViewModel>();

		public RecentCountListsPageModel(IMitFileService mitFileService)
		{
			_mitFileService = mitFileService;
			ClickItemCommand = new Command<FileViewModel>(ClickItem);
		}

		private void ScanForOrigins()
		{
			try
			{
				// Items are appended without clearing, and any failure is reported while the items
				// added so far are kept.
				_mitFileService
					.All()
					.Select(file => file.ToFileViewModel())
					.ForEach(file => OriginCollection.Add(file));
			}
			catch (System.Exception ex)
			{
				_errorReportingService.ReportError(ex);
			}
		}

		private void ClickItem(FileViewModel fileView)
		{
			PushPageModel<CountListDetailsPageModel>(fileView);
		}

		public override void Init(object initData)
		{
			base.Init(initData);
			ScanForOrigins();
		}

		public override void ReverseInit(object returnedData)
		{
			base.ReverseInit(returnedData);
			if (returnedData is FileViewModel model)
				BackCommand?.Execute(model);
		}
	}
}
