using System.Windows.Input;
using Xamarin.Forms;

namespace Talteto.Shared.Behaviors
{
    /// <summary>
    /// Runs Command with the selected item each time a row of the list is picked. A cleared
    /// selection (null item) runs nothing.
    /// </summary>
    public class ListViewSelectedItemBehavior : Behavior<ListView>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
          nameof(Command),
          typeof(ICommand),
          typeof(ListViewSelectedItemBehavior),
          null,
          BindingMode.TwoWay);

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public ListView AssociatedObject { get; private set; }

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            AssociatedObject.BindingContextChanged += OnBindingContextChanged;
            AssociatedObject.ItemSelected += OnListViewItemSelected;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            base.OnDetachingFrom(bindable);
            AssociatedObject.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject.ItemSelected -= OnListViewItemSelected;
            AssociatedObject = null;
        }

        void OnBindingContextChanged(object sender, System.EventArgs e)
        {
            OnBindingContextChanged();
        }

        void OnListViewItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null || Command == null)
                return;

            if (Command.CanExecute(e.SelectedItem))
                Command.Execute(e.SelectedItem);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Behaviours do not inherit a binding context; the list's context is copied so the
            // Command binding resolves against it.
            BindingContext = AssociatedObject?.BindingContext;
        }
    }
}
