/*
 * Copies the properties every control shares between designer components and model controls, in
 * both directions. It never creates anything: both CanActivate overloads return false and both
 * Activate overloads throw, while CanContribute always returns true, so it applies to any pair.
 * Model-to-design writes layout, name and text, except that a PrototypeScreen gets a fixed offset
 * and a top-left anchor instead of the model's position. Locked and Enabled are looked up by name
 * through TypeDescriptor, so components without them read as false and are left untouched on
 * write. Artifact ids travel through IArtifactReference whenever a component implements it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Control = JALMENIA.ScreenArchitect.PrototypeModel.Control;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Converter
{
	public class CommonContributor : IDualContributor, IDesignToModelContributor, IModelToDesignContributor
	{
		public bool CanActivate(IComponent component)
		{
			return false;
		}

		public Control Activate(IComponent component)
		{
			throw new NotImplementedException("The common contributor does not support activation");
		}

		public bool CanContribute(Control destinationControl, IComponent sourceComponent)
		{
			return true;
		}

		public void Contribute(Control destinationControl, IComponent sourceComponent)
		{
			// Components that are not WinForms controls skip the layout copy but still get their
			// ids below.
			var control = sourceComponent as System.Windows.Forms.Control;
			if (control != null)
			{
				if (control.InvokeRequired)
				{
					// Re-enters this method on the control's thread and returns, so the copy below
					// only runs on the UI thread.
					control.Invoke(new Proc(() => Contribute(destinationControl, sourceComponent)));
					return;
				}

				destinationControl.Location = control.Location;
				destinationControl.Size = control.Size;
				destinationControl.Name = GetName(control);
				destinationControl.Text = control.Text;
				destinationControl.Locked = GetLocked(control);
				destinationControl.Enabled = GetEnabled(control);
				destinationControl.Anchor = control.Anchor;
			}

			var artifactReference = sourceComponent as IArtifactReference;
			if (artifactReference != null)
			{
				destinationControl.Id = artifactReference.ArtifactId;
				// A component's ElementGuid becomes the model's InternalKey.
				destinationControl.InternalKey = artifactReference.ElementGuid;
			}
		}

		public bool CanActivate(Control control)
		{
			return false;
		}

		public IComponent Activate(ActivatorDelegate activator, Control control)
		{
			throw new NotImplementedException("The common contributor does not support activation");
		}

		public bool CanContribute(IComponent destinationComponent, Control sourceControl)
		{
			return true;
		}

		public void Contribute(IComponent destinationComponent, Control sourceControl)
		{
			var windowsFormsControl = destinationComponent as System.Windows.Forms.Control;
			if (windowsFormsControl != null)
			{
				windowsFormsControl.Size = sourceControl.Size;
				windowsFormsControl.Name = sourceControl.Name;
				windowsFormsControl.Text = sourceControl.Text;

				// Every component except the screen keeps the model's position and anchor.
				if (!(destinationComponent is PrototypeScreen))
				{
					windowsFormsControl.Location = sourceControl.Location;
					windowsFormsControl.Anchor = sourceControl.Anchor;
				}
				else
				{
					// The screen is pinned at the designer offset and anchored top-left, replacing
					// the unanchored default from its constructor.
					windowsFormsControl.Location = DesignerDefaults.ScreenOffset;
					windowsFormsControl.Anchor = AnchorStyles.Left | AnchorStyles.Top;
				}

				SetLocked(destinationComponent, sourceControl.Locked);
				SetEnabled(destinationComponent, sourceControl.Enabled);
			}

			var artifactReference = destinationComponent as IArtifactReference;
			if (artifactReference != null)
			{
				artifactReference.ArtifactId = sourceControl.Id;
				// A null InternalKey becomes Guid.Empty.
				artifactReference.ElementGuid = sourceControl.InternalKey == null ? Guid.Empty : (Guid) sourceControl.InternalKey;
			}
		}

		private void SetEnabled(IComponent component, bool value)
		{
			var enabled = TypeDescriptor.GetProperties(component)["Enabled"];
			if (enabled != null)
			{
				// Writes only when the value differs, so unchanged components see no write.
				if ((bool) enabled.GetValue(component) != value)
				{
					enabled.SetValue(component, value);
				}
			}
		}

		private bool GetEnabled(IComponent component)
		{
			var enabled = TypeDescriptor.GetProperties(component)["Enabled"];
			if (enabled != null)
			{
				return (bool) enabled.GetValue(component);
			}
			return false;
		}

		private bool GetLocked(IComponent component)
		{
			var locked = TypeDescriptor.GetProperties(component)["Locked"];
			if (locked != null)
			{
				return (bool) locked.GetValue(component);
			}
			return false;
		}

		private string GetName(IComponent component)
		{
			var name = TypeDescriptor.GetProperties(component)["Name"];
			// Without a Name descriptor it casts the component to the model Control and reads its
			// Name; that cast throws for any other type.
			return name != null ? (string) name.GetValue(component) : ((PrototypeModel.Control)component).Name;
		}

		private void SetLocked(IComponent component, bool value)
		{
			var locked = TypeDescriptor.GetProperties(component)["Locked"];
			if (locked != null)
			{
				if ((bool) locked.GetValue(component) != value)
				{
					locked.SetValue(component, value);
				}
			}
		}
	}
}
