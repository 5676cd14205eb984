using UnityEngine;

public class GuiUtils
{
    public enum SpaceType
    {
        /// <summary>
        /// Screen pixels with the origin at the top-left corner and y growing downwards, as the
        /// Android views that ads are drawn in use.
        /// </summary>
        AndroidScreen,
    }

    /// <summary>
    /// The screen rect that a UI element covers, taking its position as its centre and its size
    /// as sizeDelta scaled by the canvas.
    /// </summary>
    public static Rect GetRectInCanvas(RectTransform rectTransform, Canvas canvas, Camera camera, SpaceType spaceType)
    {
        Vector2 center = RectTransformUtility.WorldToScreenPoint(camera, rectTransform.position);
        float width = rectTransform.sizeDelta.x * canvas.scaleFactor;
        float height = rectTransform.sizeDelta.y * canvas.scaleFactor;
        float top = center.y + height / 2;
        // Unity's screen y grows upwards from the bottom edge, so the top edge is flipped.
        return new Rect(center.x - width / 2, Screen.height - top, width, height);
    }

    /// <summary>
    /// Destroys every child of parent; the parent itself stays.
    /// </summary>
    public static void DestroyChildren(GameObject parent)
    {
        var parentTransform = parent.transform;
        for (int i = parentTransform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(parentTransform.GetChild(i).gameObject);
        }
    }
}
