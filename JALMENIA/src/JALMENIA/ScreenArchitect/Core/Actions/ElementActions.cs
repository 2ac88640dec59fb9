/*
 * Layout actions for the prototype designer: snap to grid, spacing, sizing, alignment and z-order.
 * Each subclass only binds a name, caption, optional shortcut and one command id from
 * StandardCommands. The shared base stores that id and hands it to the command performer on every
 * invoke. Unlike the edit actions, nothing here tracks focus, selection or project state. Every
 * action therefore keeps the Enabled status it was built with, unless base-class code changes it.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public abstract class AbstractElementAction : AbstractAction
    {
        /// <summary>
        /// Set once in the constructor. Only a null performer is rejected; the command id is stored
        /// as given.
        /// </summary>
        private readonly CommandID _commandId;
        private readonly ICommandPerformer _commandPerformer;

        public AbstractElementAction(string name, string text, ActionStatus status, Keys defaultShortcutKeys,
                                     ICommandPerformer commandPerformer, CommandID commandId)
            : base(name, text, status, defaultShortcutKeys)
        {
            if (commandPerformer == null)
            {
                throw new System.ArgumentNullException("commandPerformer");
            }

            _commandPerformer = commandPerformer;
            _commandId = commandId;
        }

        /// <summary>
        /// The args dictionary is ignored, so which elements are affected is left entirely to the
        /// performer.
        /// </summary>
        protected override void DoInvoke(Dictionary<string, object> args)
        {
            _commandPerformer.PerformCommand(_commandId);
        }
    }

    #region ElementAction Actions

    public class ElementSnapToGridAction : AbstractElementAction
    {
        /// <summary>
        /// new hides the base class's ActionName, so each subclass carries its own constant.
        /// Reading ActionName through the base type still yields the base value.
        /// </summary>
        public new const string ActionName = "Element.SnapToGrid";

        public ElementSnapToGridAction(ICommandPerformer commandPerformer)
            : base(ActionName, "Snap To Grid", ActionStatus.Enabled, Keys.None, commandPerformer, StandardCommands.SnapToGrid)
        {
        }
    }

    /// <summary>
    /// Alt with the numeric-keypad minus key. Of the four horizontal spacing actions, this is the
    /// only one with a shortcut.
    /// </summary>
    public class ElementMakeHorizontalSpaceEqual : AbstractElementAction
    {
        public new const string ActionName = "Element.MakeHorizontalSpaceEqual";

        public ElementMakeHorizontalSpaceEqual(ICommandPerformer commandPerformer)
            : base(ActionName, "Make Horizontal Space Equal", ActionStatus.Enabled, Keys.Subtract | Keys.Alt, commandPerformer,
                   StandardCommands.HorizSpaceMakeEqual)
        {
        }
    }

    /// <summary>
    /// Has no shortcut, so it runs only from a menu or toolbar that invokes it by name.
    /// </summary>
    public class ElementConcatenateHorizontalSpace : AbstractElementAction
    {
        public new const string ActionName = "Element.ConcatenateHorizontalSpace";

        public ElementConcatenateHorizontalSpace(ICommandPerformer commandPerformer)
            : base(ActionName, "Concatenate Horizontal Space", ActionStatus.Enabled, Keys.None, commandPerformer,
                   StandardCommands.HorizSpaceConcatenate)
        {
        }
    }

    /// <summary>
    /// Increase and Decrease forward the matching HorizSpace commands and have no shortcut.
    /// </summary>
    public class ElementIncreaseHorizontalSpace : AbstractElementAction
    {
        public new const string ActionName = "Element.IncreaseHorizontalSpace";

        public ElementIncreaseHorizontalSpace(ICommandPerformer commandPerformer)
            : base(ActionName, "Increase Horizontal Space", ActionStatus.Enabled, Keys.None, commandPerformer,
                   StandardCommands.HorizSpaceIncrease)
        {
        }
    }

    public class ElementDecreaseHorizontalSpace : AbstractElementAction
    {
        public new const string ActionName = "Element.DecreaseHorizontalSpace";

        public ElementDecreaseHorizontalSpace(ICommandPerformer commandPerformer)
            : base(ActionName, "Decrease Horizontal Space", ActionStatus.Enabled, Keys.None, commandPerformer,
                   StandardCommands.HorizSpaceDecrease)
        {
        }
    }

    /// <summary>
    /// Alt with the numeric-keypad plus key, mirroring Alt with keypad minus for the horizontal
    /// version above.
    /// </summary>
    public class ElementMakeVerticalSpaceEqual : AbstractElementAction
    {
        public new const string ActionName = "Element.MakeVerticalSpaceEqual";

        public ElementMakeVerticalSpaceEqual(ICommandPerformer commandPerformer)
            : base(ActionName, "Make Vertical Space Equal", ActionStatus.Enabled, Keys.Add | Keys.Alt, commandPerformer,
                   StandardCommands.VertSpaceMakeEqual)
        {
        }
    }

    /// <summary>
    /// The vertical spacing actions mirror the horizontal ones command for command, and also have
    /// no shortcuts except Make Equal.
    /// </summary>
    public class ElementConcatenateVerticalSpace : AbstractElementAction
    {
        public new const string ActionName = "Element.ConcatenateVerticalSpace";

        public ElementConcatenateVerticalSpace(ICommandPerformer commandPerformer)
            : base(ActionName, "Concatenate Vertical Space", ActionStatus.Enabled, Keys.None, commandPerformer,
                   StandardCommands.VertSpaceConcatenate)
        {
        }
    }

    public class ElementIncreaseVerticalSpace : AbstractElementAction
    {
        public new const string ActionName = "Element.IncreaseVerticalSpace";

        public ElementIncreaseVerticalSpace(ICommandPerformer commandPerformer)
            : base(ActionName, "Increase Vertical Space", ActionStatus.Enabled, Keys.None, commandPerformer,
                   StandardCommands.VertSpaceIncrease)
        {
        }
    }

    public class ElementDecreaseVerticalSpace : AbstractElementAction
    {
        public new const string ActionName = "Element.DecreaseVerticalSpace";

        public ElementDecreaseVerticalSpace(ICommandPerformer commandPerformer)
            : base(ActionName, "Decrease Vertical Space", ActionStatus.Enabled, Keys.None, commandPerformer,
                   StandardCommands.VertSpaceDecrease)
        {
        }
    }

    /// <summary>
    /// Alt+Z. The three sizing actions share the Alt modifier: Z for width, X for height, B for
    /// both.
    /// </summary>
    public class ElementSizeToControlWidth : AbstractElementAction
    {
        public new const string ActionName = "Element.SizeToControlWidth";

        public ElementSizeToControlWidth(ICommandPerformer commandPerformer)
            : base(ActionName, "Size To Control Width", ActionStatus.Enabled, Keys.Z | Keys.Alt, commandPerformer,
                   StandardCommands.SizeToControlWidth)
        {
        }
    }

    /// <summary>
    /// Alt+X; it differs from Edit Cut, which is Ctrl+X, only in the modifier.
    /// </summary>
    public class ElementSizeToControlHeight : AbstractElementAction
    {
        public new const string ActionName = "Element.SizeToControlHeight";

        public ElementSizeToControlHeight(ICommandPerformer commandPerformer)
            : base(ActionName, "Size To Control Height", ActionStatus.Enabled, Keys.X | Keys.Alt, commandPerformer,
                   StandardCommands.SizeToControlHeight)
        {
        }
    }

    /// <summary>
    /// Alt+B. Send To Back uses Ctrl+Alt+B, so the two differ only by the Ctrl key.
    /// </summary>
    public class ElementSizeToControl : AbstractElementAction
    {
        public new const string ActionName = "Element.SizeToControl";

        public ElementSizeToControl(ICommandPerformer commandPerformer)
            : base(ActionName, "Size To Control", ActionStatus.Enabled, Keys.B | Keys.Alt, commandPerformer,
                   StandardCommands.SizeToControl)
        {
        }
    }

    /// <summary>
    /// The four edge alignments have no shortcut. Each forwards the AlignTop, AlignBottom,
    /// AlignLeft or AlignRight command of the same name.
    /// </summary>
    public class ElementAlignTop : AbstractElementAction
    {
        public new const string ActionName = "Element.AlignTop";

        public ElementAlignTop(ICommandPerformer commandPerformer)
            : base(ActionName, "Align Top", ActionStatus.Enabled, Keys.None, commandPerformer, StandardCommands.AlignTop)
        {
        }
    }

    public class ElementAlignBottom : AbstractElementAction
    {
        public new const string ActionName = "Element.AlignBottom";

        public ElementAlignBottom(ICommandPerformer commandPerformer)
            : base(ActionName, "Align Bottom", ActionStatus.Enabled, Keys.None, commandPerformer, StandardCommands.AlignBottom)
        {
        }
    }

    public class ElementAlignLeft : AbstractElementAction
    {
        public new const string ActionName = "Element.AlignLeft";

        public ElementAlignLeft(ICommandPerformer commandPerformer)
            : base(ActionName, "Align Left", ActionStatus.Enabled, Keys.None, commandPerformer, StandardCommands.AlignLeft)
        {
        }
    }

    public class ElementAlignRight : AbstractElementAction
    {
        public new const string ActionName = "Element.AlignRight";

        public ElementAlignRight(ICommandPerformer commandPerformer)
            : base(ActionName, "Align Right", ActionStatus.Enabled, Keys.None, commandPerformer, StandardCommands.AlignRight)
        {
        }
    }

    /// <summary>
    /// Ctrl+Alt+H, paired with Ctrl+Alt+V for vertical centers below.
    /// </summary>
    public class ElementAlignHorizontalCenters : AbstractElementAction
    {
        public new const string ActionName = "Element.AlignHorizontalCenters";

        public ElementAlignHorizontalCenters(ICommandPerformer commandPerformer)
            : base(ActionName, "Align Horizontal Centers", ActionStatus.Enabled, Keys.H | Keys.Control | Keys.Alt,
                   commandPerformer, StandardCommands.AlignHorizontalCenters)
        {
        }
    }

    /// <summary>
    /// Ctrl+Alt+V differs from Paste (Ctrl+V) and Paste Image (Ctrl+Shift+V) only in its modifiers,
    /// so the three are separate key combinations.
    /// </summary>
    public class ElementAlignVerticalCenters : AbstractElementAction
    {
        public new const string ActionName = "Element.AlignVerticalCenters";

        public ElementAlignVerticalCenters(ICommandPerformer commandPerformer)
            : base(ActionName, "Align Vertical Centers", ActionStatus.Enabled, Keys.V | Keys.Control | Keys.Alt,
                   commandPerformer, StandardCommands.AlignVerticalCenters)
        {
        }
    }

    /// <summary>
    /// Bring Forward and Send Backward have no shortcut. Only the jumps to front and back are bound
    /// to keys.
    /// </summary>
    public class ElementBringForward : AbstractElementAction
    {
        public new const string ActionName = "Element.BringForward";

        public ElementBringForward(ICommandPerformer commandPerformer)
            : base(ActionName, "Bring Forward", ActionStatus.Enabled, Keys.None, commandPerformer, StandardCommands.BringForward)
        {
        }
    }

    public class ElementSendBackward : AbstractElementAction
    {
        public new const string ActionName = "Element.SendBackward";

        public ElementSendBackward(ICommandPerformer commandPerformer)
            : base(ActionName, "Send Backward", ActionStatus.Enabled, Keys.None, commandPerformer, StandardCommands.SendBackward)
        {
        }
    }

    public class ElementBringToFront : AbstractElementAction
    {
        public new const string ActionName = "Element.BringToFront";

        /// <summary>
        /// Ctrl+Alt+F.
        /// </summary>
        public ElementBringToFront(ICommandPerformer commandPerformer)
            : base(ActionName, "Bring To Front", ActionStatus.Enabled, Keys.F | Keys.Control | Keys.Alt, commandPerformer,
                   StandardCommands.BringToFront)
        {
        }
    }

    public class ElementSendToBack : AbstractElementAction
    {
        public new const string ActionName = "Element.SendToBack";

        /// <summary>
        /// Ctrl+Alt+B; see Size To Control, which uses Alt+B.
        /// </summary>
        public ElementSendToBack(ICommandPerformer commandPerformer)
            : base(ActionName, "Send To Back", ActionStatus.Enabled, Keys.B | Keys.Control | Keys.Alt, commandPerformer,
                   StandardCommands.SendToBack)
        {
        }
    }

    #endregion
}
