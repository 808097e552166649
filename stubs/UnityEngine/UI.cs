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

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        bool mIsOn = true;
        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

        /// <summary>Setting a different value raises onValueChanged.</summary>
        public bool isOn
        {
            get => mIsOn;
            set { if (mIsOn == value) return; mIsOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        float mValue;
        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        /// <summary>Kept between minValue 0 and maxValue 1; a change raises onValueChanged.</summary>
        public float value
        {
            get => mValue;
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == mValue) return;
                mValue = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
            public OptionData(string text) { this.text = text; }
        }

        int mValue;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public UnityEvent<int> onValueChanged { get; set; } = new UnityEvent<int>();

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

    public class VerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
    }
}
