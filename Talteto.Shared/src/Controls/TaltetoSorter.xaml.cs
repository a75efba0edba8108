/*
 * Lets the user choose one sort option from a bound list and sort by it ascending or descending,
 * and reports the choice through two two-way bindable properties. Source supplies the SortOption
 * items. The two commands built in the constructor each take the tapped SortOption and copy its
 * field and the chosen direction into SortField and SortDirection. They then clear the direction
 * of every item and set it only on the tapped one.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Talteto.Models.Enums;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    public partial class TaltetoSorter : ContentView
    {
        /// <summary>
        /// This is a plain property, not a bindable one. The constructor assigns it after
        /// InitializeComponent, and the change notification lets XAML bindings that already read it
        /// pick up the command.
        /// </summary>
        public ICommand AscendingCommand
        {
            get => ascendingCommand;
            set
            {
                if (Equals(ascendingCommand, value))
                {
                    return;
                }

                ascendingCommand = value;
                OnPropertyChanged(nameof(AscendingCommand));
            }
        }
        private ICommand ascendingCommand;

        public ICommand DescendingCommand
        {
            get => descendingCommand;
            set
            {
                if (Equals(descendingCommand, value))
                {
                    return;
                }

                descendingCommand = value;
                OnPropertyChanged(nameof(DescendingCommand));
            }
        }
        private ICommand descendingCommand;

        public SortDirection SortDirection
        {
            get => (SortDirection)GetValue(SortDirectionProperty);
            set
            {
                if (SortDirection == value)
                {
                    return;
                }

                SetValue(SortDirectionProperty, value);
                OnPropertyChanged(nameof(SortDirection));
            }
        }

        /// <summary>
        /// It starts at NONE and binds TwoWay by default, so a direction set by the commands flows
        /// back to the bound source.
        /// </summary>
        public static BindableProperty SortDirectionProperty = BindableProperty.Create("SortDirection", typeof(SortDirection), typeof(TaltetoSorter), SortDirection.NONE, BindingMode.TwoWay);
        
        public Enum SortField
        {
            get => (Enum)GetValue(SortFieldProperty);
            set
            {
                if (Equals(SortField, value))
                {
                    return;
                }

                SetValue(SortFieldProperty, value);
                OnPropertyChanged(nameof(SortField));
            }
        }

        /// <summary>
        /// Typed as the base Enum so a sort field of any enum type can be bound. It stays null
        /// until a command runs.
        /// </summary>
        public static BindableProperty SortFieldProperty = BindableProperty.Create("SortField", typeof(Enum), typeof(TaltetoSorter), null, BindingMode.TwoWay);

        public TaltetoSorter()
        {
            InitializeComponent();

            // Example: tapping ascending on an item whose field is X sets SortDirection to ASC and
            // SortField to X. That item ends up ASC and every other item NONE, even one that was
            // DESC before.
            AscendingCommand = new Command<SortOption>((s) =>
            {
                SortDirection = SortDirection.ASC;
                SortField = s.SortField;
                // Every item is reset to NONE before the tapped one is set; in the other order the
                // new selection would be cleared. ToList iterates over a snapshot of the
                // collection.
                foreach (var item in Source.ToList())
                    item.SortDirection = SortDirection.NONE;
                s.SortDirection = SortDirection.ASC;
            });
            DescendingCommand = new Command<SortOption>((s) =>
            {
                SortDirection = SortDirection.DESC;
                SortField = s.SortField;
                foreach (var item in Source.ToList())
                    item.SortDirection = SortDirection.NONE;
                s.SortDirection = SortDirection.DESC;
            });
        }

        public ObservableCollection<SortOption> Source
        {
            get => (ObservableCollection<SortOption>)GetValue(SourceProperty);
            set
            {
                if (Equals(Source, value))
                {
                    return;
                }

                SetValue(SourceProperty, value);
                OnPropertyChanged(nameof(Source));
            }
        }
        
        /// <summary>
        /// OneWay: the control never replaces the collection, it only changes the SortDirection of
        /// the items inside it.
        /// </summary>
        public static BindableProperty SourceProperty = BindableProperty.Create("Source", typeof(ObservableCollection<SortOption>), typeof(TaltetoSorter), null, BindingMode.OneWay);
    }
}
