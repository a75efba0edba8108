/*
 * Exposes a nullable start and end date as two-way bindable properties, so bindings in the view's
 * XAML and a page's data can read and write one date range. Both defaults are computed once, when
 * the type's static fields are first initialized, not for each instance.
 */
using System;
using Talteto.Shared.Controls;
using Talteto.Shared.Converters;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls
{
    public partial class TaltetoEventDateRangeView : ContentView
    {
        public static readonly BindableProperty StartDateProperty =
        BindableProperty.Create(nameof(StartDate), typeof(DateTime?), typeof(TaltetoEventDateRangeView),
            DateTime.Now.Date, BindingMode.TwoWay);

        public DateTime? StartDate
        {
            get => (DateTime?)GetValue(StartDateProperty);
            set
            {
                // Skips both SetValue and the extra change notification when the date is
                // unchanged; two nulls count as equal.
                if (StartDate == value)
                {
                    return;
                }
                SetValue(StartDateProperty, value);
                OnPropertyChanged(nameof(StartDate));
            }
        }

        public static readonly BindableProperty EndDateProperty =
       BindableProperty.Create(nameof(EndDate), typeof(DateTime?), typeof(TaltetoEventDateRangeView),
           DateTime.Now.Date, BindingMode.TwoWay);

        public DateTime? EndDate
        {
            get => (DateTime?)GetValue(EndDateProperty);
            set
            {
                // Same guard as StartDate.
                if (EndDate == value)
                {
                    return;
                }
                SetValue(EndDateProperty, value);
                OnPropertyChanged(nameof(EndDate));
            }
        }

        public TaltetoEventDateRangeView()
        {
            // Builds the child controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
