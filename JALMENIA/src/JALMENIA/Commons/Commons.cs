/*
 * Shared contracts for the application: cancelable-event and generic Func/Proc delegate types, a
 * named action with status, text, image and shortcut, a plugin that installs into and uninstalls
 * from a Windsor container, a queue abstraction, and work-item states. The file holds only
 * declarations, with no behaviour of its own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Castle.MicroKernel;
using Castle.Windsor;

namespace JALMENIA.Commons
{    
	public delegate void CancelEventHandler(object sender, CancelEventArgs e);
	public delegate void CancelEventHandler<T>(object sender, CancelEventArgs<T> e);

	/// <summary>
	/// Unlike System.Func, the return type is the first type argument, so Func&lt;int, string&gt;
	/// takes a string and returns an int.
	/// </summary>
	public delegate TRet Func<TRet>();
	public delegate TRet Func<TRet, A0>(A0 a0);
	public delegate TRet Func<TRet, A0, A1>(A0 a0, A1 a1);
	public delegate TRet Func<TRet, A0, A1, A2>(A0 a0, A1 a1, A2 a2);
	public delegate TRet Func<TRet, A0, A1, A2, A3>(A0 a0, A1 a1, A2 a2, A3 a3);

	public delegate void Proc();
	public delegate void Proc<A0>(A0 a0);
	public delegate void Proc<A0, A1>(A0 a0, A1 a1);
	public delegate void Proc<A0, A1, A2>(A0 a0, A1 a1, A2 a2);
	public delegate void Proc<A0, A1, A2, A3>(A0 a0, A1 a1, A2 a2, A3 a3);

	public interface IAction
    {
        string Name { get; }

        ActionStatus Status { get; set; }
        string Text { get; }
        Keys DefaultShortcutKeys { get; }
        Image Image { get; }

        event EventHandler StatusChanged;

        void Invoke(Dictionary<string, object> args);
    }

    /// <summary>
    /// Enabled is zero, so a default ActionStatus value reads as Enabled.
    /// </summary>
    public enum ActionStatus
    {
        Enabled = 0,
        Disabled,
        Unavailable
    }

    public interface IPlugin
    {
        string Name { get; }
        string Version { get; }
        string Description { get; }

        bool CanInstall(IWindsorContainer container);
        void Install(IWindsorContainer container);
        void Uninstall(IWindsorContainer container);
    }


    /// <summary>
    /// This interface provides queue abstraction.
    /// </summary>
    public interface IQueue<T>
    {
        void Enqueue(T item);
        T Dequeue();
    }

    /// <summary>
    /// Completed is zero, so a default WorkItemStatus value reads as Completed rather than Queued.
    /// </summary>
    public enum WorkItemStatus
    {
        Completed = 0,
        Queued,
        Executing,
        Aborted        
    }
}
