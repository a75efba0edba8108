// Stand-in for Xamarin.CommunityToolkit's TabView / TabViewItem (package not served): the tab
// items with their texts, the selected index and the SelectionChanged event; the view shows a strip
// of tab headers (the items' texts, tapped to select) above the selected item (whose Content is the
// tab's page), for the text screen to print.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    [ContentProperty(nameof(TabItems))]
    public class TabView : ContentView
    {
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(TabView), -1, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((TabView)b).OnSelectedIndexChanged((int)o, (int)n));
        /// <summary>
        /// TabIndicatorHeight and TabIndicatorView are only stored here and no indicator is drawn,
        /// unlike the toolkit's TabView, which shows its tab indicator.
        /// </summary>
        public static readonly BindableProperty TabIndicatorHeightProperty =
            BindableProperty.Create(nameof(TabIndicatorHeight), typeof(double), typeof(TabView), 3d);
        public static readonly BindableProperty TabIndicatorViewProperty =
            BindableProperty.Create(nameof(TabIndicatorView), typeof(View), typeof(TabView));

        readonly StackLayout _headers = new StackLayout { Orientation = StackOrientation.Horizontal };
        readonly ContentView _selected = new ContentView();

        public TabView()
        {
            Content = new StackLayout { Children = { _headers, _selected } };
            TabItems = new ObservableCollection<TabViewItem>();
            TabItems.CollectionChanged += OnTabItemsChanged;
        }

        public ObservableCollection<TabViewItem> TabItems { get; }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public double TabIndicatorHeight { get => (double)GetValue(TabIndicatorHeightProperty); set => SetValue(TabIndicatorHeightProperty, value); }
        public View TabIndicatorView { get => (View)GetValue(TabIndicatorViewProperty); set => SetValue(TabIndicatorViewProperty, value); }

        public event EventHandler<TabSelectionChangedEventArgs> SelectionChanged;

        void OnTabItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (SelectedIndex < 0 && TabItems.Count > 0)
                SelectedIndex = 0;
            else
                ShowSelected();
        }

        void OnSelectedIndexChanged(int oldIndex, int newIndex)
        {
            ShowSelected();
            SelectionChanged?.Invoke(this, new TabSelectionChangedEventArgs { OldPosition = oldIndex, NewPosition = newIndex });
        }

        void ShowSelected()
        {
            _headers.Children.Clear();
            for (var i = 0; i < TabItems.Count; i++)
            {
                var index = i;
                TabItems[i].IsSelected = i == SelectedIndex;
                // Headers are plain labels marked with " *" when selected, and the items'
                // TextColor, TextColorSelected, FontSize and FontFamily are ignored, unlike the
                // toolkit, which styles the tab headers with them.
                var header = new Label { Text = TabItems[i].Text + (TabItems[i].IsSelected ? " *" : "") };
                header.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectedIndex = index) });
                _headers.Children.Add(header);
            }
            _selected.Content = SelectedIndex >= 0 && SelectedIndex < TabItems.Count ? TabItems[SelectedIndex] : null;
        }
    }

    public class TabViewItem : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(TabViewItem));
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TabViewItem), Color.Default);
        public static readonly BindableProperty TextColorSelectedProperty =
            BindableProperty.Create(nameof(TextColorSelected), typeof(Color), typeof(TabViewItem), Color.Default);
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(TabViewItem), 14d);
        public static readonly BindableProperty FontFamilyProperty =
            BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(TabViewItem));
        public static readonly BindableProperty IsSelectedProperty =
            BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(TabViewItem), false);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color TextColorSelected { get => (Color)GetValue(TextColorSelectedProperty); set => SetValue(TextColorSelectedProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); set => SetValue(IsSelectedProperty, value); }
    }

    public class TabSelectionChangedEventArgs : EventArgs
    {
        public int OldPosition { get; set; }
        public int NewPosition { get; set; }
    }
}
