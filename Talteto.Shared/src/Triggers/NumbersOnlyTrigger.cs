/*
 * Trigger action that keeps an entry's text to whole numbers within optional bounds. Whenever a
 * change fails a check, it restores the last accepted text.
 */
using Talteto.Shared.Controls;
using Xamarin.Forms;

namespace Talteto.Shared.Triggers
{
    public class NumbersOnlyTrigger : TriggerAction<TaltetoEntry>
    {
        /// <summary>
        /// Last text that passed every check. It starts empty, so a first invalid input clears the
        /// field.
        /// </summary>
        private string _prevValue = string.Empty;

        public int? MinValue { get; set; }

        public int? MaxValue { get; set; }

        protected override void Invoke(TaltetoEntry sender)
        {
            // Text outside the long range fails to parse. Example: with MaxValue 100, turning 15
            // into 150 fails the upper check and 15 is put back, and 1.5 fails parsing and reverts
            // too.
            bool isNumber = long.TryParse(sender.Text, out long number);

            // принимаем пустое и числа
            if (!string.IsNullOrWhiteSpace(sender.Text) && !isNumber)
            {
                sender.Text = _prevValue;

                return;
            }

            if (MinValue.HasValue)
            {
                if (number < MinValue.Value)
                {
                    sender.Text = _prevValue;

                    return;
                }
            }

            if (MaxValue.HasValue)
            {
                if (number > MaxValue.Value)
                {
                    sender.Text = _prevValue;

                    return;
                }
            }

            _prevValue = sender.Text;
        }
    }
}
