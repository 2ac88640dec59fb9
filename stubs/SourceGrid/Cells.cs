// Stand-in for the SourceGrid / DevAge.Drawing grid libraries (no registry serves them): only the members this code base uses.
using System;
using System.Drawing;
using DevAge.Drawing;
using ContentAlignment = DevAge.Drawing.ContentAlignment;

namespace SourceGrid.Cells.Views
{
    /// <summary>
    /// How a cell looks; a null Font means the grid's font.
    /// </summary>
    public interface IView : ICloneable
    {
        Font Font { get; set; }
        Color BackColor { get; set; }
        Color ForeColor { get; set; }
        IBorder Border { get; set; }
        ContentAlignment TextAlignment { get; set; }
        bool WordWrap { get; set; }
    }

    public class Cell : IView
    {
        public Cell()
        {
            BackColor = Color.White;
            ForeColor = Color.Black;
            Border = new RectangleBorder();
            TextAlignment = ContentAlignment.MiddleLeft;
        }

        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public IBorder Border { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public bool WordWrap { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}

namespace SourceGrid.Cells
{
    public interface ICell
    {
        object Value { get; }
        Views.IView View { get; set; }
    }

    /// <summary>
    /// A cell showing its value as text through its view.
    /// </summary>
    public class Cell : ICell
    {
        public Cell(object value)
        {
            Value = value;
            View = new Views.Cell();
        }

        /// <summary>
        /// A cell given a type can be edited in place as text (the real library picks an editor for the type).
        /// </summary>
        public Cell(object value, Type type) : this(value)
        {
            Editable = true;
        }

        internal bool Editable { get; private set; }

        public object Value { get; set; }

        public Views.IView View { get; set; }
    }
}
