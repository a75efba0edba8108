using System;
using System.Globalization;
using Talteto.Models.Restaurant.Claims;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Shared.Converters;
using Xamarin.Forms;

namespace ElroVo.Converters
{
    /// <summary>
    /// A claim picture can be removed while it is a file on the device; one already stored on the
    /// server (a web address) cannot.
    /// </summary>
    public class ClaimImagePathToEditableConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is string path && path.Length > 0 && !path.StartsWith("http", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The product's description for a product claim, else the claim type's.
    /// </summary>
    public class ClaimToProductDescriptionConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is Claim claim
                ? (claim.IsProductClaim ? claim.Product?.LongDescr : null) ?? claim.ClaimType?.LongDescription ?? string.Empty
                : string.Empty;
    }

    /// <summary>
    /// "Created on" for a draft claim, "Submitted on" otherwise; a true parameter gives upper case.
    /// </summary>
    public class ClaimToCreatedOrSubmittedDescriptionConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Claim claim))
                return string.Empty;
            var text = claim.IsDraftClaim ? "Created on" : "Submitted on";
            return parameter is bool upper && upper ? text.ToUpperInvariant() : text;
        }
    }

    /// <summary>
    /// A draft claim's creation date, else the date it was sent (or last changed), as "7/4/18 at 13:45".
    /// </summary>
    public class ClaimToCreatedOrSubmittedDateTimeConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Claim claim))
                return string.Empty;
            var date = claim.IsDraftClaim ? claim.CreateDate ?? claim.DateGen : claim.TransferDate ?? claim.DateMod ?? claim.CreateDate;
            return date.HasValue ? $"{date.Value.ToLocalTime().ToString("d", culture)} at {date.Value.ToLocalTime():HH:mm}" : string.Empty;
        }
    }

    /// <summary>
    /// The colour of a delivery line's claim state: the claim status colour once a claim exists,
    /// orange while a claim is still needed.
    /// </summary>
    public class DeliveryLineClaimStateToColorConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DeliveryLine line))
                return Color.Transparent;
            if (!line.IsLocked && line.NeedsClaim == true)
                return Color.FromHex("#F39C34");
            return new ClaimStatusColorConverter().Convert(line.CustomerClaimStateKey, targetType, parameter, culture);
        }
    }
}
