/*
 * Plain property bag with an id, name and icon path, plus an item id, item path and item count.
 */
using UnityEngine;

public class StealRecordClass
{
    public int id { get; set; }
    public string name { get; set; }
    public string iconPath { get; set; }

    public int ItemId { get; set; }
    public string itemPath { get; set; }
    public int ItemCount { get; set; }

}
