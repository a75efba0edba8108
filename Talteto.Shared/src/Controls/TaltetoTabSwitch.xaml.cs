/*
 * Shows a row of tab headings built from HeadingTitles and tracks which heading is selected.
 * Setting HeadingTitles runs TitlesChanged, which rebuilds HeadingItems as (title, selected)
 * tuples with the first title selected. HeadingTappedCommand, created in the constructor, receives
 * the tapped tuple and updates the selection by title. It then passes the index of each selected
 * heading to the bound Command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    public partial class TaltetoTabSwitch : ContentView
    {
        /// <summary>
        /// Each tuple holds a heading title and whether it is selected. Tuples are immutable, so a
        /// selection change replaces the entry.
        /// </summary>
        ObservableCollection<Tuple<string, bool>> headingItems = new ObservableCollection<Tuple<string, bool>>();

        public ICommand HeadingTappedCommand
        {
            get => headingTappedCommand;
            set
            {
                if (Equals(headingTappedCommand, value))
                {
                    return;
                }

                headingTappedCommand = value;
                OnPropertyChanged(nameof(HeadingTappedCommand));
            }
        }
        private ICommand headingTappedCommand;

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
            nameof(Command),
            typeof(ICommand),
            typeof(TaltetoTabSwitch),
            null,
            BindingMode.OneWay);

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set
            {
                if (Equals(Command, value))
                {
                    return;
                }

                SetValue(CommandProperty, value);
                OnPropertyChanged(nameof(Command));
            }
        }

        /// <summary>
        /// TitlesChanged ignores a null or empty list, so the previous headings stay in place.
        /// </summary>
        public static BindableProperty HeadingTitlesProperty = BindableProperty.Create(
            nameof(HeadingTitles),
            typeof(IList<string>),
            typeof(TaltetoTabSwitch),
            new List<string>(),
            BindingMode.OneWay,
            propertyChanged: TitlesChanged);

        public IList<string> HeadingTitles
        {
            get => (IList<string>)GetValue(HeadingTitlesProperty);
            set
            {
                if (Equals(HeadingTitles, value))
                {
                    return;
                }

                SetValue(HeadingTitlesProperty, value);
                OnPropertyChanged(nameof(HeadingTitles));
            }
        }

        public ObservableCollection<Tuple<string, bool>> HeadingItems
        {
            get => headingItems;
            set
            {
                if (Equals(headingItems, value))
                {
                    return;
                }

                headingItems = value;
                OnPropertyChanged(nameof(HeadingItems));
            }
        }

        private static void TitlesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisInstance = bindable as TaltetoTabSwitch;
            if (thisInstance != null && newValue != null)
            {
                var titles = newValue as IList<string>;
                if (titles != null && titles.Count > 0)
                {
                    thisInstance.HeadingItems.Clear();
                    foreach (var title in titles)
                    {
                        // Selection is by string equality with the first title, so the list A, B,
                        // A yields (A,true), (B,false), (A,true).
                        thisInstance.HeadingItems.Add(new Tuple<string, bool>(title, title == titles[0]));
                    }
                }
            }
        }

        public TaltetoTabSwitch()
        {
            InitializeComponent();

            HeadingTappedCommand = new Command<Tuple<string, bool>>(selected => {
                for (int i = 0; i < HeadingItems.Count; i++)
                {
                    // Matching is by title, not by index or tuple identity, so tapping any heading
                    // titled A selects every heading titled A.
                    var newValue = (HeadingItems[i].Item1 == selected.Item1);
                    // Assigning by index replaces the element, so the ObservableCollection raises
                    // a change for that slot.
                    HeadingItems[i] = new Tuple<string, bool>(HeadingItems[i].Item1, newValue);
                    // Command receives the heading index. With a duplicated title it runs once for
                    // each matching index, each time only if CanExecute passes for that index.
                    if (newValue && Command != null && Command.CanExecute(i))
                        Command.Execute(i);
                }
            });
        }
    }
}
