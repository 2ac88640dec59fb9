/*
 * Event data carrying one Rectangle, set at construction and read-only afterwards; Size and
 * Location expose its parts.
 */
using System;
using System.Drawing;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Services
{
    public class RectangleEventArgs : EventArgs
    {
        private Rectangle _rect;

        public RectangleEventArgs(Rectangle rect)
        {
            _rect = rect;
        }

        public Rectangle Rectangle
        {
            get { return _rect; }
        }

        public Size Size
        {
            get { return _rect.Size; }
        }

        public Point Location
        {
            get { return _rect.Location; }
        }
    }
}
