/*
 * Defines the rule contract that ClaimField runs and a set of rules over boxed values. Each rule
 * returns true when the value passes and carries a ValidationMessage set by whoever builds it.
 * Numbers and dates are parsed in the current culture, so the same text can parse differently from
 * one device to another.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using ElroVo.Validations.Interfaces;
using Talteto.Shared.Services.Interfaces;

namespace ElroVo.Validations.Interfaces
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}

namespace ElroVo.Validations.Rules
{
    /// <summary>
    /// The rules other than IsNotNullOrEmptyRule and MustBeTrueRule pass an empty value: whether
    /// a value is needed at all is the required rule's concern.
    /// </summary>
    public abstract class ValidationRule : IValidationRule<object>
    {
        public string ValidationMessage { get; set; }

        public abstract bool Check(object value);

        protected static bool IsEmpty(object value) => value == null || (value is string s && string.IsNullOrWhiteSpace(s));

        /// <summary>
        /// Convert.ToString turns boxed numbers and strings alike into text, so the int 5 and the
        /// string "5" both parse. Text that is not a number makes the calling rule fail rather than
        /// throw.
        /// </summary>
        protected static bool TryGetNumber(object value, out decimal number) =>
            decimal.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Number, CultureInfo.CurrentCulture, out number);
    }

    public class IsNotNullOrEmptyRule : ValidationRule
    {
        public override bool Check(object value) => !IsEmpty(value);
    }

    public class IsEmailRule : ValidationRule
    {
        public override bool Check(object value) =>
            IsEmpty(value) || Regex.IsMatch(value.ToString().Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }

    public class IsPhoneNumberRule : ValidationRule
    {
        private readonly IPhoneNumberService _phoneNumberService;

        public IsPhoneNumberRule(IPhoneNumberService phoneNumberService)
        {
            _phoneNumberService = phoneNumberService;
        }

        public override bool Check(object value) => IsEmpty(value) || _phoneNumberService.Parse(value.ToString());
    }

    public class IsNotZeroValueRule : ValidationRule
    {
        public override bool Check(object value) => IsEmpty(value) || (TryGetNumber(value, out var number) && number != 0);
    }

    public class MaxValueRule : ValidationRule
    {
        public int MaxCount { get; set; }

        /// <summary>
        /// The limit is inclusive: with MaxCount 10, "10" passes and "10.5" fails.
        /// </summary>
        public override bool Check(object value) => IsEmpty(value) || (TryGetNumber(value, out var number) && number <= MaxCount);
    }

    public class IsBeforeTodayRule : ValidationRule
    {
        public override bool Check(object value)
        {
            if (IsEmpty(value))
                return true;

            // A DateTime is used as is, and other values are parsed as text. Only the date part
            // counts, so any time today fails and yesterday passes.
            if (value is DateTime date || DateTime.TryParse(value.ToString(), CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                return date.Date < DateTime.Today;

            return false;
        }
    }

    public class MustBeTrueRule : ValidationRule
    {
        /// <summary>
        /// Only a boxed true passes: null, false and the string "true" all fail.
        /// </summary>
        public override bool Check(object value) => value is bool b && b;
    }
}
