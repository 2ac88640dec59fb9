using DevAge.Drawing;
using SourceGrid.Cells;
using SourceGrid.Cells.Views;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Grid
{
    /// <summary>
    /// Wrapper to make it eaiser to work with cell borders and view properties
    /// </summary>
    public class CellFormatter
    {
        private readonly ICell _cell;

        /// <summary>
        /// Creates a new CellFormater for the given cell
        /// </summary>
        /// <param name="cell">Cell to format</param>
        public CellFormatter(ICell cell)
        {
            _cell = cell;
        }

        /// <summary>
        /// If a top border exists
        /// </summary>
        public bool HasBorderTop
        {
            // A border counts as present only when its width is above zero, so a zero-width
            // coloured line reads as false.
            get { return BorderTop.Width > 0; }
            // Setting true always writes a 1-pixel black line, so any other width or colour the
            // border had is replaced; setting false removes it.
            set { BorderTop = value ? BorderLine.Black1Width : BorderLine.NoBorder; }
        }

        /// <summary>
        /// If a bottom border exists
        /// </summary>
        public bool HasBorderBottom
        {
            get { return BorderBottom.Width > 0; }
            set { BorderBottom = value ? BorderLine.Black1Width : BorderLine.NoBorder; }
        }

        /// <summary>
        ///  if a left border exists
        /// </summary>
        public bool HasBorderLeft
        {
            get { return BorderLeft.Width > 0; }
            set { BorderLeft = value ? BorderLine.Black1Width : BorderLine.NoBorder; }
        }

        /// <summary>
        /// if a right border exists
        /// </summary>
        public bool HasBorderRight
        {
            get { return BorderRight.Width > 0; }
            set { BorderRight = value ? BorderLine.Black1Width : BorderLine.NoBorder; }
        }

        /// <summary>
        /// Top border of the cell
        /// </summary>
        public BorderLine BorderTop
        {
            get { return Border.Top; }
            set
            {
                // RectangleBorder is copied by value, so changing this local does not touch the
                // view; the change only lands once ReplaceBorder assigns it.
                RectangleBorder replacementBorder = Border;
                replacementBorder.Top = value;
                ReplaceBorder(replacementBorder);
            }
        }

        /// <summary>
        /// Bottom border of the cell
        /// </summary>
        public BorderLine BorderBottom
        {
            get { return Border.Bottom; }
            set
            {
                RectangleBorder replacementBorder = Border;
                replacementBorder.Bottom = value;
                ReplaceBorder(replacementBorder);
            }
        }

        /// <summary>
        /// Left border of the cell
        /// </summary>
        public BorderLine BorderLeft
        {
            get { return Border.Left; }
            set
            {
                RectangleBorder replacementBorder = Border;
                replacementBorder.Left = value;
                ReplaceBorder(replacementBorder);
            }
        }

        /// <summary>
        /// Right border of the cell
        /// </summary>
        public BorderLine BorderRight
        {
            get { return Border.Right; }
            set
            {
                RectangleBorder replacementBorder = Border;
                replacementBorder.Right = value;
                ReplaceBorder(replacementBorder);
            }
        }

        /// <summary>
        /// The whole border of the cell
        /// </summary>
        public RectangleBorder Border
        {
            // The cast assumes the view's border is a RectangleBorder; any other IBorder kind
            // throws here.
            get { return (RectangleBorder) View.Border; }
            set { View.Border = value; }
        }

        /// <summary>
        /// The cell's view
        /// </summary>
        public IView View
        {
            get { return _cell.View; }
        }

        /// <summary>
        /// The view is cloned rather than edited in place because a view may be shared by several
        /// cells, and editing it would restyle all of them.
        /// </summary>
        private void ReplaceBorder(RectangleBorder border)
        {
            IView newView = (IView) View.Clone();
            newView.Border = border;
            // Only this cell receives the cloned view, so other cells keep their old borders.
            _cell.View = newView;
        }
    }
}
