/*
 * Groups form controls under a name. The constructor creates an empty observable collection, so
 * controls can be added straight away. Key can be assigned only within the assembly.
 */
using MvvmHelpers;

namespace ElroVo.ViewModels
{
    public class FormGroup
    {
        public string Key { get; internal set; }

        public string Name { get; set; }

        public ObservableRangeCollection<FormControl> FormControls { get; set; }

        public FormGroup()
        {
            FormControls = new ObservableRangeCollection<FormControl>();
        }
    }
}
