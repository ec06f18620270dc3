/*
 * Implements LayoutStrategy for the diagram layout of a TreeGX, driven by two toolbar combos.
 * ChangeLayout turns the layout combo's display text into an eNodeLayout and applies it to the
 * tree, recalculating only when it differs. For the diagram layout it then fills the type combo
 * with the four diagram flows and selects the tree's current flow. ChangeLayoutType reads the
 * chosen flow text back and applies it only while the layout combo still names the diagram layout.
 */
using System.Windows.Forms;
using DevComponents.Tree;
using TestTree;

namespace SquidConfigurator2.Layout
{
    public class DiagramLayout : LayoutStrategy
    {
        public void ChangeLayout(ToolStripComboBox comboLayout, ToolStripComboBox comboLayoutType, TreeGX treeGX1)
        {
            // Clearing up front leaves the type combo empty when nothing is selected or a
            // non-diagram layout is chosen.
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
            if (nodeLayout == eNodeLayout.DiagramLayout)
            {
                comboLayoutType.Items.Clear();
                comboLayoutType.Items.Add(LayoutTypeTranslator.ConvertDiagramLayoutToRus(eDiagramFlow.TopToBottom));
                comboLayoutType.Items.Add(LayoutTypeTranslator.ConvertDiagramLayoutToRus(eDiagramFlow.LeftToRight));
                comboLayoutType.Items.Add(LayoutTypeTranslator.ConvertDiagramLayoutToRus(eDiagramFlow.RightToLeft));
                comboLayoutType.Items.Add(LayoutTypeTranslator.ConvertDiagramLayoutToRus(eDiagramFlow.BottomToTop));

                // The selection takes effect only if the translator gives the same text for the
                // current flow as for one of the items just added.
                comboLayoutType.SelectedItem = LayoutTypeTranslator.ConvertDiagramLayoutToRus(treeGX1.DiagramLayoutFlow);
            }
        }

        public void ChangeLayoutType(ToolStripComboBox comboLayout, ToolStripComboBox comboLayoutType, TreeGX treeGX1)
        {
            if (comboLayoutType.SelectedItem == null || comboLayout.SelectedItem == null)
            {
                return;
            }

            if (LayoutTranslator.ConvertToNodeLayout(comboLayout.SelectedItem.ToString()) == eNodeLayout.DiagramLayout)
            {
                eDiagramFlow flow = LayoutTypeTranslator.ConvertToDiagramLayout(comboLayoutType.SelectedItem.ToString());
                // The recalculation and repaint run only when the flow actually changes.
                if (treeGX1.DiagramLayoutFlow != flow)
                {
                    treeGX1.DiagramLayoutFlow = flow;
                    treeGX1.RecalcLayout();
                    treeGX1.Refresh();
                }
            }
        }
    }
}
