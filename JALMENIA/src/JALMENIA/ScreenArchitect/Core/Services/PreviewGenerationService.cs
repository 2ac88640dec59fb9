/*
 * Renders preview images of screens and stores them, then points each screen's diagram at its
 * stored image. Rendering always happens on the calling thread. QueueUpdatePreviewImage hands the
 * saving to a new background thread and tracks it with a counter and a ManualResetEvent, both
 * guarded by one lock. WaitUntilIdle blocks on that event while pumping messages. Start and Stop
 * hook and unhook the static Screen events. Stop waits for pending saves before returning.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using AlviTec.EnterpriseArchitect.API.Session;
using Castle.Core;
using Castle.Core.Logging;
using Castle.Windsor;
using JALMENIA.Commons;
using JALMENIA.Commons.ExceptionHandling;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Control = System.Windows.Forms.Control;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.Core.Services
{
    public class PreviewGenerationService : IPreviewGenerationService, IStartable
    {
        private readonly DiagramStore _diagramStore;
        private readonly IImageStore _imageStore;
        /// <summary>
        /// Guards _awaitingTasks together with the reset/set of _resetEvent, so the count and the
        /// event's state cannot drift apart.
        /// </summary>
        private readonly object _lockObject = new object();
        private readonly IOutputService _outputService;
        private readonly Control _parentControl;
        /// <summary>
        /// Starts unsignalled, but WaitUntilIdle checks the counter first, so an idle service does
        /// not wait on it.
        /// </summary>
        private readonly ManualResetEvent _resetEvent = new ManualResetEvent(false);
        private readonly IScreenPreviewRenderer _previewRenderer;
        /// <summary>
        /// The number of background saves started and not yet finished.
        /// </summary>
        private int _awaitingTasks;
        private ILogger _logger;

        /// <summary>
        /// Renders against the application's main form when no parent control is given.
        /// </summary>
        public PreviewGenerationService(IImageStore imageStore, DiagramStore diagramStore, IOutputService outputService,
                                        IScreenPreviewRenderer previewRenderer)
            : this(MainForm.Instance, imageStore, diagramStore, outputService, previewRenderer)
        {
        }

        public PreviewGenerationService(Control parentControl, IImageStore imageStore, DiagramStore diagramStore, IOutputService outputService,
                                        IScreenPreviewRenderer previewRenderer)
        {
            if (parentControl == null)
                throw new ArgumentNullException("parentControl");
            if (imageStore == null)
                throw new ArgumentNullException("imageStore");
            if (diagramStore == null)
                throw new ArgumentNullException("diagramStore");
            if (outputService == null)
                throw new ArgumentNullException("outputService");
            if (previewRenderer == null)
                throw new ArgumentNullException("previewRenderer");

            _parentControl = parentControl;
            _imageStore = imageStore;
            _diagramStore = diagramStore;
            _outputService = outputService;
            _previewRenderer = previewRenderer;
        }

        #region IPreviewGenerationService Members

        /// <summary>
        /// The getter falls back to NullLogger, so the log calls below never need a null check.
        /// </summary>
        public ILogger Logger
        {
            get
            {
                if (_logger == null)
                    _logger = NullLogger.Instance;
                return _logger;
            }
            set { _logger = value; }
        }

        /// <summary>
        /// Without an interactive session nothing is rendered. A warning is logged and the method
        /// returns without any save.
        /// </summary>
        public void UpdatePreviewImage(Screen screen)
        {
            if (!EnvironmentDetails.IsUserInteractive)
            {
                if (Logger.IsWarnEnabled)
                    Logger.WarnFormat("Can not render preview image for Screen: {0} (#{1}), not currently executing in a UserInteractive environment.",
                        screen.Name, screen.Id);
                return;
            }

            Image image = GeneratePreview(screen);
            UpdatePreviewImage(screen, image);
        }

        public void QueueUpdatePreviewImage(Screen screen)
        {
            if (!EnvironmentDetails.IsUserInteractive)
            {
                if (Logger.IsWarnEnabled)
                    Logger.WarnFormat("Can not render preview image for Screen: {0} (#{1}), not currently executing in a UserInteractive environment.",
                        screen.Name, screen.Id);
                return;
            }

            // The image is produced before the thread starts, so only the storing runs in the
            // background. The task is counted before the thread starts, so a WaitUntilIdle call
            // made right after this returns will wait for it.
            Image image = GeneratePreview(screen);
            QueueTask();

            ThreadStart backgroundTask = delegate
                                         {
                                             try
                                             {
                                                 // Errors from the save are reported to the output
                                                 // window and the log rather than escaping the
                                                 // thread. The outer finally decrements the count
                                                 // even if the reporting throws.
                                                 try
                                                 {
                                                     UpdatePreviewImage(screen, image);
                                                 }
                                                 catch (Exception ex)
                                                 {
                                                     _outputService.Write(
                                                         string.Format("Update of preview image for screen artifact #{0} failed, with exception: {1}",
                                                                       screen.Id, ex.Message));
                                                     Logger.Error("Exception occured during generation of preview", ex);
                                                 }
                                             }
                                             finally
                                             {
                                                 DequeueTask();
                                             }
                                         };
            var backgroundThread = new Thread(backgroundTask);
            backgroundThread.Start();
        }

        public void WaitUntilIdle()
        {
            if (!EnvironmentDetails.IsUserInteractive)
            {
                return;
            }

            // A zero count returns at once, so the unsignalled initial event does not block.
            lock (_lockObject)
            {
                if (_awaitingTasks <= 0)
                    return;
            }

            // Polls every 20 ms and pumps messages between polls, so the UI keeps handling
            // messages while background saves finish.
            while (!_resetEvent.WaitOne(20, false))
            {
                Application.DoEvents();
            }
        }

        #endregion

        #region IStartable Members

        public void Start()
        {
            Screen.Added += Screen_UpdatePreviewImage;
            Screen.Updated += Screen_UpdatePreviewImage;
            Screen.Renamed += Screen_Renamed;
        }

        /// <summary>
        /// Unsubscribes first so that no new saves are queued, then waits for the ones already
        /// running.
        /// </summary>
        public void Stop()
        {
            Screen.Added -= Screen_UpdatePreviewImage;
            Screen.Updated -= Screen_UpdatePreviewImage;
            Screen.Renamed -= Screen_Renamed;
            WaitUntilIdle();
        }

        #endregion

        /// <summary>
        /// Only the 0→1 step resets the event. Example: two queued tasks give a count of 2 with the
        /// event reset. The first to finish leaves 1 and the event stays reset. The second leaves 0
        /// and sets it.
        /// </summary>
        private void QueueTask()
        {
            lock (_lockObject)
            {
                if (_awaitingTasks <= 0)
                    _resetEvent.Reset();
                _awaitingTasks++;
            }
        }

        private void DequeueTask()
        {
            lock (_lockObject)
            {
                _awaitingTasks--;
                if (_awaitingTasks <= 0)
                    _resetEvent.Set();
            }
        }

        /// <summary>
        /// The old name is passed along so the diagram store can update the diagram that had that
        /// name.
        /// </summary>
        private void Screen_Renamed(object sender, RenameEventArgs<Screen> e)
        {
            _diagramStore.UpdateDiagramName(e.Item, e.OldName);
        }

        private void Screen_UpdatePreviewImage(object sender, EventArgs<Screen> e)
        {
            QueueUpdatePreviewImage(e.Item);
        }

        private Image GeneratePreview(Screen screen)
        {
            _outputService.Write(string.Format("Generating preview image for screen artifact #{0}...", screen.Id));
            return _previewRenderer.RenderScreen(_parentControl, screen);
        }

        /// <summary>
        /// Both writes run inside one unit of work. The image record must be saved first because
        /// the diagram update reads its ImageId.
        /// </summary>
        private void UpdatePreviewImage(Screen screen, Image image)
        {
            using (UnitOfWork.Start())
            {
                ProjectImage projectImage = UpdateImageRecord(screen, image);
                UpdateDiagramRecord(screen, projectImage);
            }
        }

        private ProjectImage UpdateImageRecord(Screen screen, Image image)
        {
            // One file per screen, for example "preview-42.png" for screen 42. A later render
            // finds this record again and overwrites its image, so no new one is created.
            string imageFilename = string.Format("preview-{0}.png", screen.Id);
            ProjectImage projectImage = _imageStore.FindImage(imageFilename);
            if (projectImage == null)
            {
                projectImage = new ProjectImage();
                projectImage.Name = imageFilename;
                projectImage.Type = "Bitmap";
            }

            projectImage.Image = image;
            _imageStore.SaveImage(projectImage);
            _outputService.Write(string.Format("Update of preview image for screen artifact #{0} is complete.", screen.Id));
            return projectImage;
        }

        private void UpdateDiagramRecord(Screen screen, ProjectImage projectImage)
        {
            _outputService.Write("Updating \"{0}\" diagram with new preview image...", screen.Name);
            // ImageId.Value throws InvalidOperationException if the saved image has no id.
            _diagramStore.UpdateDiagramForScreen(screen, projectImage.ImageId.Value,
                                                 projectImage.Image.Width,
                                                 projectImage.Image.Height);
            _outputService.Write("Update for \"{0}\" diagram is complete.", screen.Name);
        }
    }
}
