using Castle.Windsor;
using Castle.Windsor.Configuration;

namespace JALMENIA.EnterpriseArchitect.Core
{
    /// <summary>
    /// The add-in's Windsor container. It remembers that it was disposed, so that a second
    /// dispose does nothing, and is filled from a configuration source after its facilities have
    /// been added.
    /// </summary>
    public class CatchContainer : WindsorContainer
    {
        public bool IsDisposed { get; private set; }

        public void InitalizeFromConfigurationSource(IConfigurationInterpreter interpreter)
        {
            interpreter.ProcessResource(interpreter.Source, Kernel.ConfigurationStore, Kernel);
            RunInstaller();
        }

        public override void Dispose()
        {
            if (!IsDisposed)
            {
                IsDisposed = true;
                base.Dispose();
            }
        }
    }
}
