namespace Zalrevik.Mui
{
    /// <summary>
    /// Marks a data item that a list row shows as one record.
    /// </summary>
    public interface IRecordEntry
    {
    }
}
