using System.Reflection;
using System.Resources;

namespace Obbera.Base
{
    /// <summary>
    /// The program's own texts, read as localize[key]: the resources named &lt;Program&gt;.&lt;Program&gt;Resources
    /// in the program's assembly (VelleRex.VelleRexResources for VelleRex).
    /// </summary>
    public class LocalizeHelper
    {
        public readonly LocalizedTexts localize;

        public LocalizeHelper()
        {
            Assembly program = Assembly.GetEntryAssembly();
            string name = program.GetName().Name;
            localize = new LocalizedTexts(new ResourceManager(name + "." + name + "Resources", program));
        }
    }

    /// <summary>
    /// Texts of one resource manager by key; a missing key gives the key itself.
    /// </summary>
    public class LocalizedTexts
    {
        private readonly ResourceManager resourceManager;

        public LocalizedTexts(ResourceManager resourceManager)
        {
            this.resourceManager = resourceManager;
        }

        public string this[string key]
        {
            get { return Localize.GetText(resourceManager, key); }
        }
    }
}
