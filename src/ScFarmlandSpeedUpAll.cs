/*
 * Wraps a list of PsFarmland in farmlandList, like ScFarmlandGetList.
 */
using System.Collections.Generic;
public class ScFarmlandSpeedUpAll {
     public List<PsFarmland> farmlandList { get; set; }

}
