namespace RedGift
{
    /// <summary>
    /// The holder of the remote game options (GPV): RedGiftManager.
    /// </summary>
    public interface IGpvOptionManager
    {
    }
}
