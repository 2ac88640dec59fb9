/*
 * Moves or resizes the controls selected in a designer when arrow keys are pressed on a host
 * control. AttachTo hooks the host's PreviewKeyDown. The handler turns the key into a one-pixel
 * offset, scaled by ten with Shift and applied to size instead of location with Ctrl.
 * MoveSelectedComponents gets the selection, change and designer host services from the provider
 * given at construction. It wraps every edit in one designer transaction and reports each control
 * change. Exceptions are logged and cancel the transaction.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Castle.Core.Logging;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
	/// <summary>
	/// &quot;Nudges&quot; (moves by a small amount using the arrow keys) the currently 
	/// selected controls when certain keys are depressed
	/// </summary>
	public class ControlNudgeBehaviour
	{
		private readonly IServiceProvider _serviceProvider;

		ILogger _logger;

		public ControlNudgeBehaviour(IServiceProvider serviceProvider)
		{
			if (serviceProvider == null)
			{
				throw new ArgumentNullException("serviceProvider");
			}

			_serviceProvider = serviceProvider;
		}

		/// <summary>
		/// Falls back to NullLogger when unset or set to null, so the error path can always log.
		/// </summary>
		public ILogger Logger
		{
			get
			{
				if (_logger == null)
				{
					_logger = NullLogger.Instance;
				}
				return _logger;
			}
			set
			{
				_logger = value;
			}
		}

		public void AttachTo(Control hostControl)
		{
			if (hostControl == null)
			{
				throw new ArgumentException("hostControl");
			}
			hostControl.PreviewKeyDown += hostControl_PreviewKeyDown;
		}

		private void hostControl_PreviewKeyDown(object sender,
												PreviewKeyDownEventArgs e)
		{
			if (IsDirectionKey(e.KeyCode))
			{
				// Shift scales the offset tenfold, so Shift+Left gives (-10, 0) instead of (-1,
				// 0).
				int multiplier = (e.Shift) ? 10 : 1;
				bool resize = e.Control;

				// With Ctrl held, location stays put and the offset goes to size: Ctrl+Down adds 1
				// to height and Ctrl+Shift+Down adds 10, before any integral-height adjustment.
				Size locationOffset = resize
								? new Size(0, 0)
								: Multiply(GetKeyOffset(e.KeyCode), multiplier);

				Size sizeOffset = resize
							? Multiply(GetKeyOffset(e.KeyCode), multiplier)
							: new Size(0, 0);

				MoveSelectedComponents(locationOffset, sizeOffset);
			}
		}

		private Size Multiply(Size source, int magnitude)
		{
			return new Size(source.Width * magnitude, source.Height * magnitude);
		}

		private TService GetService<TService>()
		{
			return (TService)_serviceProvider.GetService(typeof(TService));
		}

		private void MoveSelectedComponents(Size locationOffset, Size sizeOffset)
		{
			ISelectionService selectionService =
				GetService<ISelectionService>();
			IComponentChangeService componentChangeService =
				GetService<IComponentChangeService>();
			IDesignerHost host =
				GetService<IDesignerHost>();

			DesignerTransaction transaction = null;

			try
			{
				// One transaction covers all selected controls, so their changes are committed or
				// cancelled together.
				transaction = host.CreateTransaction("Move and resize all components");

				foreach (IComponent component in selectionService.GetSelectedComponents())
				{
					// Selected components that are not Controls are skipped.
					Control control = component as Control;

					if (control != null)
					{
						// The Changing and Changed calls around each edit tell designer listeners
						// that this control changed; null means no particular member is named.
						componentChangeService.OnComponentChanging(control, null);

						control.Location = Point.Add(control.Location, locationOffset);

						Size requestedSizeOffset = AdjustForIntegralHeight(control, sizeOffset);
						control.Size = Size.Add(control.Size, requestedSizeOffset);

						componentChangeService.OnComponentChanged(control, null, null, null);
					}
				}

				transaction.Commit();
			}
			catch (Exception e)
			{
				Logger.Error("Exception occured while attempting to move or resize components", e);

				if (transaction != null)
				{
					transaction.Cancel();
				}
			}
		}

		/// <summary>
		/// This method attempts to snap the control to the integral height
		/// </summary>
		private Size AdjustForIntegralHeight(Control control, Size sizeOffset)
		{
			// Only height deltas are adjusted; a width-only or move-only offset passes through
			// unchanged.
			if (sizeOffset.Height == 0)
			{
				return sizeOffset;
			}

			// Properties are looked up by name, so any control exposing a true bool IntegralHeight
			// and a nonzero int ItemHeight, such as a ListBox, is snapped.
			PropertyDescriptor integralHeightPropertyDescriptor = TypeDescriptor.GetProperties(control)["IntegralHeight"];

			if (integralHeightPropertyDescriptor == null)
			{
				return sizeOffset;
			}

			object integralHeightValue = integralHeightPropertyDescriptor.GetValue(control);

			if ((integralHeightValue is bool) == false || !((bool)integralHeightValue))
			{
				return sizeOffset;
			}

			PropertyDescriptor itemHeightPropertyDescriptor = TypeDescriptor.GetProperties(control)["ItemHeight"];

			if (itemHeightPropertyDescriptor == null)
			{
				return sizeOffset;
			}

			int itemHeightValue = (int)itemHeightPropertyDescriptor.GetValue(control);

			if (itemHeightValue == 0)
			{
				return sizeOffset;
			}

			int height;


			// With ItemHeight 13, +1 becomes 13, +30 becomes 26, -1 becomes -13 and -20 becomes
			// -26.
			if (sizeOffset.Height > 0)
			{
				if (sizeOffset.Height < itemHeightValue)
				{
					// if moving down, to a minimum to go down another iteration 
					// of the integral height
					height = itemHeightValue;
				}
				else
				{
					// otherwise take out the remainder from the distance moved by the mouse
					height = sizeOffset.Height - (sizeOffset.Height % itemHeightValue);
				}
			}
			else
			{
				// otherwise take into the remainder from the distance moved by the mouse
				height = sizeOffset.Height - (itemHeightValue - (Math.Abs(sizeOffset.Height) % itemHeightValue));
			}


			return new Size(sizeOffset.Width, height);
		}

		private bool IsDirectionKey(Keys key)
		{
			switch (key)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					return true;
			}

			return false;
		}


		/// <summary>
		/// Unknown keys give a zero offset; the key handler only calls this after IsDirectionKey
		/// passes.
		/// </summary>
		private Size GetKeyOffset(Keys key)
		{
			switch (key)
			{
				case Keys.Up:
					return new Size(0, -1);
				case Keys.Down:
					return new Size(0, 1);
				case Keys.Left:
					return new Size(-1, 0);
				case Keys.Right:
					return new Size(1, 0);
			}
			return new Size(0, 0);
		}
	}
}
