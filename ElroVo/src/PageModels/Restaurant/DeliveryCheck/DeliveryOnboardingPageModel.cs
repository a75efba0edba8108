/*
 * Shows a three-step onboarding carousel before a delivery check. Init keeps the Delivery passed
 * in and fills OnboardingItems with three translated items, each with a background colour and a
 * JSON image source. The view sets CurrentItem, and IsLastItem tells whether that is the final
 * step. The close command records in Settings that onboarding was shown and then pushes
 * DeliveryCheckPageModel with the same Delivery. Back leaves through modal navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using FreshMvvm;
using Talteto.Models.Restaurant.Deliveries;
using ElroVo.Helpers;
using ElroVo.ViewModels;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.PageModels.Restaurant.DeliveryCheck
{
    public class DeliveryOnboardingPageModel : BasePageModel
    {
        /// <summary>
        /// Taken from Init and passed unchanged to the delivery check page when onboarding is
        /// closed.
        /// </summary>
        private Delivery _delivery;

        private OnboardingItem _currentItem;

        private ObservableRangeCollection<OnboardingItem> _onboardingItems =
            new ObservableRangeCollection<OnboardingItem>();

        private ICommand _closeDeliveryOnboardingCommand;

        public Delivery Delivery
        {
            get => _delivery;
            set
            {
                if (Equals(_delivery, value))
                    return;
                _delivery = value;
                RaisePropertyChanged(nameof(Delivery));
            }
        }

        public OnboardingItem CurrentItem
        {
            get => _currentItem;
            set
            {
                if (Equals(_currentItem, value))
                    return;
                _currentItem = value;
                // IsLastItem depends on CurrentItem, so bindings that use it refresh as the user
                // moves between steps.
                RaisePropertyChanged(nameof(IsLastItem));
                RaisePropertyChanged(nameof(CurrentItem));
            }
        }

        public ObservableRangeCollection<OnboardingItem> OnboardingItems
        {
            get => _onboardingItems;
            set
            {
                if (Equals(_onboardingItems, value))
                    return;
                _onboardingItems = value;
                // A new collection can change which item is last, so IsLastItem is re-raised.
                RaisePropertyChanged(nameof(IsLastItem));
                RaisePropertyChanged(nameof(OnboardingItems));
            }
        }

        public ICommand CloseDeliveryOnboardingCommand
        {
            get => _closeDeliveryOnboardingCommand;
            set
            {
                if (Equals(_closeDeliveryOnboardingCommand, value))
                    return;
                _closeDeliveryOnboardingCommand = value;
                RaisePropertyChanged(nameof(CloseDeliveryOnboardingCommand));
            }
        }

        /// <summary>
        /// Uses reference identity, so an equal-looking copy does not count as last. It is false
        /// when nothing is selected or the list is empty.
        /// </summary>
        public bool IsLastItem =>
            CurrentItem != null && ReferenceEquals(CurrentItem, OnboardingItems.LastOrDefault());

        public DeliveryOnboardingPageModel()
        {
            CloseDeliveryOnboardingCommand = new Command(async () => { await CloseDeliveryOnboarding(); });
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // Any initData that is not a Delivery leaves Delivery unchanged, which is null on a
            // first Init.
            var delivery = initData as Delivery;

            if (delivery != null)
            {
                Delivery = delivery;
            }

            // ReplaceRange refills the existing collection instance, so the OnboardingItems setter
            // and its IsLastItem notification do not run. List order is display order, so the
            // third item is the last step.
            OnboardingItems.ReplaceRange(new List<OnboardingItem>
            {
                new OnboardingItem()
                {
                    Title = GetTranslationForKey("onboarding.part1.title.label"),
                    Description = GetTranslationForKey("onboarding.part1.description.label"),
                    BackgroundColor = "#E8EAEC",
                    ImageSource = "defaultState.json"
                },
                new OnboardingItem()
                {
                    Title = GetTranslationForKey("onboarding.part2.title.label"),
                    Description = GetTranslationForKey("onboarding.part2.description.label"),
                    BackgroundColor = "#CEF0CC",
                    ImageSource = "correctState.json"
                },
                new OnboardingItem()
                {
                    Title = GetTranslationForKey("onboarding.part3.title.label"),
                    Description = GetTranslationForKey("onboarding.part3.description.label"),
                    BackgroundColor = "#F6D5B2",
                    ImageSource = "issueState.json"
                },
            });
        }


        private async Task CloseDeliveryOnboarding()
        {
            try
            {
                // The flag is set before navigation, so it stays set even if the push throws.
                Settings.IsDeliveryCheckOnboardingShown = true;
                await PushPageModel<DeliveryCheckPageModel>(Delivery);
            }
            catch (Exception e)
            {
                // Errors are reported and swallowed, so the command finishes quietly and the page
                // stays open.
                _errorReportingService.ReportError(e);
            }
        }

        protected override async Task Back(Object data)
        {
            await CoreMethods.PopModalNavigationService(true);
        }
    }
}
