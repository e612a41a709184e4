using System.Resources;

namespace ZenlaLix.Controls
{
    /// <summary>
    /// The dialogs' button: caption and tooltip from "Button.&lt;name&gt;.Text" and ".Help".
    /// </summary>
    public class TButtonX : TButtonOld
    {
        public TButtonX(ResourceManager rm, string name)
            : base(rm, name)
        {
        }
    }
}
