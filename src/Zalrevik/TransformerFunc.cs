namespace Zalrevik
{
    /// <summary>
    /// Turns one item into another, for example a raw def into a typed def.
    /// </summary>
    public delegate TOut TransformerFunc<in TIn, out TOut>(TIn input);
}
