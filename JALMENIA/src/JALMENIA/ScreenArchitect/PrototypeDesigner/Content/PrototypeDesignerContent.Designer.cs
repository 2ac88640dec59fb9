using System;
using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System.ComponentModel.Design;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.Commons;
using System.ComponentModel;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Content
{
    public class PrototypeDesignerContent : DockContent, ICommandPerformer
    {
        private readonly IAlternativePropertiesSourceService _alternativePropertiesSource;
        private readonly ScreenRepository _screenRepository;
        private HostControl _hostControl;
        private bool _silentClose;
        private System.ComponentModel.IContainer components;

        public PrototypeDesignerContent()
        {
            InitializeComponent();
        }

        public PrototypeDesignerContent(ScreenRepository screenRepository, IAlternativePropertiesSourceService alternativePropertiesSource)
        {
            if (screenRepository == null)
            {
                throw new ArgumentNullException("screenRepository");
            }

            if (alternativePropertiesSource == null)
            {
                throw new ArgumentNullException("alternativePropertiesSource");
            }

            _screenRepository = screenRepository;
            _alternativePropertiesSource = alternativePropertiesSource;

            InitializeComponent();
            InitializeHandlers();
        }

        public override string Text
        {
            get
            {
                if (_hostControl != null)
                {
                    var modificationIndicator = _hostControl.HostSurface.RequiresSave ? " *" : "";
                    return string.Format("Designer - {0}{1}", _hostControl.RootComponentName, modificationIndicator);
                }
                else
                {
                    return "Designer";
                }
            }
        }

        public bool RequiresSave
        {
            get
            {
                return _hostControl.HostSurface.RequiresSave;
            }
        }

        public string FullName
        {
            get
            {
                return _hostControl.RootComponentName;
            }

        }

        public void PerformCommand(CommandID commandId)
        {
            var menuCommandService = this.ResolveService<IMenuCommandService>();
            menuCommandService.GlobalInvoke(commandId);

                SelectionHelper.UpdatePropertyGridSelection(_hostControl.HostSurface);
        }
      

        public event EventHandler<ScreenSavingEventArgs> Saving;

        public void SetHostControl(HostControl hostControl)
        {
            if (hostControl == null)
            {
                throw new ArgumentNullException("hostControl");
            }

            _hostControl = hostControl;
            _hostControl.HostSurface.RequiresSaveChanged += HostSurface_RequiresSaveChanged;

            _hostControl.Parent = this;
            _hostControl.Dock = DockStyle.Fill;
        }

        /// <param name="silent">Silently close screen</param>
        public void Close(bool silent)
        {
            if (silent)
            {
                _silentClose = true;
            }

            Close();
        }

        public void Save()
        {
            var loadedScreen = ToScreen();
            var screen = loadedScreen.Screen;

            var screenSavingEventArgs = new ScreenSavingEventArgs(screen);
            if (Saving != null)
            {
                Saving(this, screenSavingEventArgs);
            }

            if (!screenSavingEventArgs.Cancel)
            {
                _screenRepository.Save(screen);

                if (loadedScreen.ControlMappings != null)
                {
                    ApplyInternalKeyChanges(loadedScreen.ControlMappings);
                }

                SetSaved();
                WriteOutput("Saving of screen \"{0}\" with Artifact Id #{1} complete.", screen.Name, screen.Id);
            }
        }

        private void ApplyInternalKeyChanges(IEnumerable<KeyValuePair<JALMENIA.ScreenArchitect.PrototypeModel.Control, IComponent>> controlMappings)
        {
            if (controlMappings == null)
            {
                throw new ArgumentNullException("controlMappings");
            }

            foreach (var keyValuePair in controlMappings)
            {
                var control = keyValuePair.Key;
                var component = keyValuePair.Value;

                ApplyInternalKeyChange(control, component);
            }
        }

        private void ApplyInternalKeyChange(JALMENIA.ScreenArchitect.PrototypeModel.Model control, IComponent component)
        {
            var artifactReference = (component as JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.IArtifactReference) ??
                _alternativePropertiesSource.MapToAlternativePropertyProvider(component) as JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.IArtifactReference;

            if (artifactReference == null)
            {
                throw new Exception(string.Format("Forms Component \"{0}\" which is mapped to control \"{1}\"  does not implement IArtfactReference, so can not assign ElementGuid property", component.GetType().FullName, control.GetType().FullName));
            }

            artifactReference.ElementGuid = (Guid)control.InternalKey;
        }

        public bool IsDesignerForScreen(Screen screen)
        {
            return IsDesignerForScreen((Guid)screen.InternalKey);
        }

        public bool IsDesignerForScreen(Guid guid)
        {
            return _hostControl != null && _hostControl.HostSurface != null && _hostControl.HostSurface.IsLoaderForScreen(guid);
        }

        private void OnTextChanged()
        {
            if (InvokeRequired)
            {
                this.Invoke(new JALMENIA.Commons.Proc(() => this.OnTextChanged(EventArgs.Empty)));
            }
            else
            {
                this.OnTextChanged(EventArgs.Empty);
            }
        }

        private void HostSurface_RequiresSaveChanged(object sender, EventArgs e)
        {
            OnTextChanged();
        }

        private void InitializeHandlers()
        {
            Screen.Renamed += Screen_Renamed;
        }

        private void Screen_Renamed(object sender, RenameEventArgs<Screen> e)
        {
            if (IsDesignerForScreen(e.Item))
            {
                _hostControl.RootComponentName = e.Item.Name;
                OnTextChanged();
            }
        }

        private LoadedScreen ToScreen()
        {
            return _hostControl.HostSurface.ToScreen();
        }

        private void WriteOutput(string output, params object[] args)
        {
            var outputService = JALMENIA.Commons.IoC.Resolve<IOutputService>();
            outputService.Write(output, args);
        }

        private void SetSaved()
        {
            _hostControl.HostSurface.SetSaved();
            OnTextChanged();
        }


        private T ResolveService<T>()
        {
            return (T)_hostControl.HostSurface.GetService(typeof(T));
        }

        private void PrototypeDesignerContent_Activated(object sender, EventArgs e)
        {
            _hostControl.HostSurface.Activate();
        }

        /// <summary>
        /// Mono raises no Activated for a document docked in the panel; the document the panel
        /// shows is the one worked on, so becoming visible activates it as well.
        /// </summary>
        private void PrototypeDesignerContent_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                PrototypeDesignerContent_Activated(sender, e);
        }

        private void PrototypeDesignerContent_Deactivate(object sender, EventArgs e)
        {
            _hostControl.HostSurface.Deactivate();
        }

        private void PrototypeDesignerContent_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
            {
                return;
            }

            if (_silentClose)
            {
                return;
            }

            if (_hostControl.HostSurface.RequiresSave)
            {
                var result = MessageBox.Show("Screen has unsaved changes, would you like to save them now?", "Save changes?", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                switch (result)
                {
                    case DialogResult.Yes:
                        Save();
                        e.Cancel = _hostControl.HostSurface.RequiresSave;
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }



		#region Windows Form Designer generated code

		/// <summary>
		/// Cleanup any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			Screen.Renamed -= Screen_Renamed;
			base.Dispose(disposing);
		}

#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // PrototypeDesignerContent
            // 
            this.ClientSize = new System.Drawing.Size(518, 298);
            this.Name = "PrototypeDesignerContent";
            this.ShowInTaskbar = false;
            this.Deactivate += new System.EventHandler(this.PrototypeDesignerContent_Deactivate);
            this.Activated += new System.EventHandler(this.PrototypeDesignerContent_Activated);
            this.VisibleChanged += new System.EventHandler(this.PrototypeDesignerContent_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrototypeDesignerContent_FormClosing);
            this.ResumeLayout(false);

			}
		
		#endregion
#endregion
	}
}
