using System;
using System.ComponentModel;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;


namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Content
{
	 public class PropertyGridContent : DockContent, IPropertyGridService
  {
    #region Properties

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem floatingToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem dockableToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem tabbedDocumentToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem autoHideToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem;
    private System.Windows.Forms.PropertyGrid propertyGrid;

    #region Public Properties
            public PropertyGrid PropertyGrid
            {
                get { return propertyGrid; }
            }

    #endregion
    #endregion
    #region Constructor and Init
    public PropertyGridContent()
    {
      InitializeComponent();
    }


    #endregion
    #region event Handlers
    private void floatToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      DockState = DockState.Float;
    }

    private void dockableToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      DockState = ShowHint;
    }

    private void hideToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      Hide();
    }

    private void autoHideToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      DockState = WeifenLuo.WinFormsUI.Docking.DockHelper.ToggleAutoHideState(DockState);
    }

    private void tabbedDocumentToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      DockState = DockState.Document;
    }

    private void PropertyGridContent_DockStateChanged(object sender, System.EventArgs e)
    {
      foreach (ToolStripMenuItem item in contextMenuStrip.Items)
      {
        item.Checked = false;
      }

      switch (DockState)
      {
        case DockState.Document:
          tabbedDocumentToolStripMenuItem.Checked = true;
          break;
        case DockState.Float:
          floatingToolStripMenuItem.Checked = true;
          break;
        case DockState.DockLeftAutoHide:
        case DockState.DockRightAutoHide:
        case DockState.DockTopAutoHide:
        case DockState.DockBottomAutoHide:
          autoHideToolStripMenuItem.Checked = true;
          break;
        case DockState.DockLeft:
        case DockState.DockRight:
        case DockState.DockTop:
        case DockState.DockBottom:
          dockableToolStripMenuItem.Checked = true;
          break;
      }
    }

    private void propertyGrid_SelectedObjectsChanged(object sender, System.EventArgs e)
        {
  }
    #endregion
		
#region IPropertyGridService Members
			
			public object[] GetSelection()
			{
				if (PropertyGrid.IsDisposed) {
					return null;
				}
				
				return PropertyGrid.SelectedObjects;
			}

			public void SetSelection(params object[] objects)
			{
				if (PropertyGrid.IsDisposed) {
					return;
				}
				
				PropertyGrid.SelectedObjects = objects;
			}

			public void ClearSelection()
			{
				if (PropertyGrid.IsDisposed) {
					return;
				}
				
				PropertyGrid.SelectedObject = null;
			}

			public void RefreshSelection()
			{
				object[] sel = GetSelection();
				
				ClearSelection();
				SetSelection(sel);
			}
			#endregion
#region Windows Form Designer generated code

    /// <summary>
    /// Cleanup any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.floatingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.dockableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.tabbedDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.autoHideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.propertyGrid = new System.Windows.Forms.PropertyGrid();
      this.contextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // contextMenuStrip
      // 
      this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.floatingToolStripMenuItem,
            this.dockableToolStripMenuItem,
            this.tabbedDocumentToolStripMenuItem,
            this.autoHideToolStripMenuItem,
            this.hideToolStripMenuItem});
      this.contextMenuStrip.Name = "contextMenuStrip";
      this.contextMenuStrip.Size = new System.Drawing.Size(174, 114);
      // 
      // floatingToolStripMenuItem
      // 
      this.floatingToolStripMenuItem.Name = "floatingToolStripMenuItem";
      this.floatingToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
      this.floatingToolStripMenuItem.Text = "Floating";
      this.floatingToolStripMenuItem.Click += new System.EventHandler(this.floatToolStripMenuItem_Click);
      // 
      // dockableToolStripMenuItem
      // 
      this.dockableToolStripMenuItem.Checked = true;
      this.dockableToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
      this.dockableToolStripMenuItem.Name = "dockableToolStripMenuItem";
      this.dockableToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
      this.dockableToolStripMenuItem.Text = "Dockable";
      this.dockableToolStripMenuItem.Click += new System.EventHandler(this.dockableToolStripMenuItem_Click);
      // 
      // tabbedDocumentToolStripMenuItem
      // 
      this.tabbedDocumentToolStripMenuItem.Name = "tabbedDocumentToolStripMenuItem";
      this.tabbedDocumentToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
      this.tabbedDocumentToolStripMenuItem.Text = "Tabbed Document";
      this.tabbedDocumentToolStripMenuItem.Click += new System.EventHandler(this.tabbedDocumentToolStripMenuItem_Click);
      // 
      // autoHideToolStripMenuItem
      // 
      this.autoHideToolStripMenuItem.Name = "autoHideToolStripMenuItem";
      this.autoHideToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
      this.autoHideToolStripMenuItem.Text = "Auto Hide";
      this.autoHideToolStripMenuItem.Click += new System.EventHandler(this.autoHideToolStripMenuItem_Click);
      // 
      // hideToolStripMenuItem
      // 
      this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
      this.hideToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
      this.hideToolStripMenuItem.Text = "Hide";
      this.hideToolStripMenuItem.Click += new System.EventHandler(this.hideToolStripMenuItem_Click);
      // 
      // propertyGrid
      // 
      this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyGrid.Location = new System.Drawing.Point(0, 0);
      this.propertyGrid.Name = "propertyGrid";
      this.propertyGrid.Size = new System.Drawing.Size(346, 344);
      this.propertyGrid.TabIndex = 1;
      this.propertyGrid.Tag = "test";
      this.propertyGrid.SelectedObjectsChanged += new System.EventHandler(this.propertyGrid_SelectedObjectsChanged);
      // 
      // PropertyGridContent
      // 
      this.ClientSize = new System.Drawing.Size(346, 344);
      this.Controls.Add(this.propertyGrid);
      this.HideOnClose = true;
      this.Icon = global::ScreenArchitect.Properties.Resources.PropertiesIcon;
      this.Name = "PropertyGridContent";
      this.TabPageContextMenuStrip = this.contextMenuStrip;
      this.TabText = "Properties";
      this.Text = "Properties";
      this.DockStateChanged += new System.EventHandler(this.PropertyGridContent_DockStateChanged);
      this.contextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);

    }

		#endregion
	}
}
