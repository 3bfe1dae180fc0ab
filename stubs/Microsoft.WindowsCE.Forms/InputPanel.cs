// Stand-in for Microsoft.WindowsCE.Forms.InputPanel (.NET Compact Framework): the soft input panel (SIP).
// There is no SIP here; the programs bring their own on-screen keyboard.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    /// <summary>
    /// The device's soft input panel.
    /// </summary>
    public class InputPanel : Component
    {
        /// <summary>
        /// Creates the input panel and adds it to <paramref name="container"/>.
        /// </summary>
        public InputPanel(IContainer container)
        {
            container.Add(this);
        }
    }
}
