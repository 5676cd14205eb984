using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

/// <summary>
/// Runs in edit mode as well, so inspector changes to the value are reflected in the fill without
/// entering play mode.
/// </summary>
[ExecuteAlways]
[ExecuteInEditMode]
[RequireComponent(typeof(RectTransform))]
[DisallowMultipleComponent]
public class ProgressBar : UIBehaviour, ICanvasElement
{
    // Inner UI Image target graphic
    [SerializeField]
    [FormerlySerializedAs("targetGraphic")]
    private Image m_TargetGraphic;

    public Image targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }

    private bool m_DelayedUpdateVisuals = false;

    // The minimum allowed bar value.
    private float m_MinValue = 0;
    /// <summary>
    /// Changing a bound re-clamps the current value so it stays inside the new range.
    /// </summary>
    public float minValue
    {
        get { return m_MinValue; }
        set
        {
            if (SetPropertyUtility.SetStruct(ref m_MinValue, value))
            {
                Set(m_Value);
                UpdateVisuals();
            }
        }
    }

    // The maximum allowed bar value.
    [SerializeField]
    private float m_MaxValue = 1;
    public float maxValue
    {
        get { return m_MaxValue; }
        set
        {
            if (SetPropertyUtility.SetStruct(ref m_MaxValue, value))
            {
                Set(m_Value);
                UpdateVisuals();
            }
        }
    }

    // Should the value only be allowed to be whole numbers?
    private bool m_WholeNumbers = false;
    /// <summary>
    /// Turning whole numbers on re-clamps, rounding the stored value through ClampValue.
    /// </summary>
    public bool wholeNumbers { get { return m_WholeNumbers; } set { if (SetPropertyUtility.SetStruct(ref m_WholeNumbers, value)) { Set(m_Value); UpdateVisuals(); } } }

    // Current bar value.
    [SerializeField]
    protected float m_Value;
    public virtual float value
    {
        get
        {
            // Rounds on read as well, so a serialized fractional value reads as whole while
            // wholeNumbers is set.
            if (wholeNumbers)
                return Mathf.Round(m_Value);
            return m_Value;
        }
        set
        {
            Set(value);
        }
    }

    // Current bar value as a percentage.
    public float normalizedValue
    {
        get
        {
            // Guards against a zero-width range, where InverseLerp would have no meaningful
            // result; an empty range reports 0.
            if (Mathf.Approximately(minValue, maxValue))
                return 0;
            // Example: min 0, max 200, value 50 gives 0.25.
            return Mathf.InverseLerp(minValue, maxValue, value);
        }
        set
        {
            // Lerp clamps its parameter to 0..1, so normalized inputs outside that range pin to
            // min or max.
            this.value = Mathf.Lerp(minValue, maxValue, value);
        }
    }

    // Clamps the value of the given bar between the minimum and maximum allowed values.
    private float ClampValue(float input)
    {
        // Example: range 0..1 with wholeNumbers on; input 0.6 clamps to 0.6 and rounds to 1.
        float newValue = Mathf.Clamp(input, minValue, maxValue);
        if (wholeNumbers)
            newValue = Mathf.Round(newValue);
        return newValue;
    }

    // Set the valuse of the bar.
    protected virtual void Set(float input, bool sendCallback = true)
    {
        // Clamp the input
        float newValue = ClampValue(input);

        // If the stepped value doesn't match the last one, it's time to update
        if (m_Value == newValue)
            return;

        m_Value = newValue;
        UpdateVisuals();
    }

    protected virtual void Update()
    {
        // Consumes the deferred refresh flag once per frame.
        if (m_DelayedUpdateVisuals)
        {
            m_DelayedUpdateVisuals = false;
            UpdateVisuals();
        }
    }

    // Force-update the bar. Useful if you've changed the properties and want it to update visually.
    private void UpdateVisuals()
    {
        // fillAmount takes normalizedValue, so the bar fills in proportion for any range.
        if (targetGraphic != null)
            targetGraphic.fillAmount = normalizedValue;
    }

    void UpdateCachedReferences()
    {
    }

    public void Rebuild(CanvasUpdate executing)
    {
    }

    public void LayoutComplete()
    {
    }

    public void GraphicUpdateComplete()
    {
    }

    /// <summary>
    /// Explicit implementation required by ICanvasElement.
    /// </summary>
    Transform ICanvasElement.transform
    {
        get { return transform; }
    }
}
