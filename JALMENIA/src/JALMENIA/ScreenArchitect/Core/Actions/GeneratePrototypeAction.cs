/*
 * Generates a prototype with the HTML generator, triggered by F5. DoInvoke first saves pending
 * screen changes and stops if that save reports failure. It then runs the generator controller
 * under a wait cursor. The screens to generate can be passed in the invoke arguments under
 * SelectedScreens; otherwise null is handed to the controller.
 */
using System;
using System.Windows.Forms;

using JALMENIA.Commons;
using JALMENIA.Commons.Controls;

using JALMENIA.EnterpriseArchitect.Core;

using JALMENIA.ScreenArchitect.PrototypeGenerator;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html;
using System.Collections.Generic;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class GeneratePrototypeAction : AbstractProjectOpenAction
    {
        public const string ActionName = "Generate.Prototype";
        public const string SelectedScreens = "SelectedScreens";

        private readonly GeneratorController _generatorController;
        private readonly HtmlGenerator _htmlGenerator;
        private readonly IScreenController _screenController;

        public GeneratePrototypeAction(IScreenController screenController, IEnterpriseArchitectLink link, 
            GeneratorController generatorController, HtmlGenerator htmlGenerator)
            : base(ActionName, "Generate &Prototype", ActionStatus.Disabled, Keys.F5, link)
        {
            if (screenController == null)
            {
                throw new ArgumentNullException("screenController");
            }

            if (generatorController == null)
            {
                throw new ArgumentNullException("generatorController");
            }

            if (htmlGenerator == null)
            {
                throw new ArgumentNullException("htmlGenerator");
            }

            _screenController = screenController;
            _generatorController = generatorController;
            _htmlGenerator = htmlGenerator;
        }

        #region Base class (AbstractAction) overrides

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // Generation runs only after SaveAllChanges(false) reports success; a false result
            // ends the action with nothing generated.
            if (! _screenController.SaveAllChanges(false))
            {
                return;
            }

            using (new WaitCursor())
            {
                _generatorController.Generate(_htmlGenerator, GetSelectedScreens(args)); 
            }
        }

        #endregion Base class (AbstractAction) overrides

        #region Private methods

        private List<ScreenNode> GetSelectedScreens(Dictionary<string, object> args)
        {
            // A missing key returns null, and so does a value that is not a List<ScreenNode>,
            // because of the as cast. Both cases pass null to Generate.
            if (args.ContainsKey(SelectedScreens))
            {
                return args[SelectedScreens] as List<ScreenNode>;
            }
            return null;
        }

        #endregion Private methods
    }
}
