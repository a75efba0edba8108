// Stand-in for PanCardView (package not served): CardsView / CarouselView hold a list of items and
// the selected one, and show the selected item's templated view as their content. There are no
// gestures: the host's text screen calls Swipe(direction) to move one card, which raises ItemSwiped.
using System.Collections;
using System.Collections.Specialized;
using PanCardView.Enums;
using PanCardView.EventArgs;
using Xamarin.Forms;

namespace PanCardView
{
    public delegate void CardsViewItemSwipedHandler(CardsView view, ItemSwipedEventArgs args);

    public class CardsView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(CardsView),
                propertyChanged: (b, o, n) => ((CardsView)b).OnItemsSourceChanged((IList)o, (IList)n));
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CardsView), -1, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((CardsView)b).ShowSelected());
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(CardsView), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((CardsView)b).OnSelectedItemChanged(n));
        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CardsView),
                propertyChanged: (b, o, n) => ((CardsView)b).ShowSelected());
        public static readonly BindableProperty IsCyclicalProperty =
            BindableProperty.Create(nameof(IsCyclical), typeof(bool), typeof(CardsView), false);

        public IList ItemsSource { get => (IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public bool IsCyclical { get => (bool)GetValue(IsCyclicalProperty); set => SetValue(IsCyclicalProperty, value); }

        public event CardsViewItemSwipedHandler ItemSwiped;

        /// <summary>Moves one card: Left shows the next item, Right the previous one. False at an end.</summary>
        public bool Swipe(ItemSwipeDirection direction)
        {
            var count = ItemsSource?.Count ?? 0;
            if (count == 0)
                return false;
            var index = SelectedIndex + (direction == ItemSwipeDirection.Left ? 1 : -1);
            if (index < 0 || index >= count)
            {
                if (!IsCyclical)
                    return false;
                index = (index + count) % count;
            }
            SelectedIndex = index;
            ItemSwiped?.Invoke(this, new ItemSwipedEventArgs(index, direction));
            return true;
        }

        void OnItemsSourceChanged(IList oldItems, IList newItems)
        {
            if (oldItems is INotifyCollectionChanged oldObservable)
                oldObservable.CollectionChanged -= OnItemsChanged;
            if (newItems is INotifyCollectionChanged newObservable)
                newObservable.CollectionChanged += OnItemsChanged;
            ShowSelected();
        }

        // The selected card stays the same item when others are inserted or removed around it.
        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var index = SelectedItem == null ? -1 : ItemsSource.IndexOf(SelectedItem);
            if (index >= 0 && index != SelectedIndex)
                SelectedIndex = index;
            else
                ShowSelected();
        }

        void OnSelectedItemChanged(object item)
        {
            var index = ItemsSource?.IndexOf(item) ?? -1;
            if (index >= 0)
                SelectedIndex = index;
        }

        void ShowSelected()
        {
            var items = ItemsSource;
            var index = SelectedIndex;
            if (items == null || index < 0 || index >= items.Count)
            {
                Content = null;
                return;
            }
            var item = items[index];
            if (!Equals(SelectedItem, item))
                SelectedItem = item;
            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
            var content = template?.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View;
            if (view == null)
                view = new Label { Text = item?.ToString() };
            view.BindingContext = item;
            Content = view;
        }
    }

    /// <summary>
    /// Here this is the same as CardsView, showing one templated card at a time; PanCardView's
    /// CarouselView lays its cards side by side and slides them.
    /// </summary>
    public class CarouselView : CardsView
    {
    }
}

namespace PanCardView.EventArgs
{
    public class ItemSwipedEventArgs : System.EventArgs
    {
        public ItemSwipedEventArgs(int index, PanCardView.Enums.ItemSwipeDirection direction)
        {
            Index = index;
            Direction = direction;
        }

        public int Index { get; }
        public PanCardView.Enums.ItemSwipeDirection Direction { get; }
    }
}

namespace PanCardView.Enums
{
    public enum ItemSwipeDirection { Left, Right, Up, Down }
}
