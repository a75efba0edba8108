/*
 * A FreshMvvm navigation container that builds its container pages as new instances of itself,
 * named after this service's name; for example, "Main" gives "Main_Container".
 */
using FreshMvvm;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    public class TaltetoNavigationPage : FreshNavigationContainer
    {
        public TaltetoNavigationPage(Page root) : base(root)
        {
        }

        public TaltetoNavigationPage(Page root, string name) : base(root, name)
        {
        }

        protected override Page CreateContainerPage(Page page)
        {
            return new TaltetoNavigationPage(page, this.NavigationServiceName + "_Container");
        }
    }
}
