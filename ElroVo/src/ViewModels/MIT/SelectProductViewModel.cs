/*
 * Pairs a counting list with a selected product; both are plain properties without change
 * notification.
 */
using ElroVo.ViewModels.MIT.CountingInfo;

namespace ElroVo.ViewModels.MIT
{
    public class SelectProductViewModel
    {
        public CountingListModel CountingListModel { get; set; }

        public CountingProductModel SelectedProduct { get; set; }
    }
}
