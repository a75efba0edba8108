namespace Talteto.Models.Enums
{
    public enum NewsStreamSort
    {
        /// <summary>
        /// RECEIVED_DATE is the default. The name is sent to the server as the sort.
        /// </summary>
        RECEIVED_DATE,
        BySeverity,
        AssignBeginDate
    }
}
