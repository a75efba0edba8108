/*
 * Converts backend claim records into the restaurant claim models and turns those models back into
 * create and update requests. Reading a claim runs ToClaim, then ToClaimSpecificationGroup, then
 * ToClaimSpecification. Master data nests more deeply: ToClaimMasterData, ToClaimCharacter,
 * ToClaimType, ToClaimReason, then the same specification group mapping. Writing flattens a
 * Claim's grouped specifications into one list for either a CustClaimCreate or a CustClaimUpdate.
 * Every method is a stateless extension that builds new result objects on each call.
 */
using Talteto.Backend.Weblog;
using Talteto.Models.Restaurant.Claims;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Models.Shared.Products;
using Claim = Talteto.Models.Restaurant.Claims.Claim;
using ClaimMasterData = Talteto.Models.Restaurant.Claims.ClaimMasterData;

namespace Talteto.Shared.Mappings
{
    public static class ClaimMappingExtensions
    {
        /// <summary>
        /// Missing ids become -1: a null CustClaimId gives ClaimId -1, and a null CustClaimReasonId
        /// gives ClaimReasonId -1. ClaimQty is cast from double to decimal, and a NaN or
        /// out-of-range double throws OverflowException here.
        /// </summary>
        public static Claim ToClaim(this CustClaim custClaim)
        {
            var claim = new Claim
            {
                ClaimId = custClaim.CustClaimId ?? -1,
                CharacterKey = custClaim.CustClaimCharacterKey,
                StateKey = custClaim.StateKey,
                ClaimTypeId = custClaim.CustClaimTypeId,
                ClaimReasonId = custClaim.CustClaimReasonId ?? -1,
                Quantity = (decimal?)custClaim.ClaimQty,
                UomKey = custClaim.ClaimUOMKey,
                CreditOrDebit = custClaim.CreditOrDebit,
                Version = custClaim.Version,
                UserMod = custClaim.UserMod,
                UserGen = custClaim.UserGen,
                ProductClaimType = custClaim.ProdClaimType,
                DeliveryKey = custClaim.DistDeliKey
            };
            // Delivery is always created, even without a delivery key, and it keeps DeliveryDate
            // as received; only claim.DeliveryDate further down is shifted to local time.
            claim.Delivery = new DeliveryItem { DeliveryDate = custClaim.DeliveryDate, DeliveryKey = custClaim.DistDeliKey };
            // Product is never left null: when there is no Su, an empty Product is assigned, so
            // callers can read claim.Product without checking.
            if (custClaim.Su != null)
            {
                claim.Product = new Product { SuKey = custClaim.Su.SuKey, DisplaySuKey = custClaim.Su.DisplaySuKey, LongDescr = custClaim.Su.LongDescr };
            }
            else
            {
                claim.Product = new Product();
            }

            // Each timestamp is converted with ToLocalTime only when present; a missing value
            // leaves the matching Claim property untouched.
            if (custClaim.DateMod.HasValue)
                claim.DateMod = custClaim.DateMod.Value.ToLocalTime();

            if (custClaim.DateGen.HasValue)
                claim.DateGen = custClaim.DateGen.Value.ToLocalTime();

            if (custClaim.CreateDate.HasValue)
                claim.CreateDate = custClaim.CreateDate.Value.ToLocalTime();

            if (custClaim.TransferDate.HasValue)
                claim.TransferDate = custClaim.TransferDate.Value.ToLocalTime();

            if (custClaim.DeliveryDate.HasValue)
                claim.DeliveryDate = custClaim.DeliveryDate.Value.ToLocalTime();
            // A null group list on the source adds nothing; otherwise each group is converted with
            // its specifications in source order.
            if (custClaim.CustClaimSpecGrps != null)
                foreach (var specGrp in custClaim.CustClaimSpecGrps)
                {
                    claim.SpecificationGroups.Add(specGrp.ToClaimSpecificationGroup());
                }
            return claim;
        }

        /// <summary>
        /// Only id, key, data type, description and value of each specification are sent; sequence,
        /// mandatory flag and version are dropped. Su is always created, so a null Product yields a
        /// ShippingUnitBase with null fields. A missing Delivery leaves DistDeliLineId null.
        /// Quantity goes back from decimal to double.
        /// </summary>
        public static CustClaimCreate ToCustClaimCreate(this Claim claim)
        {
            var newClaim = new CustClaimCreate()
            {
                CustClaimReasonId = claim.ClaimReasonId,
                AssignToDeliSw = claim.AssignToDelivery,
                ClaimUOMKey = claim.UomKey,
                ClaimQty = (double?)claim.Quantity,
                CustClaimCharacterKey = claim.CharacterKey,
                DistDeliLineId = claim.Delivery?.DeliveryLineId,
                Su = new ShippingUnitBase
                {
                    LongDescr = claim.Product?.LongDescr,
                    SuKey = claim.Product?.SuKey
                },
                CustClaimTypeId = claim.ClaimTypeId,
                CustClaimSpecifications = new System.Collections.ObjectModel.ObservableCollection<CustClaimSpecCreate>()
            };
            // The nested loops flatten the groups: two groups with 3 and 2 specifications give 5
            // entries, in group order and then specification order. A null group list leaves the
            // collection empty. Each group's ClaimSpecifications is assumed non-null.
            if (claim.SpecificationGroups != null)
                foreach (var claimSpecGrp in claim.SpecificationGroups)
                {
                    foreach (var claimSpec in claimSpecGrp.ClaimSpecifications)
                    {
                        newClaim.CustClaimSpecifications.Add(new CustClaimSpecCreate()
                        {
                            CustClaimSpecId = claimSpec.SpecificationId,
                            CustClaimSpecKey = claimSpec.SpecificationKey,
                            DataType = claimSpec.DataType,
                            LongDescr = claimSpec.LongDescription,
                            SpecificationValue = claimSpec.SpecificationValue
                        });
                    }
                }
            return newClaim;
        }

        /// <summary>
        /// Serves both ToClaim and ToClaimReason. CustClaimSpecs is iterated directly, so it must
        /// be non-null.
        /// </summary>
        public static ClaimSpecificationGroup ToClaimSpecificationGroup(this CustClaimSpecificationGroup custClaimSpecificationGroup)
        {
            var claimSpecGrp = new ClaimSpecificationGroup
            {
                SpecificationGroupId = custClaimSpecificationGroup.CustClaimSpecGrpId,
                SpecificationGroupKey = custClaimSpecificationGroup.CustClaimSpecGrpKey,
                LongDescription = custClaimSpecificationGroup.LongDescr,
                Sequence = custClaimSpecificationGroup.Sequence
            };
            foreach (var claimSpec in custClaimSpecificationGroup.CustClaimSpecs)
            {
                claimSpecGrp.ClaimSpecifications.Add(claimSpec.ToClaimSpecification());
            }
            return claimSpecGrp;
        }

        /// <summary>
        /// SpecificationValue is copied along with the definition fields, so a value read here
        /// carries through to ToCustClaimCreate or ToCustClaimUpdate.
        /// </summary>
        public static ClaimSpecification ToClaimSpecification(this CustClaimSpecification custClaimSpecification)
        {
            return new ClaimSpecification
            {
                SpecificationId = custClaimSpecification.CustClaimSpecId,
                SpecificationKey = custClaimSpecification.CustClaimSpecKey,
                LongDescription = custClaimSpecification.LongDescr,
                Sequence = custClaimSpecification.Sequence,
                IsMandatory = custClaimSpecification.IsMandatorySW,
                MaxNoReoccurence = custClaimSpecification.MaxNoReoccurence,
                DataType = custClaimSpecification.DataType,
                RequestText = custClaimSpecification.RequestText,
                Version = custClaimSpecification.Version,
                SpecificationValue = custClaimSpecification.SpecificationValue
            };
        }

        /// <summary>
        /// The update carries only the claim id, its Version as read by ToClaim, and the flattened
        /// specifications; quantity, reason and the other claim fields are not sent. Flattening
        /// works as in ToCustClaimCreate.
        /// </summary>
        public static CustClaimUpdate ToCustClaimUpdate(this Claim claim)
        {
            var newClaim = new CustClaimUpdate()
            {
                CustClaimId = claim.ClaimId,
                Version = claim.Version,

                CustClaimSpecifications = new System.Collections.ObjectModel.ObservableCollection<CustClaimSpecUpdate>()
            };

            if (claim.SpecificationGroups != null)
                foreach (var claimSpecGrp in claim.SpecificationGroups)
                {
                    foreach (var claimSpec in claimSpecGrp.ClaimSpecifications)
                    {
                        newClaim.CustClaimSpecifications.Add(new CustClaimSpecUpdate
                        {
                            CustClaimSpecId = claimSpec.SpecificationId,
                            CustClaimSpecKey = claimSpec.SpecificationKey,
                            DataType = claimSpec.DataType,
                            LongDescr = claimSpec.LongDescription,
                            SpecificationValue = claimSpec.SpecificationValue
                        });
                    }
                }
            return newClaim;
        }

        /// <summary>
        /// Builds the whole selection tree of characters, types, reasons and specification groups.
        /// CustClaimChars must be non-null.
        /// </summary>
        public static ClaimMasterData ToClaimMasterData(this CustClaimMasterData custClaimMasterData)
        {
            var claimMasterData = new ClaimMasterData();
            foreach (var custClaimChar in custClaimMasterData.CustClaimChars)
            {
                claimMasterData.ClaimCharacters.Add(custClaimChar.ToClaimCharacter());
            }
            return claimMasterData;
        }

        /// <summary>
        /// The id, key and description are set after the types loop; this order has no effect on
        /// the result.
        /// </summary>
        public static ClaimCharacter ToClaimCharacter(this CustClaimCharacter custClaimCharacter)
        {
            var claimChar = new ClaimCharacter
            {
                AssignToDelivery = custClaimCharacter.AssignToDeliSw
            };
            foreach (var custClaimType in custClaimCharacter.CustClaimTypes)
            {
                claimChar.ClaimTypes.Add(custClaimType.ToClaimType());
            }

            claimChar.CharacterId = custClaimCharacter.CustClaimCharId;
            claimChar.CharacterKey = custClaimCharacter.CustClaimCharKey;
            claimChar.LongDescription = custClaimCharacter.LongDescr;

            return claimChar;
        }

        /// <summary>
        /// CustClaimReasons must be non-null; reasons keep their source order.
        /// </summary>
        public static ClaimType ToClaimType(this CustClaimType custClaimType)
        {
            var claimType = new ClaimType
            {
                TypeId = custClaimType.CustClaimTypeId,
                TypeKey = custClaimType.CustClaimTypeKey,
                IsSelectable = custClaimType.IsSelectableSW,
                LongDescription = custClaimType.LongDescr,
                Sequence = custClaimType.Sequence
            };

            foreach (var custClaimReason in custClaimType.CustClaimReasons)
            {
                claimType.ClaimReasons.Add(custClaimReason.ToClaimReason());
            }

            return claimType;
        }

        /// <summary>
        /// Each reason carries its own specification groups, mapped as for a claim;
        /// CustClaimSpecGrps must be non-null here.
        /// </summary>
        public static ClaimReason ToClaimReason(this CustClaimReason custClaimReason)
        {
            var claimReason = new ClaimReason
            {
                CreditOrDebit = custClaimReason.CreditOrDebit,
                ReasonKey = custClaimReason.CustClaimReasonKey,
                DefaultDeliDown = custClaimReason.DefaultDeliDownSw,
                DefaultDeliUp = custClaimReason.DefaultDeliUpSw,
                IsCancelReason = custClaimReason.IsCancelReasonSw,
                LongDescription = custClaimReason.LongDescr,
                ReasonId = custClaimReason.CustClaimReasonId,
                Sequence = custClaimReason.Sequence
            };

            foreach (var specGrp in custClaimReason.CustClaimSpecGrps)
            {
                claimReason.SpecificationGroups.Add(specGrp.ToClaimSpecificationGroup());
            }

            return claimReason;
        }

    }
}
