using Zalrevik.Data;

namespace RedLottery
{
    /// <summary>
    /// Repository of the day's rounds, keyed by their id.
    /// </summary>
    public class RoundDefRepository : KeyValueRepository<RoundDef, int>
    {
    }
}
