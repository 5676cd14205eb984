namespace RedGift
{
    /// <summary>
    /// The remote game options (GPV) by option id: value1, or value1 and value2.
    /// </summary>
    public interface IGpvOptionManager
    {
        string GetValue(string name);

        T GetValue<T>(string name);

        string[] GetValues(string name);

        T[] GetValues<T>(string name);
    }
}
