/*
 * Note marker for prototype screens: a transparent control whose only child is a PictureBox
 * showing the note image from resources. The picture's auto-sized dimensions fix the note's size,
 * and the note takes part in artifact and element identification. Its Text uses a multiline
 * editor, and an ExcludeFromPreview flag is exposed through IPreviewExcludable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using ScreenArchitect.Controls.Standard.Design;
using ScreenArchitect.Controls.Standard.Models;
using ScreenArchitect.Properties;

namespace ScreenArchitect.Controls.Standard.Design
{
    [ToolboxCategory("Controls")]
    [ToolboxName("Note")]
    [ToolboxBitmap(typeof(PrototypeNote), "Note.bmp")]
    [Model(typeof(NoteControl))]
    [Designer(typeof(PrototypeNoteDesigner))]
    public class PrototypeNote : Control, IArtifactReference, IPreviewExcludable
    {
        private Guid _artifactId = Guid.NewGuid();

        public PrototypeNote()
        {
            var noteImage = new PictureBox
            {
                Image = Resources.note,
                AutoSize = true,
                SizeMode = PictureBoxSizeMode.AutoSize,
                BorderStyle = BorderStyle.None,
                BackColor = Color.Transparent
            };
            Controls.Add(noteImage);
            // The container, opaque and selectable styles are cleared in one call before
            // transparent back colors are enabled, which the Transparent BackColor on the next
            // line requires.
            SetStyle(ControlStyles.ContainerControl | ControlStyles.Opaque | ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            // The chained assignment sets Size first, then copies it to MinimumSize and
            // MaximumSize, so the note cannot be resized away from the image size.
            MaximumSize = MinimumSize = Size = noteImage.Size;
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds one extra extended window style bit to the base parameters on every read,
                // which happens when the window handle is created.
                cp.ExStyle |= 32;
                return cp;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        public Guid ElementGuid { get; set; }


        public Guid ArtifactId
        {
            get { return _artifactId; }
            set { _artifactId = value; }
        }

        [Description("Exclude this control from being included in generated preview images")]
        [DisplayName("Excluded From Preview?")]
        [DesignOnly(true)]
        [Category("Appearance")]
        public bool ExcludeFromPreview { get; set; }


        [Localizable(true)]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
    }
}
