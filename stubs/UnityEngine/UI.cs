// Engine stand-in: UnityEngine.UI components, Canvas, CanvasGroup and CanvasRenderer. They hold their state
// (text, isOn, value, onClick...) and run their events as Unity does; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector2 uv0;
        public Vector2 uv1;
        public static UIVertex simpleVert = new UIVertex
        {
            position = Vector3.zero, normal = new Vector3(0f, 0f, -1f), tangent = new Vector4(1f, 0f, 0f, -1f),
            color = new Color32(255, 255, 255, 255), uv0 = Vector2.zero, uv1 = Vector2.zero
        };
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public float planeDistance { get; set; } = 100f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public sealed class CanvasRenderer : Component
    {
        Color m_Color = Color.white;
        public void SetColor(Color color) { m_Color = color; }
        public Color GetColor() { return m_Color; }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Gives a GameObject a RectTransform, keeping its place in the hierarchy.</summary>
    static class RectTransformSwap
    {
        static readonly FieldInfo parentField = typeof(Transform).GetField("parentRef", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly FieldInfo childrenField = typeof(Transform).GetField("children", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static RectTransform Of(GameObject go)
        {
            var old = go.transform;
            if (old is RectTransform r) return r;
            var parent = old.parent;
            var kids = old.Cast<Transform>().ToList();
            var rt = go.AddComponent<RectTransform>();
            if (!ReferenceEquals(rt, old) && (rt.parent != parent || rt.childCount != kids.Count)) Relink(old, rt, parent, kids);
            return rt;
        }

        // GameObject.AddComponent(typeof(RectTransform)) swaps the Transform without moving its parent and children
        // links; move them here so that the object stays where it was.
        static void Relink(Transform old, RectTransform rt, Transform parent, List<Transform> kids)
        {
            if (parentField == null || childrenField == null) return;
            if (parent != null)
            {
                var siblings = (List<Transform>)childrenField.GetValue(parent);
                int i = siblings.IndexOf(old);
                if (i >= 0) siblings[i] = rt; else siblings.Add(rt);
            }
            parentField.SetValue(rt, parent);
            var mine = (List<Transform>)childrenField.GetValue(rt);
            mine.Clear();
            foreach (var k in kids)
            {
                mine.Add(k);
                parentField.SetValue(k, rt);
            }
            parentField.SetValue(old, null);
            ((List<Transform>)childrenField.GetValue(old)).Clear();
        }
    }

    // ---------------------------------------------------------------- graphics

    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;
        public static Material defaultGraphicMaterial { get { return s_DefaultUI ?? (s_DefaultUI = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" }); } }

        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;

        internal override bool NeedsRectTransform { get { return true; } }

        public virtual Color color { get { return m_Color; } set { if (m_Color != value) { m_Color = value; SetVerticesDirty(); } } }
        protected bool useLegacyMeshGeneration { get; set; } = true;
        /// <summary>
        /// Reading this can swap the object's Transform for a RectTransform. In Unity a Graphic's
        /// object always has a RectTransform already, and this only returns it.
        /// </summary>
        public RectTransform rectTransform { get { return RectTransformSwap.Of(gameObject); } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        /// <summary>
        /// Adds a CanvasRenderer when none is found. Unity requires that component with the
        /// Graphic, so there it is never missing.
        /// </summary>
        public CanvasRenderer canvasRenderer
        {
            get
            {
                var r = GetComponent<CanvasRenderer>();
                return r != null ? r : gameObject.AddComponent<CanvasRenderer>();
            }
        }
        public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
        public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; SetMaterialDirty(); } }

        /// <summary>
        /// The three dirty calls do nothing in this stub, so no layout, mesh or material is
        /// rebuilt. Unity queues those rebuilds with its canvas update registry.
        /// </summary>
        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }

        /// <summary>Unity's default mesh: one quad over the rect in the graphic's colour.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            var r = GetPixelAdjustedRect();
            Color32 c = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        /// <summary>
        /// Gives the raw rect; Unity snaps it to pixels on a pixel-perfect screen-space canvas.
        /// </summary>
        public Rect GetPixelAdjustedRect() { return rectTransform.rect; }

        /// <summary>Nothing fades: the CanvasRenderer takes the target colour at once, as Unity's tween ends.</summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            if (!useRGB && !useAlpha) return;
            var r = canvasRenderer;
            var now = r.GetColor();
            r.SetColor(new Color(useRGB ? targetColor.r : now.r, useRGB ? targetColor.g : now.g, useRGB ? targetColor.b : now.b, useAlpha ? targetColor.a : now.a));
        }
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { CrossFadeColor(new Color(1f, 1f, 1f, alpha), duration, ignoreTimeScale, true, false); }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] Font m_Font;
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] int m_FontSize = 14;
        static readonly Regex richTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value) return;
                m_Text = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }
        public Font font { get { return m_Font; } set { m_Font = value; SetAllDirty(); } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; SetAllDirty(); } }
        public FontStyle fontStyle { get; set; }
        public bool supportRichText { get; set; } = true;

        /// <summary>The text as shown: rich text tags are not counted when supportRichText is on.</summary>
        string[] ShownLines()
        {
            string s = supportRichText ? richTag.Replace(m_Text, "") : m_Text;
            return s.Replace("\r", "").Split('\n');
        }

        // Every character is taken as half the font size wide.
        public virtual float preferredWidth { get { return ShownLines().Max(l => l.Length) * fontSize * 0.5f; } }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { if (m_Sprite != value) { m_Sprite = value; SetAllDirty(); } } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        public Texture texture { get { return m_Texture; } set { if (m_Texture != value) { m_Texture = value; SetVerticesDirty(); SetMaterialDirty(); } } }
    }

    // ---------------------------------------------------------------- effects and vertices

    public class VertexHelper
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();

        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0, Vector2 uv1, Vector3 normal, Vector4 tangent)
        {
            m_Verts.Add(new UIVertex { position = position, color = color, uv0 = uv0, uv1 = uv1, normal = normal, tangent = tangent });
        }
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { AddVert(position, color, uv0, Vector2.zero, UIVertex.simpleVert.normal, UIVertex.simpleVert.tangent); }
        public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }
        /// <summary>Adds a stream of triangles: every three vertices make one.</summary>
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null) return;
            int start = m_Verts.Count;
            m_Verts.AddRange(verts);
            for (int i = 0; i < verts.Count; i++) m_Indices.Add(start + i);
        }
        /// <summary>Gives the mesh as a triangle stream: three vertices per triangle.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null) return;
            stream.Clear();
            foreach (var i in m_Indices) stream.Add(m_Verts[i]);
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        protected override void OnEnable() { base.OnEnable(); if (graphic != null) graphic.SetVerticesDirty(); }
        protected override void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); base.OnDisable(); }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        const float kMaxEffectDistance = 600f;
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);

        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance
        {
            get { return m_EffectDistance; }
            set
            {
                m_EffectDistance = new Vector2(Mathf.Clamp(value.x, -kMaxEffectDistance, kMaxEffectDistance), Mathf.Clamp(value.y, -kMaxEffectDistance, kMaxEffectDistance));
                if (graphic != null) graphic.SetVerticesDirty();
            }
        }
        public bool useGraphicAlpha { get; set; } = true;

        /// <summary>Appends a copy of verts[start..end) and turns the originals into the offset, recoloured shadow.</summary>
        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            int needed = verts.Count + end - start;
            if (verts.Capacity < needed) verts.Capacity = needed;
            for (int i = start; i < end; ++i)
            {
                var vt = verts[i];
                verts.Add(vt);
                var v = vt.position;
                v.x += x;
                v.y += y;
                vt.position = v;
                var newColor = color;
                if (useGraphicAlpha) newColor.a = (byte)(newColor.a * verts[i].color.a / 255);
                vt.color = newColor;
                verts[i] = vt;
            }
        }
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y) { ApplyShadowZeroAlloc(verts, color, start, end, x, y); }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var output = new List<UIVertex>();
            vh.GetUIVertexStream(output);
            ApplyShadow(output, effectColor, 0, output.Count, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(output);
        }
    }

    // ---------------------------------------------------------------- selectables

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = new Color32(255, 255, 255, 255), highlightedColor = new Color32(245, 245, 245, 255),
                    pressedColor = new Color32(200, 200, 200, 255), selectedColor = new Color32(245, 245, 245, 255),
                    disabledColor = new Color32(200, 200, 200, 128), colorMultiplier = 1f, fadeDuration = 0.1f
                };
            }
        }
    }

    [Serializable]
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
    }

    public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
    {
        [SerializeField] bool m_Interactable = true;

        internal override bool NeedsRectTransform { get { return true; } }

        /// <summary>
        /// colors and spriteState are only held here: no state change tints or swaps the target
        /// graphic, as Unity's transitions do.
        /// </summary>
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public SpriteState spriteState { get; set; }
        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                var es = EventSystem.current;
                if (!value && es != null && es.currentSelectedGameObject == gameObject) es.SetSelectedGameObject(null);
            }
        }
        protected bool isPointerDown { get; set; }

        /// <summary>Interactable, and no CanvasGroup above says otherwise.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                foreach (var g in t.gameObject.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) return true;
                }
            }
            return true;
        }

        protected override void OnDisable()
        {
            isPointerDown = false;
            base.OnDisable();
        }

        protected bool IsPressed() { return IsActive() && isPointerDown; }

        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    /// <summary>
    /// onClick runs only when invoked from code. Unity's Button also invokes it on a pointer click
    /// or a submit while it is active and interactable; this one handles neither.
    /// </summary>
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { Own(); return m_OnClick; } set { Own(); m_OnClick = value; } }
        internal override void Renew() { base.Renew(); m_OnClick = new ButtonClickedEvent(); }
    }

    public class Toggle : Selectable
    {
        public enum ToggleTransition { None, Fade }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleTransition toggleTransition { get; set; } = ToggleTransition.Fade;
        public Graphic graphic { get; set; }
        public ToggleEvent onValueChanged { get { Own(); return m_OnValueChanged; } set { Own(); m_OnValueChanged = value; } }
        internal override void Renew() { base.Renew(); m_OnValueChanged = new ToggleEvent(); }

        public bool isOn { get { return m_IsOn; } set { Set(value); } }
        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        protected override void OnEnable()
        {
            base.OnEnable();
            PlayEffect(true);
        }

        void Set(bool value, bool sendCallback = true)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            PlayEffect(toggleTransition == ToggleTransition.None);
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        void PlayEffect(bool instant)
        {
            if (graphic != null) graphic.CrossFadeAlpha(m_IsOn ? 1f : 0f, instant ? 0f : 0.1f, true);
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] protected float m_Value;
        SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
        public virtual float value { get { return m_Value; } set { Set(value); } }
        public SliderEvent onValueChanged { get { Own(); return m_OnValueChanged; } set { Own(); m_OnValueChanged = value; } }
        internal override void Renew() { base.Renew(); m_OnValueChanged = new SliderEvent(); }

        /// <summary>Keeps the value within [minValue, maxValue] and runs onValueChanged when it changes.</summary>
        protected virtual void Set(float input, bool sendCallback = true)
        {
            float v = Mathf.Clamp(input, minValue, maxValue);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;
        [SerializeField] int m_NumberOfSteps;
        ScrollEvent m_OnValueChanged = new ScrollEvent();

        public float value
        {
            get
            {
                float v = m_Value;
                if (m_NumberOfSteps > 1) v = Mathf.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                return v;
            }
            set { Set(Mathf.Clamp01(value)); }
        }
        public ScrollEvent onValueChanged { get { Own(); return m_OnValueChanged; } set { Own(); m_OnValueChanged = value; } }
        internal override void Renew() { base.Renew(); m_OnValueChanged = new ScrollEvent(); }

        void Set(float input, bool sendCallback = true)
        {
            float before = value;
            m_Value = input;
            if (before == value) return;
            if (sendCallback) onValueChanged.Invoke(value);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] Scrollbar m_HorizontalScrollbar;
        [SerializeField] Scrollbar m_VerticalScrollbar;
        Vector2 m_Normalized = new Vector2(0f, 1f);
        ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        internal override bool NeedsRectTransform { get { return true; } }

        protected RectTransform viewRect { get { return m_Viewport != null ? m_Viewport : RectTransformSwap.Of(gameObject); } }
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get { Own(); return m_OnValueChanged; } set { Own(); m_OnValueChanged = value; } }
        internal override void Renew() { base.Renew(); m_OnValueChanged = new ScrollRectEvent(); }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_HorizontalScrollbar != null)
            {
                m_HorizontalScrollbar.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
                m_HorizontalScrollbar.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
            }
            if (m_VerticalScrollbar != null)
            {
                m_VerticalScrollbar.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
                m_VerticalScrollbar.onValueChanged.AddListener(SetVerticalNormalizedPosition);
            }
        }
        protected override void OnDisable()
        {
            if (m_HorizontalScrollbar != null) m_HorizontalScrollbar.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
            if (m_VerticalScrollbar != null) m_VerticalScrollbar.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
            velocity = Vector2.zero;
            base.OnDisable();
        }

        /// <summary>(0, 1) is the top left. The value is kept as set; content moves to show that part of it.</summary>
        public float verticalNormalizedPosition { get { return m_Normalized.y; } set { SetNormalizedPosition(value, 1); } }
        void SetHorizontalNormalizedPosition(float value) { SetNormalizedPosition(value, 0); }
        void SetVerticalNormalizedPosition(float value) { SetNormalizedPosition(value, 1); }

        /// <summary>
        /// The scrollbar and onValueChanged are updated at once here. Unity moves the content and
        /// leaves both to its next LateUpdate.
        /// </summary>
        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if ((axis == 0 ? m_Normalized.x : m_Normalized.y) == value) return;
            m_Normalized = axis == 0 ? new Vector2(value, m_Normalized.y) : new Vector2(m_Normalized.x, value);
            PlaceContent(axis);
            var bar = axis == 0 ? m_HorizontalScrollbar : m_VerticalScrollbar;
            if (bar != null) bar.value = value;
            onValueChanged.Invoke(m_Normalized);
        }

        // Content anchored at the viewport's top left, as Unity sets up a scroll view.
        void PlaceContent(int axis)
        {
            if (m_Content == null) return;
            var view = viewRect.rect.size;
            var size = m_Content.rect.size;
            var p = m_Content.anchoredPosition;
            if (axis == 0) m_Content.anchoredPosition = new Vector2(-m_Normalized.x * Mathf.Max(0f, size.x - view.x), p.y);
            else m_Content.anchoredPosition = new Vector2(p.x, (1f - m_Normalized.y) * Mathf.Max(0f, size.y - view.y));
        }

        /// <summary>
        /// Empty here, so no velocity, inertia or elasticity moves the content between frames as in
        /// Unity.
        /// </summary>
        protected virtual void LateUpdate() { }
    }

    public class InputField : Selectable
    {
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] LineType m_LineType = LineType.SingleLine;
        [SerializeField] int m_CharacterLimit;
        SubmitEvent m_OnEndEdit = new SubmitEvent();
        OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        OnValidateInput m_OnValidateInput;
        int m_CaretPosition;
        int m_SelectAnchor;
        bool m_AllowInput;
        string m_OriginalText = "";

        public SubmitEvent onEndEdit { get { Own(); return m_OnEndEdit; } set { Own(); m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { Own(); return m_OnValueChanged; } set { Own(); m_OnValueChanged = value; } }
        public OnValidateInput onValidateInput { get { Own(); return m_OnValidateInput; } set { Own(); m_OnValidateInput = value; } }
        internal override void Renew()
        {
            base.Renew();
            m_OnEndEdit = new SubmitEvent();
            m_OnValueChanged = new OnChangeEvent();
            m_OnValidateInput = null;
        }

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
        public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); } }
        public InputType inputType { get; set; }
        public CharacterValidation characterValidation { get; set; }
        public bool wasCanceled { get; private set; }
        public bool shouldActivateOnSelect { get; set; } = true;
        public char asteriskChar { get; set; } = '*';

        public string text { get { return m_Text; } set { SetText(value); } }

        /// <summary>Unity's rules: single-line fields drop newlines and tabs, the validator and characterLimit apply.</summary>
        protected virtual void SetText(string value, bool sendCallback = true)
        {
            if (m_Text == value) return;
            value = (value ?? "").Replace("\0", string.Empty);
            if (m_LineType == LineType.SingleLine) value = value.Replace("\n", "").Replace("\t", "");
            var validator = onValidateInput;
            if (validator != null || characterValidation != CharacterValidation.None)
            {
                if (validator == null) validator = Validate;
                m_Text = "";
                int count = characterLimit > 0 ? Math.Min(characterLimit, value.Length) : value.Length;
                for (int i = 0; i < count; ++i)
                {
                    char c = validator(m_Text, m_Text.Length, value[i]);
                    if (c != 0) m_Text += c;
                }
            }
            else
            {
                m_Text = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value;
            }
            if (m_CaretPosition > m_Text.Length) m_CaretPosition = m_SelectAnchor = m_Text.Length;
            if (sendCallback) onValueChanged.Invoke(m_Text);
            UpdateLabel();
        }

        protected char Validate(string text, int pos, char ch)
        {
            switch (characterValidation)
            {
                case CharacterValidation.Integer:
                case CharacterValidation.Decimal:
                    if (ch >= '0' && ch <= '9') return ch;
                    if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
                    if ((ch == '.' || ch == ',') && characterValidation == CharacterValidation.Decimal && !text.Contains(".") && !text.Contains(",")) return ch;
                    return '\0';
                case CharacterValidation.Alphanumeric:
                    return char.IsLetterOrDigit(ch) && ch < 128 ? ch : '\0';
                case CharacterValidation.Name:
                    if (char.IsLetter(ch)) return pos == 0 || text[pos - 1] == ' ' ? char.ToUpper(ch) : char.ToLower(ch);
                    if (ch == ' ' && pos > 0 && text[pos - 1] != ' ') return ch;
                    if (ch == '\'' && !text.Contains("'")) return ch;
                    return '\0';
                case CharacterValidation.EmailAddress:
                    if (char.IsLetterOrDigit(ch) && ch < 128) return ch;
                    if (ch == '@' && !text.Contains("@")) return ch;
                    return "!#$%&'*+-/=?^_`{|}~.".IndexOf(ch) >= 0 ? ch : '\0';
            }
            return ch;
        }

        /// <summary>Shows the text (asterisks for a password) in textComponent; the placeholder shows when empty.</summary>
        protected void UpdateLabel()
        {
            if (m_TextComponent != null) m_TextComponent.text = inputType == InputType.Password ? new string(asteriskChar, m_Text.Length) : m_Text;
            if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        /// <summary>Focuses the field; Unity selects its text.</summary>
        public void ActivateInputField()
        {
            // Takes effect at once here. Unity only flags the field and activates it, opening the
            // keyboard, on its next LateUpdate.
            if (!IsActive() || !IsInteractable() || m_AllowInput) return;
            m_AllowInput = true;
            m_OriginalText = m_Text;
            wasCanceled = false;
            m_SelectAnchor = 0;
            m_CaretPosition = m_Text.Length;
            UpdateLabel();
        }
        /// <summary>Unfocuses the field and runs onEndEdit with the text.</summary>
        public void DeactivateInputField()
        {
            if (!m_AllowInput) return;
            m_AllowInput = false;
            // Unity sets wasCanceled when Escape ends the edit. No key input reaches this field,
            // so the restore only runs if wasCanceled was set some other way.
            if (wasCanceled) text = m_OriginalText;
            m_CaretPosition = m_SelectAnchor = 0;
            UpdateLabel();
            onEndEdit.Invoke(m_Text);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            if (shouldActivateOnSelect) ActivateInputField();
        }
        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }
        protected override void OnDisable()
        {
            // Only clears the focus flag, so onEndEdit does not run. Unity calls
            // DeactivateInputField here, which does run it.
            m_AllowInput = false;
            base.OnDisable();
        }
    }

    public class Dropdown : Selectable
    {
        protected virtual GameObject CreateDropdownList(GameObject template)
        {
            // Unity's version only instantiates the template, and fails on null. This one parents
            // the copy under the dropdown, names it, and makes an empty object for a null
            // template.
            var list = template == null ? new GameObject("Dropdown List") : (GameObject)Object.Instantiate((Object)template, transform, false);
            list.name = "Dropdown List";
            return list;
        }
        protected virtual void DestroyDropdownList(GameObject dropdownList) { Object.Destroy(dropdownList); }
    }

    // ---------------------------------------------------------------- layout

    public class LayoutElement : UIBehaviour
    {
        internal override bool NeedsRectTransform { get { return true; } }
        public virtual float preferredWidth { get; set; } = -1f;
        public virtual float preferredHeight { get; set; } = -1f;
    }

    // ---------------------------------------------------------------- scaler

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
    }
}

namespace UnityEngine.UI.Extensions
{
    /// <summary>The namespace of the Unity UI Extensions package, which the game's code imports.</summary>
    internal static class ExtensionsNamespace { }
}

namespace UnityEngine.UI.Extensions.Examples
{
    internal static class ExamplesNamespace { }
}
