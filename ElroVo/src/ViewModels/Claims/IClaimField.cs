using System.Collections.Generic;
using ElroVo.Validations.Interfaces;

namespace ElroVo.ViewModels.Claims
{
    /// <summary>
    /// One input of the claim wizard, built from a claim specification (ClaimMappings.ToClaimField).
    /// </summary>
    public interface IClaimField
    {
        int Id { get; set; }
        string Key { get; set; }
        string Description { get; set; }
        int Sequence { get; set; }
        bool IsRequired { get; set; }
        int MaxAmountOfReoccurence { get; set; }
        string DataType { get; set; }
        string RequestText { get; set; }
        int Version { get; set; }
        object Value { get; set; }
        bool IsEnabled { get; set; }

        /// <summary>Required fields are warnings: a draft may be saved with them empty.</summary>
        bool IsWarning { get; set; }

        /// <summary>Error-level fields are checked even when a draft is saved.</summary>
        bool IsError { get; set; }

        bool IsValid { get; }
        List<string> Errors { get; }
        List<IValidationRule<object>> Validations { get; }

        /// <summary>Runs every rule on Value; with reportIssues the messages are shown (Errors, IsValid).</summary>
        bool Validate(bool reportIssues = false);
    }
}
