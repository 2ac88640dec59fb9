/*
 * Declares one event, ClipboardChanged, raised with plain EventHandler arguments.
 */
using System;

namespace JALMENIA.Commons.Clipboard
{
    public interface IClipboardMonitorService
    {
        event EventHandler ClipboardChanged;
    }
}
