/*
 * Swaps objects bound for a property grid for alternative objects that expose the properties to
 * edit. A target implementing IAlternativePropertiesSource supplies its own. Failing that, a
 * replacement designer registered by an assembly-level AlternativeDesignerAttribute is constructed
 * around it. Otherwise the target passes through unchanged. The registry is built once, on the
 * first lookup, from every assembly then loaded in the AppDomain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.Core.Logging;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Content
{
	public class AlternativePropertiesSourceService : IAlternativePropertiesSourceService
	{
		/// <summary>
		/// Non-empty after the first scan, which stops any rescan, so assemblies loaded later are
		/// never examined.
		/// </summary>
		private readonly List<Assembly> _parsedAssemblies = new List<Assembly> ();
		/// <summary>
		/// Keyed by exact runtime type, so subclasses of a registered control type do not match.
		/// </summary>
		private readonly Dictionary<Type, ConstructorInfo> _views = new Dictionary<Type, ConstructorInfo> ();


		/// <summary>
		/// Null or empty input is returned as is; otherwise a new array in the same order is built.
		/// </summary>
		public object[] MapToAlternativePropertyProviders (object[] objects)
		{
			if (objects == null || objects.Length == 0)
				return objects;

			var list = new List<object>();
			foreach (var obj in objects)
				list.Add(MapToAlternativePropertyProvider (obj));
			return list.ToArray ();
		}

		public object MapToAlternativePropertyProvider (object target)
		{
			if (target == null)
				return null;
			
			// A target whose PropertiesSource is null falls through to the attribute lookup.
			return MapToAlternativeSourceImplementation (target) ??
				MapToAssemblyAttributeAlternativeDesigner (target) ??
				target;
		}


		private object MapToAlternativeSourceImplementation (object target)
		{
			var source = target as IAlternativePropertiesSource;
			if (source != null)
				return source.PropertiesSource;
			return null;
		}

		private object MapToAssemblyAttributeAlternativeDesigner (object target)
		{
			ParseAssemblies ();

			var type = target.GetType ();
			ConstructorInfo constructor;
			return _views.TryGetValue(type, out constructor) 
				? constructor.Invoke(new[] { target }) 
				: null;
		}

		private void ParseAssemblies ()
		{
			if (_parsedAssemblies.Count > 0)
				return;

			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies ())
			{
				var attributes = assembly.GetCustomAttributes (typeof (AlternativeDesignerAttribute), true);
				if (attributes != null)
					foreach (AlternativeDesignerAttribute attribute in attributes)
					{
						var constructor = attribute.ReplacementDesigner.GetConstructor (new[] { attribute.ControlType });
						if (constructor == null)
							LogError ("No constructor with a single parameter of type \"{0}\" exists for replacement designer type \"{1}\"", attribute.ControlType, attribute.ReplacementDesigner);
						else
							_views.Add (attribute.ControlType, constructor);
					}

				_parsedAssemblies.Add (assembly);
			}
		}

		private void LogError(String format, params object[] arguments)
		{
			// Errors are dropped silently until the IoC container is initialized.
			if (JALMENIA.Commons.IoC.IsInitialized)
			{
				var logger = JALMENIA.Commons.IoC.Resolve<ILoggerFactory>().Create(GetType());
				if (logger.IsErrorEnabled)
					logger.ErrorFormat(format, arguments);
			}
		}
	}
}
