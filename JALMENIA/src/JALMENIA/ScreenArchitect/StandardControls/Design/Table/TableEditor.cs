/*
 * Lets the property grid edit a table model in a dialog: EditValue asks the host for its editor
 * service, builds a form around a deep copy and returns that copy only when the dialog closes with
 * OK. The form puts two list panels, columns and rows, beside one shared property grid. Each
 * panel's Add and Remove handlers change the copied list directly and then renumber the panel's
 * entries. Selecting an entry puts that style object itself into the grid, so grid edits land in
 * the copy too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using ColumnStyle = JALMENIA.ScreenArchitect.StandardControls.Models.ColumnStyle;
using RowStyle = JALMENIA.ScreenArchitect.StandardControls.Models.RowStyle;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Table
{
	/// <summary>
	/// Modal editor for a table's columns and rows: add or remove them and set each one's size type
	/// and size. A copy of the model is edited, so Cancel leaves the value untouched.
	/// </summary>
	public class TableEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService editorService = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			// With no provider, or a host that offers no editor service, no dialog is shown and
			// the value comes back unchanged.
			if (editorService == null)
			{
				return value;
			}
			// A null value starts from an empty model; otherwise the deep copy keeps list and grid
			// edits away from the caller's model unless OK is pressed.
			TableModel model = value == null ? new TableModel() : ((TableModel)value).DeepCopy();
			using (TableEditorForm form = new TableEditorForm(model))
			{
				// Any result but OK hands back the original object, so the copy is dropped.
				return editorService.ShowDialog(form) == DialogResult.OK ? model : value;
			}
		}

		private class TableEditorForm : Form
		{
			private readonly PropertyGrid _properties = new PropertyGrid();

			public TableEditorForm(TableModel model)
			{
				Text = "Edit Table";
				ClientSize = new Size(480, 300);
				StartPosition = FormStartPosition.CenterParent;
				MinimizeBox = MaximizeBox = ShowInTaskbar = false;

				// Each panel is 112 pixels wide, so columns span x 8 to 120 and rows x 128 to 240,
				// leaving the grid to start at 248.
				AddList("Column", model.Columns, () => new ColumnStyle(), 8);
				AddList("Row", model.Rows, () => new RowStyle(), 128);
				_properties.SetBounds(248, 8, 224, 250);
				_properties.ToolbarVisible = false;
				_properties.HelpVisible = false;

				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
				ok.SetBounds(316, 268, 75, 23);
				Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
				cancel.SetBounds(397, 268, 75, 23);
				Controls.AddRange(new System.Windows.Forms.Control[] { _properties, ok, cancel });
				AcceptButton = ok;
				CancelButton = cancel;
			}

			/// <summary>
			/// A list of the styles with Add and Remove buttons; the selected style is shown in the
			/// property grid.
			/// </summary>
			private void AddList<T>(string kind, List<T> styles, Func<T> create, int left)
			{
				ListBox list = new ListBox { Name = kind.ToLower() + "s", IntegralHeight = false };
				list.SetBounds(left, 8, 112, 220);
				Button add = new Button { Name = "add" + kind, Text = "Add" };
				add.SetBounds(left, 234, 54, 23);
				Button remove = new Button { Name = "remove" + kind, Text = "Remove" };
				remove.SetBounds(left + 58, 234, 54, 23);

				// Labels are rebuilt from the count alone and are 1-based: three styles give
				// "Column 1" to "Column 3". After a removal, the remaining entries are renumbered.
				Action fill = () =>
				{
					list.Items.Clear();
					for (int i = 0; i < styles.Count; i++)
					{
						list.Items.Add(kind + " " + (i + 1));
					}
				};
				list.SelectedIndexChanged += delegate
				{
					// The list index maps straight into styles because fill keeps the items in the
					// same order and count.
					_properties.SelectedObject = list.SelectedIndex >= 0 ? (object)styles[list.SelectedIndex] : null;
				};
				add.Click += delegate
				{
					styles.Add(create());
					fill();
					// Selecting the new last entry raises SelectedIndexChanged, which shows the
					// new style in the grid.
					list.SelectedIndex = styles.Count - 1;
				};
				remove.Click += delegate
				{
					if (list.SelectedIndex >= 0)
					{
						styles.RemoveAt(list.SelectedIndex);
						fill();
						// The grid is emptied so it no longer shows the removed style.
						_properties.SelectedObject = null;
					}
				};
				// Shows the entries the model already has when the form opens.
				fill();
				Controls.AddRange(new System.Windows.Forms.Control[] { list, add, remove });
			}
		}
	}
}
