using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JALMENIA.Commons.Controls;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using ScreenArchitect.Config;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html
{
	/// <summary>
	/// Writes one HTML page per target screen into the output folder. All pages are named before
	/// the first is rendered, so screen links among the targets resolve to their pages.
	/// </summary>
	public class HtmlGenerator : AbstractGenerator
	{
		private readonly IHtmlRenderer _htmlRenderer;
		private readonly ScreenRepository _screenRepository;
		private readonly FileNameGenerator _fileNameGenerator;
		private readonly IInteractionService _interactionService;
		private readonly IScreenArchitectSettings _settings;

		public HtmlGenerator(IHtmlRenderer htmlRenderer, ScreenRepository screenRepository, FileNameGenerator fileNameGenerator,
			IInteractionService interactionService, IScreenArchitectSettings settings)
		{
			_htmlRenderer = htmlRenderer;
			_screenRepository = screenRepository;
			_fileNameGenerator = fileNameGenerator;
			_interactionService = interactionService;
			_settings = settings;
		}

		public override string Name
		{
			get { return "HTML"; }
		}

		public override void ContributeOptions(List<AbstractGeneratorOption> options)
		{
			options.Add(new OutputFolderOption(GetDefaultOutputPath()));
		}

		public override AbstractGeneratorSettings GetDefaultSettings()
		{
			return new HtmlGeneratorSettings { OutputPath = GetDefaultOutputPath() };
		}

		/// <summary>
		/// The saved output folder, else "Prototype" in the user's documents.
		/// </summary>
		private string GetDefaultOutputPath()
		{
			if (string.IsNullOrEmpty(_settings.DefaultOutputFolder))
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Prototype");
			}
			return _settings.DefaultOutputFolder;
		}

		/// <summary>
		/// Reports one step per screen and returns the first screen's page; ending the progress is
		/// left to the caller.
		/// </summary>
		public override string Generate(AbstractGeneratorSettings settings, IProgressCallback progressCallback)
		{
			string outputPath = ((HtmlGeneratorSettings) settings).OutputPath;
			FileSystemContentStore contentStore = new FileSystemContentStore(outputPath, _fileNameGenerator);
			progressCallback.Begin(0, settings.Targets.Length);

			_fileNameGenerator.Reset();
			foreach (ScreenNode node in settings.Targets)
			{
				_fileNameGenerator.GetFileName(node.ArtifactId, node.Name, FileExtensions.Html);
			}

			string startFile = null;
			foreach (ScreenNode node in settings.Targets)
			{
				progressCallback.SetText(node.Name);
				Screen screen = _screenRepository.Get(node.ArtifactId);
				string fileName;
				using (new RenderContext(contentStore, _interactionService))
				using (StreamWriter writer = new StreamWriter(contentStore.CreateNewFileStream(screen, FileExtensions.Html, out fileName), new UTF8Encoding(false)))
				{
					_htmlRenderer.RenderToStream(screen, writer);
				}
				startFile = startFile ?? Path.Combine(outputPath, fileName);
				progressCallback.Increment(1);
			}
			return startFile;
		}
	}
}
