/*
 * Fills the two logistics lists for a product key. Entries are fetched and sorted by delivery
 * date, and deliveries are grouped first. Orders are then added only for dates that neither list
 * already holds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ElroVo.ViewModels;
using MvvmHelpers;
using Talteto.Models.Shared.Products;

namespace ElroVo.PageModels.Restaurant
{
    public partial class TemplatesLineDetailPageModel
    {
        /// <summary>
        /// Loads what is ordered ("ORD") and delivered ("DELI") of the product, one row per date;
        /// undated deliveries share one special delivery row. The lists are replaced, so the
        /// Show flags are raised with them.
        /// </summary>
        private async Task PopulateLogistics(string key)
        {
            LogisticsIsLoading = true;

            // A null result from the service becomes an empty list, so both collections are
            // emptied rather than left stale.
            var logistics = (await _productService.GetProductLogisticsBySuKey(key))?.OrderBy(x => x.DeliDate).ToList() ?? new List<ProductLogistics>();
            var orders = new List<ProductLogisticsViewModel>();
            var deliveries = new List<ProductLogisticsViewModel>();

            foreach (var item in logistics.Where(x => x.UpStreamType == "DELI"))
            {
                var type = item.DeliDate == null ? LogisticsKeyType.SpecialDelivery : LogisticsKeyType.Delivery;
                // Rows are matched by date, so all undated deliveries share the first undated row.
                // A second dated delivery on the same date is dropped, while a second undated one
                // adds its quantity and unit as a new line.
                var same = deliveries.FirstOrDefault(x => x.Date == item.DeliDate);
                if (same == null)
                    deliveries.Add(PopulateLogisticsViewModel(item, type));
                else if (type == LogisticsKeyType.SpecialDelivery)
                    same.Items += $"\n{item.Qty} {item.suUOMKey}";
            }

            // Orders without a date are ignored entirely.
            foreach (var item in logistics.Where(x => x.UpStreamType == "ORD" && x.DeliDate != null))
            {
                // Example: an order dated the 3rd is skipped when a delivery is dated the 3rd, so
                // each date shows either its delivery or its order, never both.
                if (!orders.Exists(x => x.Date == item.DeliDate) && !deliveries.Exists(x => x.Date == item.DeliDate))
                    orders.Add(PopulateLogisticsViewModel(item, LogisticsKeyType.Order));
            }

            ProductOrderLogistics = new ObservableRangeCollection<ProductLogisticsViewModel>(orders);
            ProductDeliveryLogistics = new ObservableRangeCollection<ProductLogisticsViewModel>(deliveries);

            LogisticsIsLoading = false;
        }
    }
}
