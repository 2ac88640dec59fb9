/*
 * Adds a new screen to the open project by passing the request to the screen controller. The
 * action is available only while a project is open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Castle.Windsor;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class AddNewScreenAction : AbstractProjectOpenAction
    {
        public const string ActionName = "Add.NewScreen";
        private readonly IWindsorContainer _container;

        /// <summary>
        /// Starts Disabled, but the base constructor then enables it if a project is already open.
        /// </summary>
        public AddNewScreenAction(IEnterpriseArchitectLink link, IWindsorContainer container)
            : base(ActionName, "&New Screen", ActionStatus.Disabled, Keys.None, link)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            _container = container;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // The controller is resolved from the container on every invoke rather than kept in a
            // field.
            IScreenController screenController = _container.Resolve<IScreenController>();
            screenController.NewScreen();
        }
    }
}
