/*
 * Implements LayoutStrategy for the map layout of a TreeGX in the same way as the diagram
 * strategy. ChangeLayout converts the layout combo's text to an eNodeLayout and applies it,
 * recalculating only on change. For the map layout it lists five map flows, including Spread, in
 * the type combo and selects the tree's current MapLayoutFlow. ChangeLayoutType converts the
 * chosen text back through ConvertToMapLayout, then applies it, recalculates and repaints only
 * when the flow differs.
 */
using DevComponents.Tree;
using System.Windows.Forms;
using TestTree;

namespace SquidConfigurator2.Layout
{
    internal class MapLayout : LayoutStrategy
    {
        public void ChangeLayout(ToolStripComboBox comboLayout, ToolStripComboBox comboLayoutType, TreeGX treeGX1)
        {
            comboLayoutType.Items.Clear();
            if (comboLayout.SelectedItem == null)
            {
                return;
            }
            eNodeLayout nodeLayout = LayoutTranslator.ConvertToNodeLayout(comboLayout.SelectedItem.ToString());
            if (treeGX1.LayoutType != nodeLayout)
            {
                treeGX1.LayoutType = nodeLayout;
                treeGX1.RecalcLayout();
            }
            if (nodeLayout == eNodeLayout.MapLayout)
            {
                comboLayoutType.Items.Clear();
                comboLayoutType.Items.Add(LayoutTypeTranslator.ConvertMapLayoutToRus(eMapFlow.BottomToTop));
                comboLayoutType.Items.Add(LayoutTypeTranslator.ConvertMapLayoutToRus(eMapFlow.RightToLeft));
                comboLayoutType.Items.Add(LayoutTypeTranslator.ConvertMapLayoutToRus(eMapFlow.LeftToRight));
                comboLayoutType.Items.Add(LayoutTypeTranslator.ConvertMapLayoutToRus(eMapFlow.Spread));
                comboLayoutType.Items.Add(LayoutTypeTranslator.ConvertMapLayoutToRus(eMapFlow.TopToBottom));
                comboLayoutType.SelectedItem = LayoutTypeTranslator.ConvertMapLayoutToRus(treeGX1.MapLayoutFlow);
            }
        }

        public void ChangeLayoutType(ToolStripComboBox comboLayout, ToolStripComboBox comboLayoutType, TreeGX treeGX1)
        {
            // An empty selection in either combo makes this a no-op, as after ChangeLayout has
            // cleared the type combo for another layout.
            if (comboLayoutType.SelectedItem == null || comboLayout.SelectedItem == null)
            {
                return;
            }

            // Re-checking the layout combo keeps diagram flow texts from being converted as map
            // flows while the diagram layout is active.
            if (LayoutTranslator.ConvertToNodeLayout(comboLayout.SelectedItem.ToString()) == eNodeLayout.MapLayout)
            {
                eMapFlow flow = LayoutTypeTranslator.ConvertToMapLayout(comboLayoutType.SelectedItem.ToString());
                if (treeGX1.MapLayoutFlow != flow)
                {
                    treeGX1.MapLayoutFlow = flow;
                    treeGX1.RecalcLayout();
                    treeGX1.Refresh();
                }
            }
        }
    }
}
