using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlviTec.EnterpriseArchitect.API.Session;
using Castle.MicroKernel.Registration;
using JALMENIA.Commons;
using JALMENIA.Commons.Licensing;
using JALMENIA.ScreenArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Actions;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.Core.Services;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using ScreenArchitect.Tests.Licensing;
using ScreenArchitect.Tests.Store;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;
using Component = Castle.MicroKernel.Registration.Component;
using IDockPanel = ScreenArchitect.IDockPanel;
using Timer = System.Windows.Forms.Timer;

namespace ScreenArchitect.Tests.Core
{
    public class PreviewTests
    {
        [Fact]
        public void Regenerate_diagrams_stores_the_picked_screen_with_its_controls_as_preview_on_its_diagram()
        {
            using (var project = new OpenProject(Orm.Store.Postgres))
            {
                var screen = project.NewScreen(project.NewPackage(), "Previewed");
                screen.Controls.Add(new PanelControl { Location = new Point(100, 100), Size = new Size(200, 100), BackColor = Color.Red });
                project.Container.Resolve<ScreenRepository>().Save(screen);
                var node = FilterNodes.ForScreens(project.Container.Resolve<INodeRepository>().GetAllChildren()).Single(n => n.ArtifactId == screen.Id);

                UiThread.Run(() =>
                {
                    using (var form = new Form())
                    using (var timer = new Timer { Interval = 200 })
                    {
                        var dockPanel = new DockPanel { Dock = DockStyle.Fill, DocumentStyle = DocumentStyle.DockingWindow };
                        form.Controls.Add(dockPanel);
                        form.Show();
                        var output = new OutputContent();
                        project.Container.Register(
                            Component.For<IDockPanel>().Instance(new DockPanelWrapper(dockPanel)),
                            Component.For<IProjectExplorer>().ImplementedBy<TestProjectExplorer>(),
                            Component.For<ILicensingController>().Instance(new Machine().Start(new ScriptedUiService())).IsDefault(),
                            Component.For<IPreviewGenerationService>().Instance(new PreviewGenerationService(form,
                                project.Container.Resolve<IImageStore>(), project.Container.Resolve<DiagramStore>(), output,
                                project.Container.Resolve<IScreenPreviewRenderer>())).IsDefault());
                        timer.Tick += (s, e) =>
                        {
                            foreach (var dialog in Application.OpenForms.OfType<SelectScreensDialog>().Where(f => f.Modal).ToList())
                                dialog.DialogResult = DialogResult.OK;
                        };
                        timer.Start();
                        project.Container.Resolve<ActionContainer>()[typeof(RegenerateDiagramsAction)].Invoke(
                            new Dictionary<string, object> { { RegenerateDiagramsAction.SelectedScreens, new List<ScreenNode> { node } } });
                    }
                });

                using (UnitOfWork.Start())
                {
                    var image = (Bitmap)project.Container.Resolve<IImageStore>().FindImage("preview-" + screen.Id).Image;
                    Assert.Equal(new Size(640, 480), image.Size);
                    Color panel = image.GetPixel(200, 150);
                    Assert.True(panel.R > 200 && panel.G < 60 && panel.B < 60, panel.ToString());
                    const string objects = "SELECT COUNT(*) FROM t_diagramobjects o JOIN t_diagram d ON d.diagram_id = o.diagram_id WHERE d.name = 'Previewed' AND o.objectstyle LIKE '%ImageID={0};%'";
                    Assert.Equal(1, project.Scalar(string.Format(objects, project.Container.Resolve<IImageStore>().FindImage("preview-" + screen.Id).ImageId)));
                }
            }
        }
    }
}
