using System.Windows.Forms;
using DevComponents.Tree;

namespace SquidConfigurator2.Layout
{
    /// <summary>
    /// Tree layout: fills the list of directions and applies the chosen one.
    /// </summary>
    public interface LayoutStrategy
    {
        void ChangeLayout(ToolStripComboBox comboLayout, ToolStripComboBox comboLayoutType, TreeGX treeGX1);

        void ChangeLayoutType(ToolStripComboBox comboLayout, ToolStripComboBox comboLayoutType, TreeGX treeGX1);
    }
}
