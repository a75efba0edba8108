/*
 * Shows or hides the attached StackLayout depending on whether its Index equals the bindable
 * CurrentIndex. Both properties are bindable. A change to either one recomputes IsVisible against
 * the other's current value, and attaching sets the first value. The layout is held in
 * AssociatedObject from attach to detach, and the change handlers touch it only while it is
 * non-null.
 */
using System;
using Xamarin.Forms;

namespace Talteto.Shared.Behaviors
{
    public class IsCurrentIndexBehavior : Behavior<StackLayout>
    {
        /// <summary>
        /// Set in OnAttachedTo and cleared in OnDetachingFrom, so property changes that arrive
        /// before attach or after detach leave visibility alone.
        /// </summary>
        StackLayout _associatedObject;
        public StackLayout AssociatedObject
        {
            get => _associatedObject;
            set
            {
                if (Equals(_associatedObject, value))
                    return;

                _associatedObject = value;
                OnPropertyChanged(nameof(AssociatedObject));
            }
        }

        public static BindableProperty CurrentIndexProperty = BindableProperty.Create(
         nameof(CurrentIndex),
         typeof(int?),
         typeof(IsCurrentIndexBehavior),
         default(int?),
         BindingMode.TwoWay, propertyChanged: CurrentIndexChanged);
        public int? CurrentIndex
        {
            get => (int?)GetValue(CurrentIndexProperty);
            set
            {
                if (Nullable.Equals(CurrentIndex, value))
                    return;

                SetValue(CurrentIndexProperty, value);
                OnPropertyChanged(nameof(CurrentIndex));
            }
        }

        public static BindableProperty IndexProperty = BindableProperty.Create(
         nameof(Index),
         typeof(int?),
         typeof(IsCurrentIndexBehavior),
         default(int?),
         BindingMode.TwoWay, propertyChanged: IndexChanged);
        public int? Index
        {
            get => (int?)GetValue(IndexProperty);
            set
            {
                if (Nullable.Equals(Index, value))
                    return;

                SetValue(IndexProperty, value);
                OnPropertyChanged(nameof(Index));
            }
        }

        /// <summary>
        /// A null new Index skips the update, so the layout keeps its last visibility. For example,
        /// with Index set to 3 and CurrentIndex at 3, IsVisible becomes true. With CurrentIndex
        /// null, the int compared to a null int? is false and the layout hides.
        /// </summary>
        static void IndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null && newValue is int intValue)
            {
                if ((bindable as IsCurrentIndexBehavior).AssociatedObject != null)
                    (bindable as IsCurrentIndexBehavior).AssociatedObject.IsVisible = intValue == (bindable as IsCurrentIndexBehavior).CurrentIndex;
            }
        }

        /// <summary>
        /// Mirrors IndexChanged with the roles swapped: a null CurrentIndex changes nothing, and a
        /// non-null one is compared with the stored Index.
        /// </summary>
        static void CurrentIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null && newValue is int intValue)
            {
                if ((bindable as IsCurrentIndexBehavior).AssociatedObject != null)
                    (bindable as IsCurrentIndexBehavior).AssociatedObject.IsVisible = intValue == (bindable as IsCurrentIndexBehavior).Index;
            }
        }

        protected override void OnAttachedTo(StackLayout bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            // Uses lifted equality on the two nullables, so when neither is set, null == null is
            // true and the layout starts visible.
            AssociatedObject.IsVisible = Index == CurrentIndex;
        }

        protected override void OnDetachingFrom(StackLayout bindable)
        {
            base.OnDetachingFrom(bindable);
            // Clearing the reference makes later Index or CurrentIndex changes no-ops for the
            // detached layout.
            AssociatedObject = null;
        }
    }
}
