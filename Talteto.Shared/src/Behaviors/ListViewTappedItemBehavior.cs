/*
 * Turns ListView taps into a bound ICommand call and then clears the list's selection. The command
 * receives the whole ItemTappedEventArgs, not the tapped item. Like the no-selection behavior, it
 * follows the list's BindingContext so Command can be bound to the page's context, and it
 * subscribes on attach and unsubscribes on detach.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Talteto.Shared.Behaviors
{
    public class ListViewTappedItemBehavior : Behavior<ListView>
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
            set
            {
                if (Equals(Command, value))
                    return;

                SetValue(CommandProperty, value);
                OnPropertyChanged(nameof(Command));
            }
        }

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
            AssociatedObject.ItemTapped += OnListViewItemTapped;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            base.OnDetachingFrom(bindable);
            AssociatedObject.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject.ItemTapped -= OnListViewItemTapped;
            AssociatedObject = null;
        }

        void OnBindingContextChanged(object sender, System.EventArgs e)
        {
            OnBindingContextChanged();
        }

        void OnListViewItemTapped(object sender, ItemTappedEventArgs e)
        {
            // With no command bound, the method returns before the selection is cleared, so the
            // tapped row stays selected.
            if (Command == null)
                return;

            // The event args are the command parameter, so the command must read e.Item itself. A
            // false CanExecute skips only the call.
            if (Command.CanExecute(e))
                Command.Execute(e);

            // Reached whether or not the command ran, as long as one is bound.
            AssociatedObject.SelectedItem = null;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Keeps the behavior's context in step with the list's so the Command binding resolves
            // against the page's data.
            BindingContext = AssociatedObject.BindingContext;
        }
    }
}
