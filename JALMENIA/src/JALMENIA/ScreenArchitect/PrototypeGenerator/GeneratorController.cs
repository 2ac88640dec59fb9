/*
 * Drives one prototype generation from the UI. It collects a screen selection option and the
 * generator's own options, shows them in a dialog, fills the generator's default settings from the
 * user's choices, and stores the output folder. It then runs generation on the thread pool behind
 * a modal progress window and opens the returned start file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Castle.Core.Logging;
using Castle.Windsor;
using JALMENIA.Commons.Controls;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using ScreenArchitect.Properties;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator
{
	public class GeneratorController
   {
	   private readonly IWindsorContainer _container;
	   private readonly IWin32Window _owner;

		private ILogger _logger;

		public GeneratorController(IWin32Window owner, IWindsorContainer container)
      {
			if (owner == null) throw new ArgumentNullException("owner");
	      if (container == null) throw new ArgumentNullException("container");

			_owner = owner;
			_container = container;
      }

		#region Logger
		/// <summary>
		/// A null logger is swapped for NullLogger on read, so callers never need a null check, and
		/// setting null simply silences logging.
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
		#endregion

		#region SaveOutputPath
		private static void SaveOutputPath(HtmlGeneratorSettings settings)
		{
			Settings.Default.DefaultOutputFolder = settings.OutputPath;
			Settings.Default.Save();
		}
		#endregion

		public void Generate(AbstractGenerator generator, List<ScreenNode> selectedScreens)
      {
			var options = new List<AbstractGeneratorOption>();

			var nodeRepository = _container.Resolve<INodeRepository>();

			options.Add(new ScreensSelectionOption(nodeRepository, selectedScreens));
	      generator.ContributeOptions(options);

	      var dialog = new GeneratorOptions(options);
         if (dialog.ShowDialog(_owner) == DialogResult.OK)
         {
				// Settings start from the generator's defaults, and the dialog then overwrites
				// them with what the user chose.
				AbstractGeneratorSettings settings = generator.GetDefaultSettings();
            dialog.Contribute(settings);

				// The generator's settings must be HtmlGeneratorSettings here; any other type
				// makes this cast throw before anything is generated.
				SaveOutputPath((HtmlGeneratorSettings) settings);

            var progressWindow = new ProgressWindow();
            progressWindow.Text = "Generating prototype...";
            string startFile = null;
            // Runs on the thread pool while the modal progress window blocks the UI thread. End
            // comes after startFile is set, so startFile holds the start page when ShowDialog returns.
            ThreadPool.QueueUserWorkItem((o) =>
               {
                  startFile = generator.Generate(settings, progressWindow);
                  progressWindow.End();
               });
            progressWindow.ShowDialog(_owner);

            // A null or empty result skips opening. A launch failure is only logged, since
            // generation itself has already finished.
            if ( !String.IsNullOrEmpty(startFile) )
            {
               try
               {
						Process.Start(startFile);
               }
               catch (Exception ex)
               {
						Logger.Error(string.Format("Failed to start process for file: {0} - browser may still open", startFile), ex);
               }
            }
         }
      }
   }
}
