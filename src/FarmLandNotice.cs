/*
 * Shows a dismissable text notice by instantiating the Resources prefab at LoadPath under the
 * first UI root that ReturnPar finds. ShowNotice sets the text and the position of the BG child.
 * Clicking the notice's root Button closes it, and then the optional callback runs. If no parent
 * is found, it logs a warning and returns, so the callback never runs.
 */
using System;
 using UnityEngine;
 using UnityEngine.UI;
 
 /// <summary>
 /// 全体加速成功后弹框
 /// </summary>
 public class FarmLandNotice
 {
     /// <summary>
     /// The prefab needs a RectTransform and a Button on its root, and a BG child holding a Text
     /// named Notice; otherwise the Find and GetComponent chains below throw a
     /// NullReferenceException.
     /// </summary>
     public static string LoadPath = "Prefabs/FarmLandNotice";
     public static void ShowNotice(string notice,Vector3 localPos,Action closeCallBack = null)
     {
         Transform parTransform = ReturnPar();
         if(parTransform == null)
         {
             Debug.LogWarning("找不到指定的父节点");
             return;
         }
         GameObject noticePrefab = GameObject.Instantiate(Resources.Load<GameObject>(LoadPath));
         noticePrefab.transform.SetParent(parTransform);
         // SetParent keeps the world transform by default, so the scale is reset to 1 after
         // reparenting.
         noticePrefab.transform.localScale = Vector3.one;
         // Zero offsets put the rect's edges exactly on its anchors.
         noticePrefab.transform.GetComponent<RectTransform>().offsetMin = Vector2.zero;
         noticePrefab.transform.GetComponent<RectTransform>().offsetMax = Vector2.zero;
         noticePrefab.transform.Find("BG/Notice").GetComponent<Text>().text = notice;
         // localPos is relative to the notice root; GlobalSpeedUPInfoPanelView passes (0,200,0) to
         // lift the box 200 units.
         noticePrefab.transform.Find("BG").localPosition = localPos;
         noticePrefab.GetComponent<Button>().onClick.AddListener(()=>
         {
             // Destroy is requested before the callback, so the notice is removed even if the
             // callback throws.
             GameObject.Destroy(noticePrefab);
             closeCallBack?.Invoke();
         });
     }




     /// <summary>
     /// Searches in this order: an object named Canvas, then one named UIRoot, then any
     /// CanvasScaler; it returns null only when all three searches miss.
     /// </summary>
     private static Transform ReturnPar()
     {
         GameObject canvas = GameObject.Find("Canvas");
         if (canvas != null)
         {
             return canvas.transform;
         }
         else
         {
             GameObject uiRoot = GameObject.Find("UIRoot");
             if (uiRoot != null)
             {
                 return uiRoot.transform;
             }
             else
             {
                 CanvasScaler scalerCom = GameObject.FindObjectOfType<CanvasScaler>();
                 if (scalerCom != null)
                 {
                     return scalerCom.transform;
                 }
                 else
                 {
                     return null;
                 }
             }
         }
     }
}
