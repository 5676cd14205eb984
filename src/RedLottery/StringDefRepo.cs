/*
 * Key-value repository of StringDef rows, keyed by their string code.
 */
using UnityEngine;

using Zalrevik.Data;

namespace RedLottery
{
    public class StringDefRepo : KeyValueRepository<StringDef, string>
    {
    }
}
