using System;
using System.Drawing;

namespace EldaLin
{
    // One remote-control button and how to draw it.
    class Key
    {
        /// <summary>
        /// Hit and draw area in window coordinates.
        /// </summary>
        public RectangleF Area;
        public string Label;
        public Color? Tint;
        public bool Round;
        /// <summary>
        /// Runs when the button is pressed; Round is not set by the constructor.
        /// </summary>
        public Action Do;

        public Key(RectangleF area, string label, Color? tint, Action act)
        {
            Area = area; Label = label; Tint = tint; Do = act;
        }
    }
}
