using System.Windows.Forms;
using DevComponents.Tree;

namespace SquidConfigurator2.Layout
{
    /// <summary>
    /// Раскладка дерева: заполняет список направлений и применяет выбранное.
    /// </summary>
    public interface LayoutStrategy
    {
        void ChangeLayout(ToolStripComboBox comboLayout, ToolStripComboBox comboLayoutType, TreeGX treeGX1);

        void ChangeLayoutType(ToolStripComboBox comboLayout, ToolStripComboBox comboLayoutType, TreeGX treeGX1);
    }
}
