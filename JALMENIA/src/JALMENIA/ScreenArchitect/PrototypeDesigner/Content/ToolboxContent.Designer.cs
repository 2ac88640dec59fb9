using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using WeifenLuo.WinFormsUI.Docking;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Content
{
    public class ToolboxContent : DockContent
    {
        private System.ComponentModel.IContainer components;
        private JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox.Toolbox toolbox1;
  
        public ToolboxContent()
        {
            InitializeComponent();
        }

        public IToolboxService ToolboxService { get { return toolbox1; } }

        public IToolboxRegister ToolboxRegister { get { return toolbox1.ToolboxRegister; } }
        

		#region Windows Form Designer generated code
		
		/// <summary>
		/// Cleanup any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.toolbox1 = new JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox.Toolbox();
            this.SuspendLayout();
            // 
            // toolbox1
            // 
            this.toolbox1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolbox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolbox1.DesignerHost = null;
            this.toolbox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolbox1.Location = new System.Drawing.Point(0, 0);
            this.toolbox1.Name = "toolbox1";
            this.toolbox1.SelectedCategory = null;
            this.toolbox1.Size = new System.Drawing.Size(475, 380);
            this.toolbox1.TabIndex = 0;
            // 
            // ToolboxContent
            // 
            this.ClientSize = new System.Drawing.Size(475, 380);
            this.Controls.Add(this.toolbox1);
            this.HideOnClose = true;
            this.Icon = global::ScreenArchitect.Properties.Resources.ToolboxIcon;
            this.Name = "ToolboxContent";
            this.TabText = "Toolbox";
            this.Text = "Toolbox";
            this.ResumeLayout(false);

		}
		
		#endregion
	}	
}
