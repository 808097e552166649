// Stand-in for the Unity engine: the UI widgets (UnityEngine.UI, CanvasGroup, RectOffset), state only:
// nothing is drawn; values are kept, clamped and announced as Unity documents.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>Fades and blocks a whole UI subtree; alpha stays in 0..1.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        float mAlpha = 1f;
        public float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    /// <summary>Edge offsets of a layout (padding).</summary>
    [Serializable]
    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
}

namespace UnityEngine.UI
{
    /// <summary>Base of the visible widgets.</summary>
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        string mText = "";
        public virtual string text { get => mText; set => mText = value ?? ""; }
    }

    public class Image : Graphic
    {
        float mFillAmount = 1f;
        public Sprite sprite { get; set; }
        /// <summary>The filled part, kept in 0..1.</summary>
        public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    /// <summary>Base of the widgets the player can touch.</summary>
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool mIsOn = true;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>Setting a different value raises onValueChanged.</summary>
        public bool isOn
        {
            get => mIsOn;
            set { if (mIsOn == value) return; mIsOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float mMin = 0f, mMax = 1f, mValue;
        bool mWholeNumbers;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue { get => mMin; set { mMin = value; Set(mValue, true); } }
        public float maxValue { get => mMax; set { mMax = value; Set(mValue, true); } }
        public bool wholeNumbers { get => mWholeNumbers; set { mWholeNumbers = value; Set(mValue, true); } }

        /// <summary>Kept between minValue and maxValue (rounded with wholeNumbers); a change raises onValueChanged.</summary>
        public float value { get => mValue; set => Set(value, true); }

        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, Math.Min(mMin, mMax), Math.Max(mMin, mMax));
            if (mWholeNumbers) v = Mathf.Round(v);
            if (v == mValue) return;
            mValue = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        [Serializable]
        public class OptionData
        {
            public string text { get; set; }
            public Sprite image { get; set; }
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }

        int mValue;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        /// <summary>The index of the chosen option, kept within the options; a change raises onValueChanged.</summary>
        public int value
        {
            get => mValue;
            set
            {
                int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
                if (v == mValue) return;
                mValue = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; } = Vector2.zero;
    }
}
