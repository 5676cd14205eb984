/*
 * Plain property bag with an id, an untyped reward id and count, and a success flag.
 */
using UnityEngine;

public class StealResultClass
{
    public int id { get; set; }
    public object rewardId { get; set; }
    public object rewardCount { get; set; }
    public bool stealSuccess { get; set; }


}
