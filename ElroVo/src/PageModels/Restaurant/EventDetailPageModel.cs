/*
 * Shows one local event loaded by id, and lets the user open an editor for it or delete it after a
 * confirmation. Init fetches the event through the events service. The edit command pushes the
 * wizard page with the event id, and ReverseInit copies the wizard's returned event into the
 * current view and sets the edited flag. Back passes that flag to the previous page when popping,
 * and a successful delete pops with true.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using ElroVo.Helpers;
using Talteto.Models.Restaurant.Events;
using Talteto.Shared.Services.Restaurant.Interfaces;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant
{
    public class EventDetailPageModel : BasePageModel
    {
        private readonly IEventsService _eventsService;

        /// <summary>
        /// Only ReverseInit sets this, so Back reports a change only after the wizard returned an
        /// event.
        /// </summary>
        private bool wasEdited;

        private ICommand editEventCommand;

        private LocalEventView localEvent;

        public ICommand EditEventCommand
        {
            get => editEventCommand;
            set
            {
                if (Equals(editEventCommand, value))
                {
                    return;
                }

                editEventCommand = value;
                RaisePropertyChanged(nameof(EditEventCommand));
            }
        }
        public LocalEventView LocalEvent
        {
            get => localEvent;
            set {
                if (Equals(localEvent, value))
                {
                    return;
                }

                localEvent = value;
                // The two derived properties read LocalEvent, so they are raised whenever it is
                // replaced.
                RaisePropertyChanged(nameof(IsMarkedForDeletion));
                RaisePropertyChanged(nameof(ShowEditButton));
                RaisePropertyChanged(nameof(LocalEvent));
            }
        }

        /// <summary>
        /// Both sides are upper-cased with the invariant culture, so a state key of "deleted" or
        /// "Deleted" also counts as marked.
        /// </summary>
        public bool IsMarkedForDeletion => LocalEvent != null &&
                                           LocalEvent.LocalEvent.ActStateKey.ToUpperInvariant() ==
                                           "DELETED".ToUpperInvariant();

        public bool ShowEditButton
        {
            get
            {
                if (LocalEvent != null)
                {
                    // The start date must be more than four days after the local time now, and the
                    // user must also hold the permission. An event starting in five days shows the
                    // button; one starting in three days hides it.
                    return LocalEvent.LocalEvent.EventStartDate >
                           DateTime.Now.AddDays(4) &&
                           _permissionService.HasPermission("CALENDAR.ADDLOCALEVENT");
                }

                return false;
            }
        }

        public EventDetailPageModel(IEventsService eventsService)
        {
            _eventsService = eventsService;

            EditEventCommand = new Command(async () =>
            {
               // The wizard gets the event id as its init data, and its result comes back through
               // ReverseInit.
               await PushPageModel<EventWizardCreateEditPageModel>(LocalEvent.LocalEvent.LocalEventId);
            });
           
            SecondaryCommand = new Command(async () =>
            {
                if (await _dialogService.ConfirmAsync(GetTranslationForKey("eventdetail.alert.removeeventmessage.label"),
                    GetTranslationForKey("eventdetail.alert.removeeventtitle.label"),
                    GetTranslationForKey("eventdetail.alert.submitremoval.label")))
                {
                    try
                    {
                        await _eventsService.DeleteLocalEvent(LocalEvent.LocalEvent.LocalEventId);
                        // Pops with true, the same signal Back sends after an edit.
                        await PopPageModel(true);
                    }
                    catch (Exception)
                    {
                        await _dialogService.ShowAlertAsync(
                            GetTranslationForKey("eventdetail.alert.eventnotdeleted.label"),
                            GetTranslationForKey("generic.error.erroroccurredtitle.label"),
                            GetTranslationForKey("generic.alert.ok.button"));
                    }
                }
            });
        }

        protected override Task Back(object data)
        {
            return PopPageModel(wasEdited);
        }

        public override void ReverseInit(object returnedData)
        {
            if (returnedData is LocalEventView eventView && eventView.LocalEvent != null)
            {
                // Only the inner event on the existing view object is replaced, so the setter's
                // equality check and its extra notifications are bypassed. LocalEvent is therefore
                // raised by hand.
                LocalEvent.LocalEvent = eventView.LocalEvent;
                RaisePropertyChanged(nameof(LocalEvent));
                wasEdited = true;
            }
        }

        public override async void Init(object initData)
        {
            try
            {
                base.Init(initData);
                // Only an int starts a load. Any other data leaves LocalEvent null, and both
                // derived flags then stay false.
                if (initData != null && initData is int eventId)
                {
                    IsLoading = true;
                    LocalEvent = await _eventsService.GetLocalEvent(eventId);
                    RaisePropertyChanged(nameof(ShowEditButton));
                    RaisePropertyChanged(nameof(IsMarkedForDeletion));
                    RaisePropertyChanged(nameof(LocalEvent));
                    IsLoading = false;
                }
            }
            catch (Exception)
            {
                // The loading flag is cleared here because a failed fetch skips the reset on the
                // success path.
                IsLoading = false;
                await _dialogService.ShowAlertAsync(
                    GetTranslationForKey("eventdetail.alert.eventnotopenedmessage.label"),
                    GetTranslationForKey("eventdetail.alert.eventnotopenedtitle.label"),
                    GetTranslationForKey("generic.alert.ok.button"));
            }
         
        }
    }
}
