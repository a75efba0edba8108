/*
 * Observable model of one empties line: identifiers, item type and modifier, counted and planned
 * quantity, image paths and flags. Each setter skips unchanged values. It raises notifications for
 * itself and for the computed properties that read it, so bindings on DisplayString, the deviation
 * flags and ImageLocations refresh when their inputs change. Collection properties compare
 * references, so in-place edits to BoundingBoxCoordinates or SubRaImageLocations raise nothing.
 */
using Talteto.Models.Driver;
using MvvmHelpers;
using System.Collections.Generic;
using System.Linq;

namespace Talteto.Shared.ViewModels
{
    public class DriverEmptyViewModel:ObservableObject
    {
        #region Fields

        private long? id;
        private string raKey;
        private string itemType;
        private string itemModifier;
        private int quantity;
        /// <summary>
        /// Null means no plan exists, which makes both MoreThanPlanned and LessThanPlanned false.
        /// </summary>
        private int? plannedQuantity;
        private bool confidenceLevel;
        private int favLevel;
        private string imageLocation;
        private IList<Box> boundingBoxCoordinates;
        /// <summary>
        /// Starts as an empty list because ImageLocations calls Any() on it; assigning null would
        /// make that read throw.
        /// </summary>
        private IList<string> subRaImageLocations = new List<string>();
        private string bcKey;
        private bool? isExplicitlyReturnable;
        private bool? isExplicitlyDeliverable;
        private bool isKnownEmpty;
        private bool _canBeReturned;



        #endregion

        #region Propesties

        public long? Id
        {
            get => id;
            set
            {
                if (id == value)
                    return;
                id = value;
                OnPropertyChanged();
            }
        }

        public string RAKey
        {
            get => raKey;
            set
            {
                if (raKey == value)
                    return;
                raKey = value;
                OnPropertyChanged();
            }
        }

        public string ItemType
        {
            get => itemType;
            set
            {
                if (itemType == value)
                    return;
                itemType = value;
                // ItemType and ItemModifier both feed DisplayString, so each change re-announces
                // it along with the property itself.
                OnPropertyChanged(nameof(DisplayString));
                OnPropertyChanged();
            }
        }

        public string ItemModifier
        {
            get => itemModifier;
            set
            {
                if (itemModifier == value)
                    return;
                itemModifier = value;
                OnPropertyChanged(nameof(DisplayString));
                OnPropertyChanged();
            }
        }

        public int Quantity
        {
            get => quantity;
            set
            {
                if (quantity == value)
                    return;
                quantity = value;
                // Quantity and PlannedQuantity both feed the two deviation flags, so a change to
                // either re-announces both.
                OnPropertyChanged(nameof(MoreThanPlanned));
                OnPropertyChanged(nameof(LessThanPlanned));
                OnPropertyChanged();
            }
        }

        public int? PlannedQuantity
        {
            get => plannedQuantity;
            set
            {
                if (plannedQuantity == value)
                    return;
                plannedQuantity = value;
                OnPropertyChanged(nameof(MoreThanPlanned));
                OnPropertyChanged(nameof(LessThanPlanned));
                OnPropertyChanged();
            }
        }

        public bool ConfidenceLevel
        {
            get => confidenceLevel;
            set
            {
                if (confidenceLevel == value)
                    return;
                confidenceLevel = value;
                OnPropertyChanged();
            }
        }

        public int FavLevel
        {
            get => favLevel;
            set
            {
                if (favLevel == value)
                    return;
                favLevel = value;
                OnPropertyChanged();
            }
        }

        public string ImageLocation
        {
            // The getter swaps in a placeholder image for null or empty, but the setter and its
            // equality check use the raw field. Setting empty over null therefore still notifies,
            // though the getter's result is unchanged.
            get => string.IsNullOrEmpty(imageLocation) ? "noproductimage.png" : imageLocation;
            set
            {
                if (imageLocation == value)
                    return;
                imageLocation = value;
                // ImageLocations starts with this image, so it is re-announced too.
                OnPropertyChanged(nameof(ImageLocations));
                OnPropertyChanged();
            }
        }

        public IList<Box> BoundingBoxCoordinates
        {
            get => boundingBoxCoordinates;
            set
            {
                // Equals compares list references here, so only assigning a different instance
                // raises a notification.
                if (Equals(boundingBoxCoordinates, value))
                    return;
                boundingBoxCoordinates = value;
                OnPropertyChanged();
            }
        }

        public IList<string> SubRaImageLocations
        {
            get => subRaImageLocations;
            set
            {
                if (Equals(subRaImageLocations, value))
                    return;
                subRaImageLocations = value;
                OnPropertyChanged(nameof(ImageLocations));
                OnPropertyChanged();
            }
        }

        public IList<string> ImageLocations
        {
            get
            {
                // Built anew on each read: the main image first, then every sub image in order.
                // With no stored main image and sub images a and b, the result is
                // noproductimage.png, a, b.
                var ret = new List<string>();
                if (!string.IsNullOrEmpty(ImageLocation))
                {
                    ret.Add(ImageLocation);
                }
                else
                {
                    ret.Add("noproductimage.png");
                }

                if (SubRaImageLocations.Any())
                {
                    ret.AddRange(SubRaImageLocations);
                }

                return ret;
            }
        }

        /// <summary>
        /// Example: ItemType "Crate" with modifier "Red" gives "Crate (Red)". A null or empty
        /// modifier gives just "Crate", and a null ItemType with modifier "Red" gives " (Red)".
        /// </summary>
        public string DisplayString => ItemType + (string.IsNullOrEmpty(ItemModifier) ? string.Empty : " (" + ItemModifier + ")");

        /// <summary>
        /// With PlannedQuantity 10 and Quantity 12, this is true and LessThanPlanned false. Equal
        /// values or a null plan make both false.
        /// </summary>
        public bool MoreThanPlanned => PlannedQuantity != null && PlannedQuantity < Quantity;

        public bool LessThanPlanned => PlannedQuantity != null && PlannedQuantity > Quantity;

        public string BcKey
        {
            get => bcKey;
            set
            {
                if (bcKey == value)
                    return;
                bcKey = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null, true and false are distinct states; moving from null to false counts as a change
        /// and notifies.
        /// </summary>
        public bool? ExplicitlyReturnable
        {
            get => isExplicitlyReturnable;
            set
            {
                if (isExplicitlyReturnable == value)
                    return;
                isExplicitlyReturnable = value;
                OnPropertyChanged();
            }
        }

        public bool? ExplicitlyDeliverable
        {
            get => isExplicitlyDeliverable;
            set
            {
                if (isExplicitlyDeliverable == value)
                    return;
                isExplicitlyDeliverable = value;
                OnPropertyChanged();
            }
        }

        public bool IsKnownEmpty
        {
            get => isKnownEmpty;
            set
            {
                if (isKnownEmpty == value)
                    return;
                isKnownEmpty = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stored on its own; nothing here ties it to ExplicitlyReturnable or IsKnownEmpty.
        /// </summary>
        public bool CanBeReturned
        {
            get => _canBeReturned;
            set
            {
                if (_canBeReturned == value)
                    return;
                _canBeReturned = value;
                OnPropertyChanged();
            }
        }

        #endregion
    }
}
