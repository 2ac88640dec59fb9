/*
 * Renders a grid model as an HTML table inside a div that is placed for the control and shifted
 * 4px right. Rows and columns are walked by index up to the model's row and column counts. Each
 * cell becomes a td holding a span, and the cell supplies the borders, alignment, font, color,
 * click link, background and wrapping. Only cells in the first row carry column widths.
 */
using System.Drawing;
using ScreenArchitect.Generator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
    public class GridControlRenderer : RendererBase<GridControl>
    {
        public override void RenderTarget(GridControl target, SectionContainer parent, IRenderEngine engine)
        {
            var grid = target.Model;

            using (RenderContext.Current.OffsetBy(new Point(4, 0)))
            using (var div = parent.Tag("div").ForControl(target))
            {
                // A null model still emits the positioned div, so the control's area appears with
                // no table inside it.
                if (grid != null)
                {
                    using (var table = div.Tag("table"))
                    {
                        // Collapsed borders let each cell's 1px borders merge with their
                        // neighbours instead of doubling. Fixed layout makes column widths come
                        // from the first row rather than from cell content.
                        table.Style.Attr("border-collapse", "collapse");
                        table.Style.Attr("table-layout", "fixed");

                        for (var row = 0; row < grid.RowsCount; row++)
                        {
                            using (var tr = table.Tag("tr"))
                            {
                                var height = grid.Rows[row].Height;
                                // A row with a height of 0 or less gets no height style and is
                                // sized by its content.
                                if (height > 0)
                                {
                                    tr.Style.AttrPx("height", height);
                                }

                                for (int column = 0; column < grid.ColumnsCount; column++)
                                {
                                    using (var td = tr.Tag("td"))
                                    {
                                        var cell = grid[row, column];

                                        // Widths are written only on row 0, which under fixed
                                        // table layout sets every column. One pixel is taken off
                                        // each width, so a column width of 80 becomes 79px, and a
                                        // width of 1 or less writes no width at all.
                                        if (row == 0)
                                        {
                                            var width = grid.Columns[column].Width - 1;
                                            if (width > 0)
                                            {
                                                td.Style.AttrPx("width", width);
                                            }
                                        }

                                        //Set border if needed
                                        if (cell.Border.Top)
                                        {
                                            // Each side is handled on its own: a set flag adds a
                                            // 1px solid line in that side's own color, converted
                                            // to an HTML color string.
                                            td.Style.AttrFormat("border-top", "1px solid {0}", cell.Border.TopColor.ToHtmlColor());
                                        }
                                        if (cell.Border.Bottom)
                                        {
                                            td.Style.AttrFormat("border-bottom", "1px solid {0}", cell.Border.BottomColor.ToHtmlColor());
                                        }
                                        if (cell.Border.Left)
                                        {
                                            td.Style.AttrFormat("border-left", "1px solid {0}", cell.Border.LeftColor.ToHtmlColor());
                                        }
                                        if (cell.Border.Right)
                                        {
                                             td.Style.AttrFormat("border-right", "1px solid {0}", cell.Border.RightColor.ToHtmlColor());
                                        }
                                        
                                        // The cell's alignment is converted into
                                        // System.Drawing.ContentAlignment by member name, so
                                        // Enum.Parse throws an ArgumentException if the name is
                                        // not a member of that enum.
                                        var alignment = (System.Drawing.ContentAlignment) System.Enum.Parse(typeof (System.Drawing.ContentAlignment), cell.TextAlignment.ToString());
                                        td.Style.TextAlignment(alignment);

                                        using (var span = td.Tag("span"))
                                        {
                                            span.Font(cell.Font);
                                            span.Color(cell.ForeColor);
                                            
                                            // A click handler is attached only when the cell has a
                                            // link that is not empty; the link's URL is what
                                            // OnClick receives.
                                            if(cell.Link != null && !cell.Link.IsEmpty)
                                            {
                                                span.OnClick(cell.Link.Url);
                                            }

                                            // A transparent cell gets no background color. The
                                            // color is set on the td, not on the span.
                                            if (cell.BackColor != Color.Transparent)
                                            {
                                                td.BackColor(cell.BackColor);
                                            }

                                            // Cells without word wrap get the nowrap attribute on
                                            // the td.
                                            if (!cell.WordWrap)
                                            {
                                                td.Attr("nowrap", true);
                                            }

                                            span.Append(cell.Value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
