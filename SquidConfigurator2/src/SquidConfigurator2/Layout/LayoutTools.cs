/*
 * Adds the map and diagram layout names to the layout combo and preselects the diagram one; items
 * are appended, so repeated calls add duplicates.
 */
using System.Windows;
using System.Windows.Forms;
using DevComponents.Tree;
using TestTree;
namespace SquidConfigurator2.Layout
{
    public class LayoutTools
    {
        public static void LoadDefaultSettings(ToolStripComboBox comboLayout, ToolStripComboBox comboLayoutType)
        {
            comboLayout.Items.Add(LayoutTranslator.ConvertToRus(eNodeLayout.MapLayout));
            comboLayout.Items.Add(LayoutTranslator.ConvertToRus(eNodeLayout.DiagramLayout));

            comboLayout.SelectedItem = LayoutTranslator.ConvertToRus(eNodeLayout.DiagramLayout);
        }
    }
}
