/*
 * Sets a status message that either stays shown or is reset to ready after a delay.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;

namespace ScreenArchitect
{
    public interface IStatusMessageController
    {
        void SetStatus(String message);
        void SetStatusAndResetToReadyAfterDelay(String message);
    }
 }
