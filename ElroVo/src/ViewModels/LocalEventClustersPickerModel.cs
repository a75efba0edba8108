/*
 * Holds the cluster names offered by a picker and the one currently chosen.
 */
namespace ElroVo.ViewModels
{
    public class LocalEventClustersPickerModel
    {
        public string[] LocalEventClusters { get; set; }
        public string LocalEventClusterSelected { get; set; }
    }
}
