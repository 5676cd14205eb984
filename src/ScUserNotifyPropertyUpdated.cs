/*
 * Lists PsUserNotifyPropertyItem entries, each a prop id and value.
 */
using System.Collections.Generic;
public class ScUserNotifyPropertyUpdated {
     public List<PsUserNotifyPropertyItem> properties { get; set; }

}
