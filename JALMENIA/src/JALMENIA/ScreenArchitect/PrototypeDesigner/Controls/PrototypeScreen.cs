/*
 * A user control that serves as the root surface of a screen prototype in the designer. It starts
 * at 640x480, is not anchored, and draws a dim gray one-pixel border. Each instance gets its own
 * artifact id and carries an element guid that the designer serializes. PropertiesSource returns a
 * nested proxy whose properties read and write the control by name through TypeDescriptor, moving
 * each call onto the control's UI thread when needed. Attribute types for toolbox category,
 * toolbox name and model type sit alongside it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls
{
	[Designer("System.Windows.Forms.Design.UserControlDocumentDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(IRootDesigner))]
	[Designer("System.Windows.Forms.Design.ControlDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[DefaultEvent("Load")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[DesignerCategory("UserControl")]
    [Model(typeof(PrototypeModel.Screen))]
    public class PrototypeScreen : UserControl, IAlternativePropertiesSource, IArtifactReference
    {
	    /// <summary>
	    /// A free-form bag exposed through State; nothing here clears it, so entries last as long
	    /// as the control.
	    /// </summary>
	    private readonly Dictionary<string, object> _state = new Dictionary<string, object>();

        public PrototypeScreen()
        {
            // The default screen size; CommonContributor overwrites it from the model when
            // loading.
            Size = new Size(640, 480);
            // With no anchor the screen neither moves nor stretches when its parent resizes.
            Anchor = AnchorStyles.None;
        }

	    [Browsable(false)]
	    public Dictionary<string, object> State { get { return _state; } }

	    /// <summary>
	    /// Builds a new proxy on every read, with no caching, so edits made through it reach this
	    /// control at once.
	    /// </summary>
	    public object PropertiesSource
	    {
		    get { return new PrototypeScreenPropertiesView(this); }
	    }

	    /// <summary>
	    /// Filled with a new guid per instance until an ArtifactId setter replaces it.
	    /// </summary>
	    private Guid _artifactId = Guid.NewGuid();
	    public Guid ArtifactId
	    {
		    get { return _artifactId; }
		    set { _artifactId = value; }
	    }

	    /// <summary>
	    /// Shown read-only in the property grid, yet still written out by designer serialization.
	    /// </summary>
	    [ReadOnly(true)]
	    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
	    public Guid ElementGuid { get; set; }

	    protected override void OnPaintBackground(PaintEventArgs e)
	    {
		    // The base fill runs first, so the border is drawn over the background.
		    base.OnPaintBackground(e); 
			// A one-pixel rectangle covers width+1 by height+1 pixels, so for 640x480 it must span
			// 0,0 to 639,479 to stay inside the client area.
			e.Graphics.DrawRectangle(Pens.DimGray, 0, 0, Size.Width-1, Size.Height-1);
		}

		public class PrototypeScreenPropertiesView
		{
			private readonly PrototypeScreen _source;

			public PrototypeScreenPropertiesView(PrototypeScreen source)
			{
				_source = source;
			}

			[ReadOnly(true)]
			[Category("Layout")]
			public Point Location
			{
				get { return GetProperty<Point>("Location"); }
				set { SetProperty("Location", value); }
			}

			[Category("Behavior")]
			public bool Enabled
			{
				get { return GetProperty<bool>("Enabled"); }
				set { SetProperty("Enabled", value); }
			}

			[Category("Layout")]
			public Size Size
			{
				get { return GetProperty<Size>("Size"); }
				set { SetProperty("Size", value); }
			}

			[Category("Design")]
			[ParenthesizePropertyName(true)]
			public string Name
			{
				get { return GetProperty<string>("Name"); }
				set
				{
					// Name is assigned on the control directly and then again through its property
					// descriptor.
					_source.Name = value;
					SetProperty("Name", value);
				}
			}

			[Category("Appearance")]
			public Color BackColor
			{
				get { return GetProperty<Color>("BackColor"); }
				set
				{
					// BackColor follows the same two-step write as Name.
					_source.BackColor = value;
					SetProperty("BackColor", value);
				}
			}

			public Guid ArtifactId
			{
				get { return GetProperty<Guid>("ArtifactId"); }
				set { SetProperty("ArtifactId", value); }
			}

			private void SetProperty<T>(string propertyName, T value)
			{
				// A name with no matching descriptor is ignored without error.
				var property = TypeDescriptor.GetProperties(_source)[propertyName];
				if (property == null) return;
				Action setter = () => property.SetValue(_source, value);
				// Off the UI thread the write runs synchronously through Invoke, but only if the
				// handle exists; otherwise the value is dropped.
				if (_source.InvokeRequired)
				{
					if (_source.IsHandleCreated)
						_source.Invoke(setter);	
				}
				else
					setter();
			}

			/// <summary>
			/// Returns default(T) when no such property exists; the cast throws if the stored type
			/// does not match T.
			/// </summary>
			private T GetProperty<T>(string propertyName)
			{
				var property = TypeDescriptor.GetProperties(_source)[propertyName];
				if (property == null) return default(T);
				var result = default(T);
				Action getter = () => result = (T)property.GetValue(_source);
				// Invoke blocks until the closure has stored result, so the value returned below
				// is already set.
				if (_source.InvokeRequired)
					_source.Invoke(getter);
				else
					getter();
				return result;
			}
		}
	}

	/// <summary>
	/// Names the toolbox category of a class: one per class, inherited by subclasses.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=true)]
	public class ToolboxCategoryAttribute : Attribute
	{
		private readonly string _name;

		public ToolboxCategoryAttribute(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}
	}

	/// <summary>
	/// Gives a class its display name in the toolbox, with the same usage rules as the category
	/// attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=true)]
	public class ToolboxNameAttribute : Attribute
	{
		private readonly string _name;

		public ToolboxNameAttribute(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}
	}

    /// <summary>
    /// Records which model type a designer control maps to, as PrototypeScreen does with
    /// PrototypeModel.Screen.
    /// </summary>
    public class ModelAttribute : Attribute
    {
        private readonly Type _modelType;

        public ModelAttribute(Type modelType)
        {
            _modelType = modelType;
        }

        public Type ModelType
        {
            get { return _modelType; }
        }
    }
}
