/*
 * Classes shaped for LitJson's JsonMapper to fill from the metadata text, with RawDefMetadataLib
 * as the root holding options, props and strings lists. Each class derives from RawDefBased, whose
 * node keeps values readable beyond the declared properties.
 */
using System.Collections.Generic;
using LitJson;
using System.Runtime.Serialization.Json;

public class RawDefBased
{
    /// <summary>
    /// Set after mapping by GameDefManager.parseRawMetadataLib for the root and for each options
    /// and props item; strings items get none there.
    /// </summary>
    public JsonData __SourceData__;

}

public class RawDefMetadataLib : RawDefBased
{
    public List<RawDefOption> options { get; set; }
    public List<RawDefBased> props { get; set; }
    public List<RawDefStrings> strings { get; set; }

}

public class RawDefOption : RawDefBased
{
    public int id { get; set; }
    public object value { get; set; }
}

///
/// 球元数据
///

public class RawDefBall : RawDefBased
{
    public int id { get; set; }
    public object value { get; set; }

    public object displayValue { get; set; }

    public object rewardExp { get; set; }

    public object rewardScore { get; set; }

    public object meshImg { get; set; }
    public object meshColor { get; set; }
}

public class RawDefMission : RawDefBased
{
    public int id { get; set; }

    public object goalBallId { get; set; }
    public object lowBallId { get; set; }
}

public class RawDefBallSize : RawDefBased //大球吃下去变多大
{
    public int id { get; set; }

    public object sizeRatio { get; set; }
}

public class RawDefStrings : RawDefBased //多语言库
{
    public string code { get; set; } //key索引
    public string zhcnValue { get; set; } //中文
    public string enValue { get; set; } //英文
}
