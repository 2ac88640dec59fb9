/*
 * Marks a table layout row or column resize area for the designer's behavior service. It keeps the
 * bounds, the style and a cursor, and shows that cursor when the mouse is inside the bounds. It
 * draws nothing. Whether it resizes a column or a row is worked out once in the constructor from
 * the style's runtime type, so callers can read Type instead of testing the style again.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design.Behavior {
    public class TableLayoutPanelResizeGlyph : Glyph {

        private readonly Cursor hitTestCursor;
        private readonly TableLayoutStyle style;
        private readonly TableLayoutResizeType type;

        private Rectangle bounds;

        public TableLayoutPanelResizeGlyph( Rectangle controlBounds, TableLayoutStyle style, Cursor hitTestCursor, System.Windows.Forms.Design.Behavior.Behavior behavior )
            : base( behavior ) {
            bounds = controlBounds;
            this.hitTestCursor = hitTestCursor;
            this.style = style;

            // Any style that is not a ColumnStyle counts as a row, and that includes a null style.
            if ( style is ColumnStyle ) {
                type = TableLayoutResizeType.Column;
            }
            else {
                type = TableLayoutResizeType.Row;
            }
        }

        public override Rectangle Bounds {
            get { return bounds; }
        }

        public TableLayoutStyle Style {
            get { return style; }
        }

        public TableLayoutResizeType Type {
            get { return type; }
        }


        /// <summary>
        /// A null cursor means the point is not over this glyph, so the behavior service does not
        /// take it as a hit here.
        /// </summary>
        public override Cursor GetHitTest( Point p ) {
            if ( bounds.Contains( p ) ) {
                return hitTestCursor;
            }

            return null;
        }

        /// <summary>
        /// Nothing is painted. The glyph only serves hit testing and the cursor change.
        /// </summary>
        public override void Paint( PaintEventArgs pe ) {}

        #region Nested type: TableLayoutResizeType

        public enum TableLayoutResizeType {
            Column,
            Row
        }

        #endregion
    }
}
