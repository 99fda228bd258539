// Stand-in for Unity's UI (UnityEngine.UI): Text, Image, Button, Slider, Canvas, CanvasGroup, CanvasScaler.
// Unity is not on these machines; these hold what the scripts set, and a Button's onClick is pressed by the host.
using UnityEngine.Events;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public enum LightRenderMode { Auto, ForcePixel, ForceVertex }
    public class Canvas : Behaviour { public RenderMode renderMode; public int sortingOrder; }
    public class CanvasGroup : Component
    {
        float a = 1f;
        public float alpha { get { return a; } set { a = Mathf.Clamp01(value); } }
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public float lineSpacing = 1f;
        public bool resizeTextForBestFit;
        public TextAnchor alignment;
        public Font font;
    }
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Type type;
        public float fillAmount = 1f;
    }
    public class RawImage : MaskableGraphic { public Texture texture; }

    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        // What a press does: only an interactable, enabled, active button that no CanvasGroup above shuts off raises onClick.
        public bool Press()
        {
            if (!interactable || !isActiveAndEnabled) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>()) if (!g.interactable || !g.blocksRaycasts) return false;
            onClick.Invoke();
            return true;
        }
    }
    public class Slider : Selectable { public float value, minValue, maxValue = 1f; }
    public class Toggle : Selectable { public bool isOn; }

    public class CanvasScaler : Behaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}
