using System.Collections.ObjectModel;
using System.Linq;
using MvvmHelpers;

namespace ElroVo.ViewModels.Claims
{
    /// <summary>
    /// One step of the claim wizard: a specification group and its fields.
    /// </summary>
    public class ClaimFieldGroup : ObservableObject
    {
        int _groupId;
        public int GroupId { get => _groupId; set => SetProperty(ref _groupId, value); }

        string _groupKey;
        public string GroupKey { get => _groupKey; set => SetProperty(ref _groupKey, value); }

        string _description;
        public string Description { get => _description; set => SetProperty(ref _description, value); }

        int _sequence;
        public int Sequence { get => _sequence; set => SetProperty(ref _sequence, value); }

        /// <summary>The group's position among the wizard's steps.</summary>
        int _index;
        public int Index { get => _index; set => SetProperty(ref _index, value); }

        /// <summary>A skipped group is passed over by the wizard's Next and Back.</summary>
        bool _skip;
        public bool Skip { get => _skip; set => SetProperty(ref _skip, value); }

        public ObservableCollection<IClaimField> ClaimFields { get; } = new ObservableCollection<IClaimField>();

        /// <summary>Validates every field and shows each one's messages; true when all pass.</summary>
        public bool Validate()
        {
            return ClaimFields.Select(field => field.Validate(reportIssues: true)).ToList().TrueForAll(isValid => isValid);
        }
    }
}
