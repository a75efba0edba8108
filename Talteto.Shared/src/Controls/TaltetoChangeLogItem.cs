/*
 * Builds a log row in code whose labels bind to the row's binding context: OldValue, NewValue,
 * InputValue, Action, UserGenerated and DateGenerated. Action decides which of the two top labels
 * is visible.
 */
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    /// <summary>
    /// One row of a business change log (bound to a BusinessChangelogItem): the value change
    /// (old → new, or the inserted value) above the user and date of the change.
    /// </summary>
    public class TaltetoChangeLogItem : ContentView
    {
        public TaltetoChangeLogItem()
        {
            var change = new Label { LineBreakMode = LineBreakMode.TailTruncation };
            change.SetBinding(Label.TextProperty, new MultiBinding
            {
                StringFormat = "{0} → {1}",
                Bindings = { new Binding("OldValue"), new Binding("NewValue") }
            });
            var inserted = new Label { LineBreakMode = LineBreakMode.TailTruncation, IsVisible = false };
            inserted.SetBinding(Label.TextProperty, "InputValue");
            // Both triggers test Action == "INSERT" and set opposite labels. An inserted row shows
            // only InputValue and hides the old → new line. Any other action, or none, keeps the
            // defaults: change visible, inserted hidden.
            var insertTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("Action"), Value = "INSERT" };
            insertTrigger.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
            inserted.Triggers.Add(insertTrigger);
            var changeTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("Action"), Value = "INSERT" };
            changeTrigger.Setters.Add(new Setter { Property = IsVisibleProperty, Value = false });
            change.Triggers.Add(changeTrigger);

            var user = new Label { FontSize = 12, LineBreakMode = LineBreakMode.TailTruncation };
            user.SetBinding(Label.TextProperty, "UserGenerated");
            var date = new Label { FontSize = 12, HorizontalOptions = LayoutOptions.EndAndExpand };
            // "{0:g}" is the current culture's short date and time pattern; EndAndExpand pushes
            // the date to the right of the user name.
            date.SetBinding(Label.TextProperty, new Binding("DateGenerated", stringFormat: "{0:g}"));

            Content = new StackLayout
            {
                Padding = new Thickness(24, 8),
                Children =
                {
                    change,
                    inserted,
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { user, date } }
                }
            };
        }
    }
}
