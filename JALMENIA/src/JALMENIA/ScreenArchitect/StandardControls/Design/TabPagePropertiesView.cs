using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.StandardControls.Design;

// Tab pages are plain WinForms pages; the designer shows and saves them through this view.
[assembly: AlternativeDesigner(typeof(TabPage), typeof(TabPagePropertiesView))]

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    /// <summary>
    /// The properties of a plain tab page. The ids live in the page's Tag as
    /// { artifact id, element guid }, as PrototypeTabSet gives new pages; the other properties go
    /// through TypeDescriptor, so the designer sees the changes.
    /// </summary>
    public class TabPagePropertiesView : IArtifactReference
    {
        private readonly TabPage _page;

        public TabPagePropertiesView(TabPage page)
        {
            _page = page;
            // A page built from the model gets its Tag here, before it is added to the tab set.
            if (!(_page.Tag is Guid[]))
            {
                _page.Tag = new[] { Guid.NewGuid(), Guid.Empty };
            }
        }

        [ParenthesizePropertyName(true), Category("Design")]
        public string Name
        {
            get { return _page.Name; }
            set { SetProperty("Name", value); }
        }

        [Category("Appearance")]
        public string Text
        {
            get { return _page.Text; }
            set { SetProperty("Text", value); }
        }

        [Category("Appearance")]
        public Color BackColor
        {
            get { return _page.BackColor; }
            set { SetProperty("BackColor", value); }
        }

        public Guid ArtifactId
        {
            get { return ((Guid[])_page.Tag)[0]; }
            set { ((Guid[])_page.Tag)[0] = value; }
        }

        [ReadOnly(true)]
        public Guid ElementGuid
        {
            get { return ((Guid[])_page.Tag)[1]; }
            set { ((Guid[])_page.Tag)[1] = value; }
        }

        private void SetProperty(string propertyName, object value)
        {
            TypeDescriptor.GetProperties(_page)[propertyName].SetValue(_page, value);
        }
    }
}
