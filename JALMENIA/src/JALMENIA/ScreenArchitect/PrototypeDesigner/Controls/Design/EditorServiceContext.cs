using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	/// <summary>
	/// Editor Service Context class implements a simple context
	/// for Type Editors
	/// </summary>
	public class EditorServiceContext : ITypeDescriptorContext, IWindowsFormsEditorService
	{
		private readonly ComponentDesigner _designer;
		private readonly PropertyDescriptor _targetProperty;
		private IComponentChangeService _componentChangeSvc;

		/// <summary>
		/// initializes a new instance of EditorServiceContext class
		/// </summary>
		/// <param name="designer"></param>
		public EditorServiceContext(ComponentDesigner designer)
		{
			_designer = designer;
		}

		/// <summary>
		/// initializes a new instance of EditorServiceContext class using
		/// a specified system Component designer and Property descriptor
		/// </summary>
		/// <param name="designer"></param>
		/// <param name="prop"></param>
		public EditorServiceContext(ComponentDesigner designer, PropertyDescriptor prop)
		{
			this._designer = designer;
			this._targetProperty = prop;

			// without a given property, use the component's default property
			// as the target if it is a collection
			if (prop == null)
			{
				// A default property whose type does not implement ICollection is ignored, which
				// leaves the target property null.
				prop = TypeDescriptor.GetDefaultProperty(designer.Component);				
				if (prop != null && typeof(ICollection).IsAssignableFrom(prop.PropertyType))
				{
					this._targetProperty = prop;
				}
			}
		}

		public EditorServiceContext(ComponentDesigner designer, PropertyDescriptor prop, string newVerbText)
			: this(designer, prop)
		{
			// Each call of this constructor adds another verb to the designer. The verb keeps this
			// context alive and edits its target property.
			_designer.Verbs.Add(new DesignerVerb(newVerbText, OnEditItems));
		}

		/// <summary>
		/// Gets the Component change service for this context
		/// </summary>
		private IComponentChangeService ChangeService
		{
			get
			{
				// Only a non-null result is cached. A missing service is looked up again on the
				// next access.
				if (_componentChangeSvc == null)
				{
					_componentChangeSvc = (IComponentChangeService)GetService(typeof(IComponentChangeService));
				}
				return _componentChangeSvc;
			}
		}

		void ITypeDescriptorContext.OnComponentChanged()
		{
			// The old and new values are passed as null, so listeners learn only which component
			// and member changed.
			ChangeService.OnComponentChanged(_designer.Component, _targetProperty, null, null);
		}

		bool ITypeDescriptorContext.OnComponentChanging()
		{
			try
			{
				ChangeService.OnComponentChanging(_designer.Component, _targetProperty);
			}
			catch (CheckoutException cex)
			{
				// Only the shared Canceled instance counts as the user declining. It returns false
				// so the editor drops the edit, and any other checkout failure is rethrown.
				if (cex == CheckoutException.Canceled)
				{
					return false;
				}
				throw;
			}
			return true;
		}

		/// <summary>
		/// gets the requested service
		/// </summary>
		/// <param name="serviceType"></param>
		/// <returns></returns>
		public object GetService(Type serviceType)
		{
			// If the service requested is the Type Descriptor context or the
			// Windows Forms Editor Service, return ourselves
			if (serviceType == typeof (ITypeDescriptorContext) ||
				serviceType == typeof (IWindowsFormsEditorService))
			{
				// Because the context returns itself, a type editor given this context as its
				// provider finds the editor service here.
				return this;
			}
            // An unsited component offers no other services, so ChangeService and the UI service
            // are null then.
            if (_designer.Component.Site != null)
            {
                return _designer.Component.Site.GetService(serviceType);
            }
		    return null;
		}

		IContainer ITypeDescriptorContext.Container => _designer.Component.Site != null ? _designer.Component.Site.Container : null;

	    object ITypeDescriptorContext.Instance => _designer.Component;

	    PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor => _targetProperty;

	    #region IWindowsFormsEditorService Members

		/// <summary>
		/// Closes the drop down of currently active type editor
		/// </summary>
		void IWindowsFormsEditorService.CloseDropDown()
		{
			// Not Implemented
		}

		/// <summary>
		/// Executes the code to display the drop down portion of type editor used with specified control
		/// </summary>
		/// <param name="control"></param>
		void IWindowsFormsEditorService.DropDownControl(Control control)
		{
			// Not Implemented
		}

		/// <summary>
		/// Shows the modal dialog box used for type editor
		/// </summary>
		/// <param name="dialog"></param>
		/// <returns></returns>
		DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
		{
			// When the host's UI service exists, the host shows and owns the dialog.
			var uiSvc = (IUIService) GetService(typeof (IUIService));
			if (uiSvc != null)
			{
				return uiSvc.ShowDialog(dialog);
			}
			else
			{
				//ensure the dialog is rendered on parent control
				return dialog.ShowDialog(_designer.Component as IWin32Window);
			}
		}

		#endregion

		/// <summary>
		/// Helper method to "Edit" properties at design time
		/// </summary>
		/// <param name="designer"></param>
		/// <param name="objectToChange"></param>
		/// <param name="propName"></param>
		/// <returns></returns>
		public static object EditValue(ComponentDesigner designer, object objectToChange, string propName)
		{
			// The context is built from the designer, so it reports designer.Component as its
			// Instance even when objectToChange is a different object.
			PropertyDescriptor prop = TypeDescriptor.GetProperties(objectToChange)[propName];
			EditorServiceContext context = new EditorServiceContext(designer, prop);
			UITypeEditor editor = prop.GetEditor(typeof (UITypeEditor)) as UITypeEditor;
			object originalValue = prop.GetValue(objectToChange);
			object newValue = editor
				.EditValue(context, context, originalValue);
			// This is a reference comparison. An editor that changes the value in place returns
			// the same instance, and nothing is written back.
			if (newValue != originalValue)
			{
				try
				{
					prop.SetValue(objectToChange, newValue);
				}
				catch (CheckoutException)
				{
					// the change was refused; keep the edited value as result
				}
			}

			return newValue;
		}

		/// <summary>
		/// Implements an OnClick event handler for "Edit Items" designer verb
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnEditItems(object sender, EventArgs e)
		{
			object editor;
			object value;
			value = _targetProperty.GetValue(_designer.Component);

			if (value != null)
			{
				//Get the editor for the collection
				editor = TypeDescriptor.GetEditor(value, typeof (UITypeEditor));
				//Check if the editor is the type we are expecting
				var collEditor = editor as CollectionEditor;
				if (collEditor != null)
				{
					// The returned value is discarded, so only changes made to the existing
					// collection instance take effect.
					collEditor.EditValue(this, this, value);
				}
			}
		}
	}
}
