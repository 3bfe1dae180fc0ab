using System.Windows.Forms;

namespace Velviza.FRS.Mobile.Controls
{
    /// <summary>
    /// The Traits tab of CollectDataScreen: the members that screen calls. The trait list itself
    /// (005's MapTraitsLogic) is not here yet; until it is, nothing is changed, so Dirty stays false.
    /// </summary>
    public class MapTraits : UserControl
    {
        public bool Dirty { get; private set; }

        public int SelectedTraitCount { get; private set; }

        public void LoadTraits()
        {
        }

        public void LoadUserInterface(RescoTemplateOrientation orientation)
        {
        }

        public void ApplySettings()
        {
            Dirty = false;
        }

        public void MapTraits_KeyDown(object sender, KeyEventArgs e)
        {
        }

        public void MapTraits_KeyUp(object sender, KeyEventArgs e)
        {
        }
    }
}
