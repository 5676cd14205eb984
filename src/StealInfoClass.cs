/*
 * Plain property bag holding an id, a name, an untyped result and an integer state.
 */
using UnityEngine;

public class StealInfoClass
{
    public int id { get; set; }
    public string name { get; set; }
    public object result { get; set; }
    public int state { get; set; }

}
