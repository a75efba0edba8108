/*
 * Builds the list of return functions the user may open and navigates to the page model of the one
 * selected. Init fills Functions from two permission checks, so the list holds zero, one or both
 * entries, with the promotion entry first.
 */
using Talteto.Shared.Services.Interfaces;
using ElroVo.ViewModels;
using MvvmHelpers.Commands;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace ElroVo.PageModels.Restaurant
{
    public class ReturnsSelectorPageModel : BasePageModel
    {
        private readonly IPermissionService _permissionService;
        /// <summary>
        /// The command passes the tapped ReturnFunctionModel to SelectItem.
        /// </summary>
        public ICommand SelectItemCommand { get; }

        public ObservableCollection<ReturnFunctionModel> Functions { get { return functions; } set { if (Equals(functions, value)) return; functions = value; RaisePropertyChanged(); } }
        private ObservableCollection<ReturnFunctionModel> functions = new ObservableCollection<ReturnFunctionModel>();


        public ReturnsSelectorPageModel(IPermissionService permissionService)
        {
            SelectItemCommand = new Command<ReturnFunctionModel>(SelectItem);
            _permissionService = permissionService;
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            PopulateFunction();
        }

        private void PopulateFunction()
        {
            // Each entry's title comes from a translation key, and PageModel holds the type that
            // SelectItem pushes.
            if (_permissionService.HasPermission("PROMOQUEST.VIEWPROMOQUESTRETURN"))
            {
                Functions.Add(new ReturnFunctionModel()
                {
                    Name = GetTranslationForKey("returns.selector.promotion.title"),
                    Available = true,
                    PageModel = typeof(ReturnsPageModel)
                });
            }

            if (_permissionService.HasPermission("ANNOUNCE.CHILDAIDSAFEBAG"))
            {
                Functions.Add(new ReturnFunctionModel()
                {
                    Name = GetTranslationForKey("returns.selector.childaid.title"),
                    Available = true,
                    PageModel = typeof(ReturnsChildAidSafebagPageModel)
                });
            }
        }

        private async void SelectItem(ReturnFunctionModel item)
        {
            // Entries with Available false are ignored; both entries built here set it to true.
            if (item.Available)
            {
                await this.PushPageModel(item.PageModel);
            }
        }
    }
}
