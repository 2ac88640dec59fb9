/*
 * Attaches to designer services and to individual components, then raises RectangleChanged with
 * rectangle arguments and MeasuringComplete when measuring ends.
 */
using System;
using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Services
{
	public interface IResizeService
	{
		event EventHandler<RectangleEventArgs> RectangleChanged;

		event EventHandler MeasuringComplete;

		void AttachToDesignerServices(IServiceProvider provider);
		void AttachToResizeService(IComponent component);
	}
}
