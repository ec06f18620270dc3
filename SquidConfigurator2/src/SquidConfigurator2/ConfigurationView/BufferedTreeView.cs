using System.Windows.Forms;

namespace SquidConfigurator2.ConfigurationView
{
    /// <summary>
    /// Double-buffered device tree (no flicker on repaint).
    /// </summary>
    public class BufferedTreeView : TreeView
    {
        public BufferedTreeView()
        {
            DoubleBuffered = true;
        }
    }
}
