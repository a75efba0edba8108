/*
 * Holds a picker's category list and the category chosen from it.
 */
namespace ElroVo.ViewModels
{
    public class CategoryPickerModel
    {
        public string[] Categories { get; set; }

        public string CategorySelected { get; set; }
    }
}
