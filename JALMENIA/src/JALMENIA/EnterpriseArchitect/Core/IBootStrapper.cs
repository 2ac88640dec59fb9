/*
 * Disposable startup holder that exposes the Castle Windsor container, the current path and the
 * add-in environment.
 */
using System;
using Castle.Windsor;

namespace JALMENIA.EnterpriseArchitect.Core
{
	public interface IBootStrapper : IDisposable
	{
		IWindsorContainer Container { get; }
		string CurrentPath { get; }
		AddinEnvironment AddinEnvironment { get; }
	}
}
