/*
 * Empty page model for the style guide page; it adds nothing to BasePageModel.
 */
namespace Talteto.Shared.PageModels
{
    public class StyleGuidePageModel : BasePageModel
    {
        public StyleGuidePageModel()
        {
        }
    }
}
