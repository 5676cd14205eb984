/*
 * Holds the data for one booster quest: an id, two title lines, a reward made of a count and an
 * untyped item, and an integer state.
 */
using UnityEngine;
public class BoosterClass
{
    public int id { get; set; }//任务Id
    public string titleFirst { get; set; }//任务标题
    public string titleSecond { get; set; }//任务标题
    public Reward reward { get; set; }
    public int state { get; set; }//任务状态

    public class Reward
    {
       public int count { get; set; }
       public object item { get; set; }
    }

}
