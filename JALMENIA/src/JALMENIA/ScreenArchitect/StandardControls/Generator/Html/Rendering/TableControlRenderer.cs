using System;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering
{
	public class TableControlRenderer : RendererBase<TableControl>
	{
		/// <summary>
		/// Renders the table model as a fixed-layout HTML table, placing each child in the cell
		/// given by its Row and Column attached properties.
		/// </summary>
		public override void RenderTarget(TableControl target, SectionContainer parent, IRenderEngine engine)
		{
			// Get Children in array
			Control[,] array = OrganizeControlsIntoArray(target);

			// Get model
			TableModel model = target.Model;

			// Generate table
			// Div section for control attachment
			using (TagSection divSection = parent.Tag("div").ForControl(target))
			{
				using (TagSection table = divSection.Tag("table"))
				{
					table.Style.Attr("border-collapse", "collapse");
					table.Style.Attr("table-layout","fixed");
					// Iterate through model and create table cells
					for (int row = 0; row < model.RowsCount; row++)
					{
						using (TagSection tr = table.Tag("tr"))
						{
							// Only specify row height if valid
							int rowHeight = model.Rows[row].Height;
							// A zero or negative height leaves the row to size itself.
							if(rowHeight > 0)
								tr.Style.AttrPx("height", rowHeight);

							// columns
							for (int col = 0; col < model.ColumnsCount; col++)
							{
								using (TagSection td = tr.Tag("td"))
								{
									// Only specify width for first row
									if (row == 0)
									{
										int columnWidth = model.Columns[col].Width;
										if(columnWidth > 0)
											td.Style.AttrPx("width", columnWidth);
									}
									// Get the control to put into the cell
									Control c = array[row, col];
									// Cells without a child stay empty.
									if (c != null) // If cell contains a control, render it
										engine.Render(c, td);
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Organizes the controls into an array according to the user set row and column parameters.
		/// Each control must have "Row" and "Column" set in their AttachedProperties
		/// </summary>
		private Control[,] OrganizeControlsIntoArray(TableControl target)
		{
			// Instantiate empty array
			Control[,] array = new Control[target.Model.RowsCount, target.Model.ColumnsCount];

			// For each immediate child in the table control, assign it to the array
			foreach (Control o in target.Controls)
			{
				// Convert the row and column string properties to integers
				CellPosition position = target.GetPosition(o);
				// Children with no or unparsable position are left out; a position beyond the
				// model's rows or columns would throw here.
				if (position.IsValid)
					array[position.Row, position.Column] = o;
			}
			return array;
		}
	}
}
