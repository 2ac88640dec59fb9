/*
 * Contracts for converting in both directions between IComponent objects and model Control
 * objects. Each contributor pairs a Can check with its action. CanActivate guards Activate, which
 * builds the counterpart object. CanContribute guards Contribute, which works on an existing
 * destination from a source. Model-to-design activation also receives an ActivatorDelegate that
 * builds a component from a type and a source control. IInstallableConverter is handed a
 * ModelControlConverter through Install.
 */
using System;
using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Converter
{
	public delegate IComponent ActivatorDelegate(Type type, Control sourceControl);

	public interface IDesignToModelContributor
	{
		bool CanActivate(IComponent component);
		Control Activate(IComponent component);

		bool CanContribute(Control destinationControl, IComponent sourceComponent);
		void Contribute(Control destinationControl, IComponent sourceComponent);
	}

	public interface IInstallableConverter
	{
		void Install(ModelControlConverter converter);
	}

	public interface IModelToDesignContributor
	{
		bool CanActivate(Control control);
		IComponent Activate(ActivatorDelegate activator, Control control);

		bool CanContribute(IComponent destinationComponent, Control sourceControl);
		void Contribute(IComponent destinationComponent, Control sourceControl);
	}
}
