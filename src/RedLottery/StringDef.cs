/*
 * One row of the strings table: a code keyed by [Id], with its Chinese and English text.
 */
using UnityEngine;

using Zalrevik.Data;

namespace RedLottery
{
    public class StringDef
    {
        [Id]
        public string code { get; set; }

        public string zhcnValue { get; set; }

        public string enValue { get; set; }
    }
}
