using Activation.Logic.TemplatesModule;
using FreshMvvm;
using Talteto.BackEnd;
using Talteto.BackEnd.Managers.AWS;
using Talteto.Constants;
using Talteto.Models.Helper;
using Talteto.Shared.Pages;
using ElroVo.ViewModels.RestaurantModule;
using Xamarin.Forms;
using Templates = Talteto.Models.DynamoDD.Templates;

namespace ElroVo.Pages.Restaurant
{
    public partial class TemplatesLineDetailPage : BasePage
    {
        
    }

}
