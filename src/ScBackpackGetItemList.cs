/*
 * Wraps a list of PsBackpackItem entries, null until assigned.
 */
using System.Collections.Generic;
public class ScBackpackGetItemList {
    public List<PsBackpackItem> items { get; set; }

}
