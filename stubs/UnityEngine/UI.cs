// Part of the Unity engine stand-in: UI components holding their state (no drawing, no layout).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_Interactable = true, m_BlocksRaycasts = true;
        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
    }

    /// <summary>No rendering: screen and world coordinates are the same.</summary>
    public sealed class Camera : Behaviour
    {
        public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go != null ? go.GetComponent<Camera>() : null; } }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return cam != null ? cam.WorldToScreenPoint(worldPoint) : worldPoint; }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam != null ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint;
            localPoint = rect.InverseTransformPoint(world);
            // This always returns true here; Unity's version gives false when the screen point's
            // ray does not reach the rectangle's plane.
            return true;
        }
    }

    public sealed class Animation : Behaviour
    {
        // No clips to play: playing, stopping and rewinding show nothing.
        public void Play() { }
        public void Stop() { }
        public void Rewind() { }
    }

    public static class SystemInfo
    {
        static string s_DeviceId;
        /// <summary>Stable for this machine and user, as a device id is for a phone.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceId == null)
                {
                    byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    s_DeviceId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return s_DeviceId;
            }
        }
    }

    public static class Random
    {
        static System.Random s_Rng = new System.Random();
        public static void InitState(int seed) { s_Rng = new System.Random(seed); }
        /// <summary>
        /// NextDouble stays below 1, so the upper bound is never returned; Unity's float Range can
        /// return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (float)s_Rng.NextDouble() * (maxInclusive - minInclusive); }
        public static int Range(int minInclusive, int maxExclusive) { return maxExclusive <= minInclusive ? minInclusive : s_Rng.Next(minInclusive, maxExclusive); }
    }
}

namespace UnityEngine.UI
{
    public enum CanvasUpdate { }

    public interface ICanvasElement
    {
        Transform transform { get; }
    }

    public class CanvasScaler : UIBehaviour { }

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual void SetNativeSize() { }
    }

    public class Image : Graphic
    {
        /// <summary>
        /// Image has no SetNativeSize of its own here, so the call does nothing; Unity's Image
        /// sizes its rectangle to the sprite.
        /// </summary>
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic
    {
        [SerializeField] protected string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] Graphic m_TargetGraphic;
        public Image image { get { return m_TargetGraphic as Image; } }
        protected override void Awake() { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); }
        /// <summary>Whether a click would reach this control: no enclosing CanvasGroup blocks it.</summary>
        public virtual bool IsInteractable()
        {
            // Only enclosing groups count here. Unity also needs the Selectable's own interactable
            // flag and stops climbing at a group that ignores parent groups.
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();
        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.UnregisterToggle(this);
                m_Group = value;
                if (m_Group != null && IsActive())
                {
                    m_Group.RegisterToggle(this);
                    if (m_IsOn) m_Group.NotifyToggleOn(this);
                }
            }
        }
        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }
        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
            {
                // In a group one toggle stays on.
                if (m_IsOn || !m_Group.AnyTogglesOn())
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this, sendCallback);
                }
            }
            if (sendCallback) m_OnValueChanged.Invoke(m_IsOn);
        }
        protected override void OnEnable() { if (m_Group != null) { m_Group.RegisterToggle(this); if (m_IsOn) m_Group.NotifyToggleOn(this, false); } }
        protected override void OnDisable() { if (m_Group != null) m_Group.UnregisterToggle(this); }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    /// <summary>
    /// There is no allowSwitchOff here; the group acts as Unity's does with that flag off.
    /// </summary>
    public class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> m_Toggles = new List<Toggle>();
        public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
        public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (Toggle t in m_Toggles.ToArray())
                if (t != toggle)
                {
                    if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
                }
        }
        public bool AnyTogglesOn() { return m_Toggles.Exists(t => t.isOn); }
    }

    public class InputField : Selectable
    {
        [SerializeField] protected string m_Text = "";
        [SerializeField] Text m_TextComponent;
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                // No onValueChanged is raised here; setting Unity's InputField.text raises it.
                m_Text = value;
                if (m_TextComponent != null) m_TextComponent.text = value;
            }
        }
    }
}
