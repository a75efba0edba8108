using FreshMvvm;
using Talteto.Shared.Pages;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class TemplatesLineDetailPage : BasePage
    {
        
    }

}
