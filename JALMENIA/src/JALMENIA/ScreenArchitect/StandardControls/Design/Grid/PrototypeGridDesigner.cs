using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Grid
{
    /// <summary>
    /// Designer for the PrototypeGrid control
    /// </summary>
    public class PrototypeGridDesigner : ControlDesigner
    {
        /// <summary>
        /// Built once on first access and then reused for the designer's whole lifetime.
        /// </summary>
        private DesignerActionListCollection _actions;

        /// <summary>
        /// Actions when looking at the designer
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_actions == null)
                {
                    _actions = new DesignerActionListCollection();
                    _actions.Add(new ModelPropertyDesignerActionList(Component));
                }

                return _actions;
            }
        }

        /// <summary>
        /// Prunes the designer properties
        /// </summary>
        /// <param name="properties"></param>
        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            // Model is pruned from the property grid and is edited through the action list
            // instead.
            PropertyPruner.Prune(properties, new[] {"Model"});
        }

        /// <summary>
        /// Custom action for the grid designer
        /// </summary>
        public class ModelPropertyDesignerActionList : DesignerActionList
        {
            /// <summary>
            /// Creates a new custom action
            /// </summary>
            /// <param name="component"></param>
            public ModelPropertyDesignerActionList(IComponent component)
                : base(component)
            {
            }

            /// <summary>
            /// Model of the grid control
            /// </summary>
            [Description("The model for this grid i.e. the contents and formatting")]
            [Category("Contents")]
            [Editor(typeof (GridEditor), typeof (UITypeEditor))]
            public GridModel Model
            {
                get { return Grid.Model; }
                // The value goes through a PropertyDescriptor rather than a direct assignment, so
                // the design host can see the change and record it.
                set { SetProperty("Model", value); }
            }

            private PrototypeGrid Grid
            {
                get { return (PrototypeGrid) Component; }
            }

            /// <summary>
            /// Allows one to set a property of the underlying grid
            /// </summary>
            /// <param name="propertyName">Property name to set</param>
            /// <param name="value">New value of the property</param>
            public void SetProperty(string propertyName, object value)
            {
                // The indexer returns null for an unknown property name, and the next line would
                // then throw.
                PropertyDescriptor property = TypeDescriptor.GetProperties(Grid)[propertyName];
                property.SetValue(Grid, value);
            }
        }
    }
}
