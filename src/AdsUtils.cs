/*
 * Sizes and centres a banner rectangle from the current screen size.
 */
using UnityEngine;

public class AdsUtils
{
    /// <summary>
    ///     获得最佳广告大小的Rect
    /// </summary>
    public static Rect GetBannerAdRect()
    {
        var rateSize = new Vector2(640, 100);
        // The width is the screen width minus 200, capped at 1080, and the height keeps a 640:100
        // ratio. For a 1280-wide screen that gives width 1080, height 168 (truncated from 168.75)
        // and x 100.
        var showWidth = Mathf.Min(Screen.width - 200, 1080);
        var showHeight = (int)(showWidth * rateSize.y / rateSize.x);
        var showX = (Screen.width - showWidth) / 2;
        var showY = Screen.height - showHeight;
        var resultRect = new Rect(showX, showY, showWidth, showHeight);
        Debug.Log(string.Format("[Ads] BannerAdRect {0}", resultRect));
        return resultRect;
    }
}
