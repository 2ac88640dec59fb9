/*
 * Runs a designer command through an ICommandPerformer. Subclasses supply only the name, text,
 * initial status, shortcut and the CommandID; invoking always sends that one stored command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public abstract class AbstractScreenAction : AbstractAction
    {
        private readonly CommandID _commandId;
        private readonly ICommandPerformer _commandPerformer;

        public AbstractScreenAction(string name, string text, ActionStatus status, Keys defaultShortcutKeys, ICommandPerformer commandPerformer, CommandID commandId)
            : base(name, text, status, defaultShortcutKeys)
        {
            // The performer is required because DoInvoke calls it directly. The command id is
            // stored exactly as passed.
            if (commandPerformer == null) throw new ArgumentNullException("commandPerformer");
            _commandPerformer = commandPerformer;
            _commandId = commandId;
        }

        /// <summary>
        /// The args dictionary is ignored, so every invocation performs the same command.
        /// </summary>
        protected override void DoInvoke(Dictionary<string, object> args)
        {
            _commandPerformer.PerformCommand(_commandId);
        }
    }
}
