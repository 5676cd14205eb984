namespace Zalrevik.Mui
{
    /// <summary>
    /// A list row component; UIList hands it the item it shows through data.
    /// </summary>
    public interface IItemRenderer
    {
        object data { get; set; }
    }
}
