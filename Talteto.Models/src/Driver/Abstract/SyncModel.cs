/*
 * Abstract base giving subclasses a nullable sync state, where null differs from New (0).
 */
namespace Talteto.Models.Driver.Abstract
{
    public abstract class SyncModel
    {
        #region Properties

        public SyncActivityState? SyncActivityState { get; set; }

        #endregion
    }
}
