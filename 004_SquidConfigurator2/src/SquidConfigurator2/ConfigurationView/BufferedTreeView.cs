using System.Windows.Forms;

namespace SquidConfigurator2.ConfigurationView
{
    /// <summary>
    /// Дерево устройств с двойной буферизацией (без мерцания при перерисовке).
    /// </summary>
    public class BufferedTreeView : TreeView
    {
        public BufferedTreeView()
        {
            DoubleBuffered = true;
        }
    }
}
