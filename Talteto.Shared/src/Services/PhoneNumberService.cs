/*
 * Checks whether a phone number is valid using libphonenumber. The current context's LdeKey is the
 * default region for numbers that have no leading "+". Unparsable input is reported and gives
 * false; other exceptions, such as a missing context, reach the caller.
 */
namespace Talteto.Shared.Services
{
    using Talteto.Shared.Services.Interfaces;
    using PhoneNumbers;

    public class PhoneNumberService : IPhoneNumberService
    {
        private readonly IErrorReportingService _errorReportingService;
        private readonly IContextService _contextService;

        public PhoneNumberService(IErrorReportingService errorReportingService, IContextService contextService)
        {
            _errorReportingService = errorReportingService;
            _contextService = contextService;
        }

        public bool Parse(string number)
        {
            try
            {
                var countryCode = this._contextService.GetCurrentContext().ContextData.LdeKey;
                var phoneUtil = PhoneNumberUtil.GetInstance();
                var phoneNumber = phoneUtil.Parse(number, countryCode);

                return phoneUtil.IsValidNumber(phoneNumber);
            }
            catch (NumberParseException e)
            {
                _errorReportingService.ReportError(e);
                return false;
            }
        }
    }
}
