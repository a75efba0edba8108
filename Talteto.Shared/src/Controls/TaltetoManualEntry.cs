/*
 * An entry for typing a quantity. Focus and unfocus events from every instance feed two static
 * subjects, each throttled so that only the first event in any 250 ms window passes. On focus, all
 * text is selected and FocusCommand runs with LinkedItemId. On unfocus, empty text becomes "0",
 * the text is parsed as an int, and UnfocusCommand runs with a Tuple of quantity and LinkedItemId.
 * Afterwards the keyboard is dismissed through a dependency service if EnableDismissingKeyboard
 * allows. Each instance's event subscriptions sit in a CompositeDisposable released in its
 * finalizer.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Talteto.Shared.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
	public class TaltetoManualEntry : TaltetoEntry
	{
        /// <summary>
        /// Typed as the concrete Command class, so only Command instances can be bound, not any
        /// ICommand.
        /// </summary>
        public static readonly BindableProperty UnfocusCommandProperty = BindableProperty.Create(nameof(UnfocusCommand), typeof(Command), typeof(TaltetoManualEntry), null, BindingMode.OneWay);
        public Command UnfocusCommand
        {
            get
            {
                return (Command)GetValue(UnfocusCommandProperty);
            }
            set
            {
                if (Equals(UnfocusCommand, value))
                    return;

                SetValue(UnfocusCommandProperty, value);
                OnPropertyChanged(nameof(UnfocusCommand));
            }
        }

        public static readonly BindableProperty FocusCommandProperty = BindableProperty.Create(nameof(FocusCommand), typeof(Command), typeof(TaltetoManualEntry), null, BindingMode.OneWay);
        public Command FocusCommand
        {
            get
            {
                return (Command)GetValue(FocusCommandProperty);
            }
            set
            {
                if (Equals(FocusCommand, value))
                    return;

                SetValue(FocusCommandProperty, value);
                OnPropertyChanged(nameof(FocusCommand));
            }
        }

        /// <summary>
        /// Defaults to true: a successful unfocus command also closes the keyboard unless this is
        /// turned off.
        /// </summary>
        public static readonly BindableProperty EnableDismissingKeyboardProperty = BindableProperty.Create(nameof(EnableDismissingKeyboard), typeof(bool), typeof(TaltetoManualEntry), true, BindingMode.OneWay);
        public bool EnableDismissingKeyboard
        {
            get
            {
                return (bool)GetValue(EnableDismissingKeyboardProperty);
            }
            set
            {
                if (EnableDismissingKeyboard == value) 
                    return;

                SetValue(EnableDismissingKeyboardProperty, value);
                OnPropertyChanged(nameof(EnableDismissingKeyboard));
            }
        }

        /// <summary>
        /// Static and shared by all instances, so throttling works across controls. If focus moves
        /// from one entry to another within 250 ms, the second focus event is dropped.
        /// </summary>
        private static readonly System.Reactive.Subjects.Subject<System.Reactive.EventPattern<FocusEventArgs>> FocusSubject = new System.Reactive.Subjects.Subject<System.Reactive.EventPattern<FocusEventArgs>>();
        private static readonly System.Reactive.Subjects.Subject<System.Reactive.EventPattern<FocusEventArgs>> UnfocusSubject = new System.Reactive.Subjects.Subject<System.Reactive.EventPattern<FocusEventArgs>>();

        /// <summary>
        /// Holds this instance's two event subscriptions from the constructor.
        /// </summary>
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        /// <summary>
        /// Passed as the FocusCommand parameter and as Item2 of the UnfocusCommand tuple; while it
        /// is null, unfocus handling does nothing.
        /// </summary>
        public static readonly BindableProperty LinkedItemIdProperty = BindableProperty.Create(nameof(LinkedItemId), typeof(object), typeof(TaltetoQuantitySelector), null, BindingMode.OneWay, null, null, null, null, null);

        public TaltetoManualEntry()
        {
            // FromEventPattern attaches to Focused when subscribed and detaches when disposed;
            // each event is forwarded with its sender into the shared subject.
            Observable.FromEventPattern<FocusEventArgs>(
                h => Focused += h,
                h => Focused -= h).Subscribe(FocusSubject)
                .AddTo(_disposables);

            Observable.FromEventPattern<FocusEventArgs>(
                h => Unfocused += h,
                h => Unfocused -= h).Subscribe(UnfocusSubject)
                .AddTo(_disposables);
        }

        /// <summary>
        /// Disposing removes the Focused and Unfocused handlers that the constructor attached.
        /// </summary>
        ~TaltetoManualEntry()
        {
            _disposables.Dispose();
        }

        /// <summary>
        /// Runs once for the type, so each throttled pipeline has exactly one subscriber, whatever
        /// the number of instances.
        /// </summary>
        static TaltetoManualEntry()
        {
            // Setting CursorPosition to 0 and SelectionLength to the text length selects
            // everything: "12" gives a length of 2 and null text gives 0.
            FocusSubject.ThrottleFirst(TimeSpan.FromMilliseconds(250)).Subscribe(x =>
            {
                (x.Sender as TaltetoManualEntry).CursorPosition = 0;
                (x.Sender as TaltetoManualEntry).SelectionLength = (x.Sender as TaltetoManualEntry).Text?.Length ?? 0;
                // Posting to the main thread runs the command after this callback returns, not
                // inside the focus event.
                MainThread.BeginInvokeOnMainThread(() => TaltetoManualEntry_Focused(x.Sender, x.EventArgs));
            });

            UnfocusSubject.ThrottleFirst(TimeSpan.FromMilliseconds(250)).Subscribe(x =>
            {
                MainThread.BeginInvokeOnMainThread(() => TaltetoManualEntry_Unfocused(x.Sender, x.EventArgs));
            });
        }

        protected override void OnTextChanged(string oldValue, string newValue)
        {
            base.OnTextChanged(oldValue, newValue);
            // Measure is invalidated unless both values are equal and non-null, so the entry can
            // resize to fit new text.
            if (oldValue == null || newValue == null || oldValue != newValue)
            {
               InvalidateMeasure();
            }
        }

        private static void TaltetoManualEntry_Focused(object sender, FocusEventArgs e)
        {
            var entry = sender as TaltetoManualEntry;
            // Unlike unfocus handling, this runs even when LinkedItemId is null and passes null to
            // the command.
            if (entry.FocusCommand != null && entry.FocusCommand.CanExecute(entry.LinkedItemId))
            {
                entry.FocusCommand.Execute(entry.LinkedItemId);
            }
        }

        private static void TaltetoManualEntry_Unfocused(object sender, FocusEventArgs e)
        {
            var entry = sender as TaltetoManualEntry;

            if (entry.UnfocusCommand != null && entry.LinkedItemId != null)
            {
                // Empty text counts as zero and is written back, so the field then shows "0".
                if (string.IsNullOrEmpty(entry.Text))
                    entry.Text = "0";

                // Text that is not an int, such as "1.5", "abc" or a number beyond int range,
                // fails TryParse and nothing runs. "007" becomes 7 and "-3" becomes -3. The same
                // tuple contents go to CanExecute and to Execute.
                if (int.TryParse(entry.Text, out int quantity) && entry.UnfocusCommand != null && entry.UnfocusCommand.CanExecute(new Tuple<int, object>(quantity, entry.LinkedItemId)))
                {
                    entry.UnfocusCommand.Execute(new Tuple<int, object>(quantity, entry.LinkedItemId));

                    // The keyboard is only dismissed after the command has run; a failed parse or
                    // a refused CanExecute leaves it open.
                    if (entry.EnableDismissingKeyboard)
                    {
                        var dismissalService = DependencyService.Resolve<IForceKeyboardDismissalService>();
                        // The null-conditional call skips dismissal when no service implementation
                        // is resolved.
                        dismissalService?.DismissKeyboard();
                    }
                }
            }
        }

        public object LinkedItemId
        {
            get
            {
                return GetValue(LinkedItemIdProperty);
            }
            set
            {
                if (Equals(LinkedItemId, value))
                    return;

                SetValue(LinkedItemIdProperty, value);
                OnPropertyChanged(nameof(LinkedItemId));
            }
        }
    }

    /// <summary>
    /// Rx helpers used by TaltetoManualEntry: first-item throttling and adding subscriptions to a
    /// CompositeDisposable.
    /// </summary>
    public static class ExtensionsOfObservable
    {
        /// <summary>
        /// Lets the first value through, then drops values until delay has passed since that value,
        /// then repeats. With a delay of 250 ms, values at 0, 100 and 300 ms give 0 and 300. Delay
        /// defaults to one second and the scheduler to Scheduler.Default.
        /// </summary>
        public static IObservable<T> ThrottleFirst<T>(this IObservable<T> observable, TimeSpan? delay = null, System.Reactive.Concurrency.IScheduler scheduler = null)
        {
            delay = delay ?? TimeSpan.FromSeconds(1);

            // Publish shares one source subscription. Take(1) emits a value, then Concat ignores
            // values until a timer fires and Repeat starts over. The outer TakeUntil fires when
            // the source completes, so the result completes too instead of repeating forever.
            return observable.Publish(o =>
                    o.Take(1)
                        .Concat(o.IgnoreElements()
                                .TakeUntil(Observable.Return(System.Reactive.Unit.Default)
                                    .Delay(delay.Value,scheduler ?? System.Reactive.Concurrency.Scheduler.Default)))
                        .Repeat()
                    .TakeUntil(
                        o.IgnoreElements()
                            .Concat(Observable.Return<T>(default(T)))));
        }

        /// <summary>
        /// Adding the subscription ties its lifetime to the collection: disposing the collection
        /// disposes it.
        /// </summary>
        public static void AddTo(this IDisposable observable, CompositeDisposable disposables)
        {
            disposables.Add(observable);
        }
    }

}
