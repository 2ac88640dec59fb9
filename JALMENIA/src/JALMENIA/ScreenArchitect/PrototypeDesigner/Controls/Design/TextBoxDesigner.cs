/*
 * Designer for text boxes that supplies a text-box action list and routes the PasswordChar
 * property through itself instead of straight to the control.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.StandardControls.Design;


namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	public class TextBoxDesigner : TextBoxBaseDesigner
	{
		private DesignerActionListCollection _actionLists;
		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// The action list collection is built on first request and reused after that.
				if (this._actionLists == null)
				{
					this._actionLists = new DesignerActionListCollection();
					this._actionLists.Add(new TextBoxActionList(this));
				}
				return this._actionLists;
			}
		}
		private char PasswordChar
		{
			get
			{
				TextBox textBox = (base.Control as TextBox);
				// While UseSystemPasswordChar is on, the text box reports the system character, so
				// it is switched off briefly to read the stored character and then switched back
				// on.
				if (textBox.UseSystemPasswordChar)
				{
					textBox.UseSystemPasswordChar = false;
					char passwordChar = textBox.PasswordChar;
					textBox.UseSystemPasswordChar = true;
					return passwordChar;
				}
				return textBox.PasswordChar;
			}
			set
			{
				TextBox textBox = (base.Control as TextBox);
				textBox.PasswordChar = value;
			}
		}
		protected override void PreFilterProperties(System.Collections.IDictionary properties)
		{
			base.PreFilterProperties(properties);
			string[] array = new string[1];
			array[0] = "PasswordChar";
			System.Attribute[] attributes = new System.Attribute[0];
			for (int i = 0; i < array.Length; i++)
			{
				PropertyDescriptor propertyDescriptor = (PropertyDescriptor)properties[array[i]];
				if (propertyDescriptor != null)
				{
					// CreateProperty binds the existing PasswordChar descriptor to this designer's
					// private PasswordChar property, so the property grid reads and sets it
					// through the getter and setter above; the empty attribute array adds no
					// attributes.
					properties[array[i]] = TypeDescriptor.CreateProperty(typeof(TextBoxDesigner), propertyDescriptor, attributes);
				}
			}
		}
	}
}
