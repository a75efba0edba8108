// Stand-in for the FreshMvvm package (not served here): page models, the page-model-first
// resolver, the core navigation methods and the navigation container that Talteto.Shared/ElroVo use.
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FreshTinyIoC;
using Xamarin.Forms;

namespace FreshMvvm
{
    public static class FreshIOC
    {
        public static FreshTinyIoCContainer Container => FreshTinyIoCContainer.Current;
    }

    public class FreshBasePageModel : INotifyPropertyChanged
    {
        internal const string DefaultNavigationServiceName = "DefaultNavigationServiceName";

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised when this model's page leaves its navigation stack.</summary>
        public event EventHandler PageWasPopped;

        public Page CurrentPage { get; set; }

        public IPageModelCoreMethods CoreMethods { get; set; }

        public FreshBasePageModel PreviousPageModel { get; set; }

        public string CurrentNavigationServiceName { get; set; } = DefaultNavigationServiceName;

        /// <summary>Called once the page model is resolved, with the data it was opened with.</summary>
        public virtual void Init(object initData) { }

        /// <summary>Called when a page model pushed from this one is popped with data.</summary>
        public virtual void ReverseInit(object returnedData) { }

        protected virtual void ViewIsAppearing(object sender, EventArgs e) { }

        protected virtual void ViewIsDisappearing(object sender, EventArgs e) { }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        internal void WireEvents(Page page)
        {
            page.Appearing += ViewIsAppearing;
            page.Disappearing += ViewIsDisappearing;
        }

        internal void RaisePageWasPopped() => PageWasPopped?.Invoke(this, EventArgs.Empty);
    }

    public static class FreshPageModelExtensions
    {
        public static FreshBasePageModel GetModel(this Page page) => page?.BindingContext as FreshBasePageModel;
    }

    public static class FreshPageModelResolver
    {
        public static Page ResolvePageModel<T>() where T : FreshBasePageModel => ResolvePageModel<T>(null);

        public static Page ResolvePageModel<T>(object initData) where T : FreshBasePageModel
            => ResolvePageModel(typeof(T), initData);

        public static Page ResolvePageModel(Type pageModelType, object initData)
            => ResolvePageModel(initData, (FreshBasePageModel)FreshIOC.Container.Resolve(pageModelType));

        /// <summary>
        /// Builds the page of the given page model: ...PageModels...XxxPageModel gives
        /// ...Pages...XxxPage in the same assembly. The page is built through the container, the
        /// model gets its page, core methods and Init(data), then becomes the page's BindingContext.
        /// </summary>
        public static Page ResolvePageModel<T>(object data, T pageModel) where T : FreshBasePageModel
        {
            var page = (Page)FreshIOC.Container.Resolve(PageTypeFor(pageModel.GetType()));
            pageModel.WireEvents(page);
            pageModel.CurrentPage = page;
            pageModel.CoreMethods = new PageModelCoreMethods(page, pageModel);
            pageModel.Init(data);
            page.BindingContext = pageModel;
            return page;
        }

        static Type PageTypeFor(Type pageModelType)
        {
            var name = pageModelType.Name;
            if (name.EndsWith("PageModel", StringComparison.Ordinal))
                name = name.Substring(0, name.Length - "Model".Length);
            var fullName = (pageModelType.Namespace ?? string.Empty).Replace("PageModels", "Pages") + "." + name;
            var pageType = pageModelType.Assembly.GetType(fullName);
            // FreshMvvm's mapper only rewrites the type name, and it also maps a ViewModel suffix
            // to Page, which this one does not. The fallback search by short name across the
            // assembly is this stub's own.
            if (pageType == null)
            {
                // The same name elsewhere in the assembly, when it is the only page of that name.
                var candidates = pageModelType.Assembly.GetTypes()
                    .Where(t => t.Name == name && typeof(Page).IsAssignableFrom(t)).Take(2).ToList();
                pageType = candidates.Count == 1 ? candidates[0] : null;
            }
            return pageType ?? throw new InvalidOperationException($"No page {fullName} for page model {pageModelType.FullName}");
        }
    }

    public interface IPageModelCoreMethods
    {
        Task DisplayAlert(string title, string message, string cancel);
        Task<bool> DisplayAlert(string title, string message, string accept, string cancel);
        Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons);
        Task PushPageModel<T>(object data = null, bool modal = false, bool animate = true) where T : FreshBasePageModel;
        Task PopPageModel(object data = null, bool modal = false, bool animate = true);
        Task PopToRoot(bool animate = true);
        Task PushNewNavigationServiceModal(IFreshNavigationService newNavService, FreshBasePageModel basePageModel = null, bool animate = true);
        Task PopModalNavigationService(bool animate = true);
    }

    public class PageModelCoreMethods : IPageModelCoreMethods
    {
        readonly Page _currentPage;
        readonly FreshBasePageModel _currentPageModel;

        public PageModelCoreMethods(Page currentPage, FreshBasePageModel pageModel)
        {
            _currentPage = currentPage;
            _currentPageModel = pageModel;
        }

        IFreshNavigationService CurrentNavigationService
            => FreshIOC.Container.Resolve<IFreshNavigationService>(_currentPageModel.CurrentNavigationServiceName);

        public Task DisplayAlert(string title, string message, string cancel) => _currentPage.DisplayAlert(title, message, cancel);

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
            => _currentPage.DisplayAlert(title, message, accept, cancel);

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
            => _currentPage.DisplayActionSheet(title, cancel, destruction, buttons);

        public async Task PushPageModel<T>(object data = null, bool modal = false, bool animate = true) where T : FreshBasePageModel
        {
            var pageModel = (T)FreshIOC.Container.Resolve(typeof(T));
            pageModel.PreviousPageModel = _currentPageModel;
            pageModel.CurrentNavigationServiceName = _currentPageModel.CurrentNavigationServiceName;
            var page = FreshPageModelResolver.ResolvePageModel(data, pageModel);
            await CurrentNavigationService.PushPage(page, pageModel, modal, animate);
        }

        public async Task PopPageModel(object data = null, bool modal = false, bool animate = true)
        {
            await CurrentNavigationService.PopPage(modal, animate);
            if (data != null && _currentPageModel.PreviousPageModel != null)
                _currentPageModel.PreviousPageModel.ReverseInit(data);
        }

        public Task PopToRoot(bool animate = true) => CurrentNavigationService.PopToRoot(animate);

        /// <summary>Shows a whole navigation container (with its own stack) as a modal.</summary>
        public async Task PushNewNavigationServiceModal(IFreshNavigationService newNavService, FreshBasePageModel basePageModel = null, bool animate = true)
        {
            if (basePageModel != null)
            {
                basePageModel.CurrentNavigationServiceName = newNavService.NavigationServiceName;
                basePageModel.PreviousPageModel = _currentPageModel;
            }
            await CurrentNavigationService.PushPage((Page)newNavService, null, true, animate);
        }

        /// <summary>Closes the modal navigation container this page model lives in.</summary>
        public async Task PopModalNavigationService(bool animate = true)
        {
            var name = _currentPageModel.CurrentNavigationServiceName;
            var navigationService = FreshIOC.Container.Resolve<IFreshNavigationService>(name);
            navigationService.NotifyChildrenPageWasPopped();
            // Only a container shown as a modal leaves the container's registrations.
            if (Application.Current?.MainPage?.Navigation.ModalStack.Contains(navigationService as Page) == true)
                FreshIOC.Container.Unregister<IFreshNavigationService>(name);
            await navigationService.PopPage(true, animate);
        }
    }

    public interface IFreshNavigationService
    {
        string NavigationServiceName { get; }
        Task PushPage(Page page, FreshBasePageModel model, bool modal = false, bool animate = true);
        Task PopPage(bool modal = false, bool animate = true);
        Task PopToRoot(bool animate = true);
        void NotifyChildrenPageWasPopped();
    }

    /// <summary>
    /// A NavigationPage that is a navigation service, registered in the container under its name.
    /// Modal pages go on the application's modal stack (the main page's Navigation), wrapped in a
    /// container page of their own unless they are one already.
    /// </summary>
    public class FreshNavigationContainer : NavigationPage, IFreshNavigationService
    {
        public FreshNavigationContainer(Page page) : this(page, FreshBasePageModel.DefaultNavigationServiceName) { }

        public FreshNavigationContainer(Page page, string navigationPageName) : base(page)
        {
            var pageModel = page.GetModel();
            if (pageModel != null)
                pageModel.CurrentNavigationServiceName = navigationPageName;
            NavigationServiceName = navigationPageName;
            FreshIOC.Container.Register<IFreshNavigationService>(this, navigationPageName);
            Popped += (sender, e) => e.Page.GetModel()?.RaisePageWasPopped();
        }

        public string NavigationServiceName { get; private set; }

        INavigation ModalNavigation => Application.Current?.MainPage?.Navigation ?? Navigation;

        protected virtual Page CreateContainerPage(Page page) => new NavigationPage(page);

        Page CreateContainerPageSafe(Page page)
            => page is NavigationPage || page is MasterDetailPage || page is FlyoutPage || page is TabbedPage
                ? page
                : CreateContainerPage(page);

        public virtual Task PushPage(Page page, FreshBasePageModel model, bool modal = false, bool animate = true)
            => modal ? ModalNavigation.PushModalAsync(CreateContainerPageSafe(page), animate) : PushAsync(page, animate);

        public virtual Task PopPage(bool modal = false, bool animate = true)
            => modal ? ModalNavigation.PopModalAsync(animate) : PopAsync(animate);

        public Task PopToRoot(bool animate = true) => PopToRootAsync(animate);

        public void NotifyChildrenPageWasPopped()
        {
            foreach (var page in Navigation.NavigationStack)
                page.GetModel()?.RaisePageWasPopped();
        }
    }
}
