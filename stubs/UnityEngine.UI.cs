// Stand-in for UnityEngine.UI: the widgets' state only; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
    }

    public class Image : Behaviour
    {
        private float fill = 1;
        public Color color = new Color(1, 1, 1, 1);

        // Kept within 0..1, as the engine does.
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
