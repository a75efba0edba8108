/*
 * Stops a ListView from keeping a selected row by clearing SelectedItem each time a selection is
 * made. It also copies the list's BindingContext onto the behavior, so bindings declared on the
 * behavior resolve against the same context as the list. Both event subscriptions are made on
 * attach and removed on detach.
 */
using Xamarin.Forms;

namespace Talteto.Shared.Behaviors
{
    public class ListViewNoSelectionBehavior : Behavior<ListView>
    {
        ListView _associatedObject;
        public ListView AssociatedObject
        {
            get => _associatedObject;
            private set
            {
                if (Equals(_associatedObject, value))
                    return;

                _associatedObject = value;
                OnPropertyChanged(nameof(AssociatedObject));
            }
        }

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
            // Handlers are removed before AssociatedObject is nulled because both handlers
            // dereference it.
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
            // Runs on every selection, so the list never holds a selected item for long.
            AssociatedObject.SelectedItem = null;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Behaviors do not inherit the list's context on their own, so the list's context is
            // copied here on each change.
            BindingContext = AssociatedObject.BindingContext;
        }
    }
}
