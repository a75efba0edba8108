/*
 * Populate is the only rebuild path. It clears every child and recreates one view per item, so any
 * change to the template, the source or the collection is a full rebuild that discards per-item
 * view state. OnItemsSourceChanged moves the CollectionChanged subscription from the old source to
 * the new one before rebuilding.
 */
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace ElroVo.Controls
{
    /// <summary>
    /// A StackLayout that shows one child per item of ItemsSource, built from ItemTemplate or
    /// ItemTemplateSelector. A template may make a ViewCell: its View is shown. The children are
    /// rebuilt whenever the source or a collection that notifies changes.
    /// </summary>
    public class Repeater : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(Repeater), null, propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(Repeater), null, propertyChanged: (b, o, n) => ((Repeater)b).Populate());

        public static readonly BindableProperty ItemTemplateSelectorProperty =
            BindableProperty.Create(nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(Repeater), null, propertyChanged: (b, o, n) => ((Repeater)b).Populate());

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public DataTemplateSelector ItemTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty);
            set => SetValue(ItemTemplateSelectorProperty, value);
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var repeater = (Repeater)bindable;

            // Unsubscribing stops a replaced collection from rebuilding this repeater later.
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= repeater.OnCollectionChanged;

            // A plain enumerable is shown once. Later changes to it appear only when the source or
            // a template is set again.
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += repeater.OnCollectionChanged;

            repeater.Populate();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Populate();

        private void Populate()
        {
            // Clearing first means a null source leaves the layout empty rather than showing stale
            // items.
            Children.Clear();

            if (ItemsSource == null)
                return;

            foreach (var item in ItemsSource)
            {
                // The selector takes precedence over ItemTemplate when both are set.
                var template = ItemTemplateSelector ?? ItemTemplate;

                // Loops because a selector may return another selector, which is resolved in turn.
                while (template is DataTemplateSelector selector)
                    template = selector.SelectTemplate(item, this);

                var content = template?.CreateContent();
                // A ViewCell is unwrapped to its View. Content that is neither, or a null
                // template, is skipped with no placeholder.
                var view = content is ViewCell cell ? cell.View : content as View;

                if (view == null)
                    continue;

                // The item becomes the view's context, so bindings inside the template resolve
                // against the item itself.
                view.BindingContext = item;
                Children.Add(view);
            }
        }
    }
}
