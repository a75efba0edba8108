/*
 * Shows a titled, collapsible list of strings. Title and Data are two-way bindable properties
 * whose setters return early on an unchanged value, and tapping the header shows or hides the
 * body.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Talteto.Shared.Controls.Cells.DeliverySummary
{
    public partial class DeliverySummaryStringCellView : ContentView
    {
        public static BindableProperty TitleProperty = BindableProperty.Create(
          nameof(Title),
          typeof(string),
          typeof(DeliverySummaryStringCellView),
          string.Empty,
          BindingMode.TwoWay);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set
            {
                // string.Equals compares ordinally and treats two nulls as equal, so setting the
                // same text, or null again, raises no change.
                if (string.Equals(Title, value))
                    return;

                SetValue(TitleProperty, value);
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// The default list is created once and shared by every cell with no bound Data.
        /// </summary>
        public static BindableProperty DataProperty = BindableProperty.Create(
          nameof(Data),
          typeof(IList<string>),
          typeof(DeliverySummaryStringCellView),
          new List<string>(),
          BindingMode.TwoWay);

        public IList<string> Data
        {
            get => (IList<string>)GetValue(DataProperty);
            set
            {
                // Equals compares the list objects, not their items, so a different list instance
                // holding the same strings still counts as a change unless its type overrides
                // Equals.
                if (Equals(Data, value))
                    return;

                SetValue(DataProperty, value);
                OnPropertyChanged(nameof(Data));
            }
        }

        public DeliverySummaryStringCellView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each tap toggles IsVisible on the body, which collapses or expands the line list.
        /// </summary>
        void Header_Tapped(object sender, System.EventArgs e)
        {
            Content.IsVisible = !Content.IsVisible;
        }
    }
}
