/*
 * Converts between claim specifications from the model layer and the claim field view models that
 * the entry screens edit. Group and field objects are copied field by field in both directions.
 * ToClaimField also builds a typed ClaimField with a starting Value chosen by DataType, and
 * returns null for any type it does not know.
 */
using System;
using System.Collections.Generic;
using Talteto.Models.Restaurant.Claims;
using ElroVo.ViewModels;
using ElroVo.ViewModels.Claims;

namespace ElroVo.Mappings
{
    public static class ClaimMappings
    {
        /// <summary>
        /// Null SpecificationGroupId or Sequence become 0, so the group view model never holds
        /// nulls.
        /// </summary>
        public static ClaimFieldGroup ToClaimFieldGroup(this ClaimSpecificationGroup custClaimSpecificationGroup)
        {
            return new ClaimFieldGroup
            {
                GroupId = custClaimSpecificationGroup.SpecificationGroupId.GetValueOrDefault(),
                GroupKey = custClaimSpecificationGroup.SpecificationGroupKey,
                Description = custClaimSpecificationGroup.LongDescription,
                Sequence = custClaimSpecificationGroup.Sequence.GetValueOrDefault()
            };
        }

        /// <summary>
        /// The values are written back as they are, so a group that started with a null id or
        /// sequence comes back with 0, not null.
        /// </summary>
        public static ClaimSpecificationGroup ToClaimSpecificationGroup(this ClaimFieldGroup group)
        {
            return new ClaimSpecificationGroup
            {
                SpecificationGroupId = group.GroupId,
                SpecificationGroupKey = group.GroupKey,
                LongDescription = group.Description,
                Sequence = group.Sequence
            };
        }

        /// <summary>
        /// Only the field's metadata is copied; the entered Value is not carried into the
        /// specification.
        /// </summary>
        public static ClaimSpecification ToClaimSpecification(this IClaimField field)
        {
            return new ClaimSpecification
            {
                SpecificationId = field.Id,
                SpecificationKey = field.Key,
                LongDescription = field.Description,
                Sequence = field.Sequence,
                IsMandatory = field.IsRequired,
                MaxNoReoccurence = field.MaxAmountOfReoccurence,
                DataType = field.DataType,
                RequestText = field.RequestText,
                Version = field.Version
            };
        }

        /// <summary>
        /// Builds an editable field whose starting value depends on the lower-cased DataType. For
        /// example, "GuestCall" gets Value false, "Date" gets null, and "product" or any unknown
        /// type returns null with no metadata set.
        /// </summary>
        public static IClaimField ToClaimField(this ClaimSpecification custClaimSpecification)
        {
            IClaimField newField = null;
            // DataType must be non-null here.
            switch (custClaimSpecification.DataType.ToLowerInvariant())
            {
                case "switch":
                case "guestcall":
                    newField = new ClaimField { Value = false };
                    break;
                case "string":
                case "text":
                case "email":
                case "uom":
                    newField = new ClaimField { Value = null };
                    break;
                case "delivery":
                    newField = new ClaimField { Value = null };
                    break;
                case "quantity":
                    newField = new ClaimField { Value = null };
                    break;
                case "date":
                    newField = new ClaimField { Value = null };
                    break;
                case "binary":
                    newField = new ClaimField { Value = null };
                    break;
            }

            // Metadata is copied only once a field exists. Nullable id, sequence, mandatory flag,
            // reoccurrence count and version default to 0 or false.
            if (newField != null)
            {
                newField.Id = custClaimSpecification.SpecificationId.GetValueOrDefault();
                newField.Key = custClaimSpecification.SpecificationKey;
                newField.Description = custClaimSpecification.LongDescription;
                newField.Sequence = custClaimSpecification.Sequence.GetValueOrDefault();
                newField.IsRequired = custClaimSpecification.IsMandatory.GetValueOrDefault();
                newField.MaxAmountOfReoccurence = custClaimSpecification.MaxNoReoccurence.GetValueOrDefault();
                // The original casing of DataType is kept, because the template selectors lower it
                // themselves.
                newField.DataType = custClaimSpecification.DataType;
                newField.RequestText = custClaimSpecification.RequestText;
                newField.Version = custClaimSpecification.Version.GetValueOrDefault();
            }

            return newField;
        }
    }
}
