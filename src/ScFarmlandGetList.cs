/*
 * Wraps the PsFarmland entries in a single farmlandList property.
 */
using System.Collections.Generic;
public class ScFarmlandGetList {
     public List<PsFarmland> farmlandList { get; set; }

}
