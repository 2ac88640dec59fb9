using System;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using JALMENIA.ScreenArchitect.Addin;

namespace HostExample
{
    /// <summary>
    /// Plays the host: opens the repository named by the first argument in the host stand-in and
    /// calls the add-in as the host does. With --wait it serves the add-in's calls until Enter
    /// is pressed before the project is closed, so the designer can be used.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var repository = new EA.Repository();
            if (!repository.OpenFile(args[0]))
            {
                Console.WriteLine(repository.GetLastError());
                return;
            }
            var host = new ScreenArchitectPrototypeHost();
            Console.WriteLine("EA_Connect: \"{0}\"", host.EA_Connect(repository));
            PrintMenu(host, repository, "MainMenu", "");
            host.EA_FileOpen(repository);
            PrintMenu(host, repository, "MainMenu", "");
            if (IsEnabled(host, repository, "MainMenu", "-&Screen Architect", "&Launch Screen Architect"))
            {
                UseDesigner(host, repository);
            }
            else
            {
                // The add-in closes the project itself when its password prompt is cancelled.
                Console.WriteLine("The add-in closed the project");
            }

            if (Array.IndexOf(args, "--wait") >= 0)
            {
                Console.WriteLine("Press Enter to close the project");
                // The host's thread goes on serving the add-in's calls (a message loop) until Enter is pressed.
                var loop = new Control();
                loop.CreateControl();
                new Thread(() =>
                {
                    Console.ReadLine();
                    loop.BeginInvoke(new MethodInvoker(Application.ExitThread));
                }) { IsBackground = true }.Start();
                Application.Run();
            }
            host.EA_FileClose(repository);
            host.EA_Disconnect();
            Console.WriteLine("EA_FileClose, EA_Disconnect");
        }

        private static void UseDesigner(ScreenArchitectPrototypeHost host, EA.Repository repository)
        {
            Click(host, repository, "MainMenu", "&About");
            Click(host, repository, "MainMenu", "&Launch Screen Architect");

            // Screens go into a package below the root model, as a user of the host would make one.
            var model = (EA.Package)repository.Models.GetAt(0);
            var package = (EA.Package)model.Packages.GetByName("Screens");
            if (package == null)
            {
                package = (EA.Package)model.Packages.AddNew("Screens", "Package");
                package.Update();
            }
            repository.SetTreeSelection(package);
            PrintMenu(host, repository, "TreeView", "");
            Click(host, repository, "TreeView", "&New Screen");

            var screens = new XmlDocument();
            screens.LoadXml(repository.SQLQuery("SELECT ea_guid FROM t_object WHERE stereotype = 'ScreenArchitect.Screen'"));
            XmlNode guid = screens.SelectSingleNode("//ea_guid");
            if (guid == null)
            {
                Console.WriteLine("No screen element in the repository");
            }
            else
            {
                repository.SetTreeSelection(repository.GetElementByGuid(guid.InnerText));
                PrintMenu(host, repository, "TreeView", "");
                Click(host, repository, "TreeView", "&Design Screen");
                Console.WriteLine("EA_OnContextItemDoubleClicked {0}: {1}", guid.InnerText,
                    host.EA_OnContextItemDoubleClicked(repository, guid.InnerText, EA.ObjectType.otElement));
            }
        }

        private static bool IsEnabled(ScreenArchitectPrototypeHost host, EA.Repository repository, string location, string parent, string item)
        {
            bool enabled = false, isChecked = false;
            host.EA_GetMenuState(repository, location, parent, item, ref enabled, ref isChecked);
            return enabled;
        }

        private static void PrintMenu(ScreenArchitectPrototypeHost host, EA.Repository repository, string location, string parent)
        {
            foreach (string item in (string[])host.EA_GetMenuItems(repository, location, parent))
            {
                Console.WriteLine("{0} {1} > {2}: {3}", location, parent, item, IsEnabled(host, repository, location, parent, item) ? "enabled" : "disabled");
                if (item.StartsWith("-"))
                {
                    PrintMenu(host, repository, location, item);
                }
            }
        }

        private static void Click(ScreenArchitectPrototypeHost host, EA.Repository repository, string location, string item)
        {
            Console.WriteLine("EA_MenuClick {0} > {1}", location, item);
            host.EA_MenuClick(repository, location, "-&Screen Architect", item);
        }
    }
}
