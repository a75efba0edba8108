/*
 * Summary cell that exposes a Title and a list of strings as two-way bindable properties for its
 * XAML layout. It has no tap handler, so it has no collapse behaviour here.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Cells.TripStopSummary
{
    public partial class TripSummaryCellView : ContentView
    {
        public static BindableProperty TitleProperty = BindableProperty.Create(
           nameof(Title),
           typeof(string),
           typeof(TripSummaryCellView),
           string.Empty,
           BindingMode.TwoWay);
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set
            {
                // The comparison is ordinal. An equal value returns before SetValue, so no
                // PropertyChanged is raised.
                if (string.Equals(Title, value, StringComparison.Ordinal))
                    return;
                SetValue(TitleProperty, value);
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// The default list is created once in the static initializer, so every instance that is
        /// never given Data reads the same list.
        /// </summary>
        public static BindableProperty DataProperty = BindableProperty.Create(
           nameof(Data),
           typeof(IList<string>),
           typeof(TripSummaryCellView),
           new List<string>(),
           BindingMode.TwoWay);
        public IList<string> Data
        {
            get { return (IList<string>)GetValue(DataProperty); }
            set
            {
                // The check is reference equality on the list. Reassigning the same instance after
                // changing its items is skipped.
                if (Equals(Data, value))
                    return;
                SetValue(DataProperty, value);
                OnPropertyChanged(nameof(Data));
            }
        }

        public TripSummaryCellView()
        {
            InitializeComponent();
        }   
    }
}
