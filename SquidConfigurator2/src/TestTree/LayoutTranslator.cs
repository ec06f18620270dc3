/*
 * Maps tree layout kinds and flow directions to the Russian names shown to the user, and back.
 * Each enum has one dictionary: the ToRus methods index it directly, and the reverse methods
 * search its values for an exact match. The diagram and map direction tables share four names, so
 * a name alone does not tell which flow enum it belongs to; the caller chooses the method by the
 * current layout.
 */
using System.Collections.Generic;
using System.Linq;
using DevComponents.Tree;

namespace TestTree
{
    /// <summary>
    /// Russian names of the tree layouts; each conversion is the inverse of its twin.
    /// </summary>
    public static class LayoutTranslator
    {
        private static readonly Dictionary<eNodeLayout, string> names = new Dictionary<eNodeLayout, string>
        {
            { eNodeLayout.MapLayout, "Карта" },
            { eNodeLayout.DiagramLayout, "Диаграмма" }
        };

        public static string ConvertToRus(eNodeLayout layout)
        {
            // An enum value that is not in the table throws KeyNotFoundException.
            return names[layout];
        }

        public static eNodeLayout ConvertToNodeLayout(string name)
        {
            // Linear, case-sensitive search over the names. "Карта" gives MapLayout, and an
            // unknown name makes First throw InvalidOperationException.
            return names.First(x => x.Value == name).Key;
        }
    }

    /// <summary>
    /// Russian names of the layout directions; each conversion is the inverse of its twin.
    /// </summary>
    public static class LayoutTypeTranslator
    {
        private static readonly Dictionary<eDiagramFlow, string> diagramNames = new Dictionary<eDiagramFlow, string>
        {
            { eDiagramFlow.TopToBottom, "Сверху вниз" },
            { eDiagramFlow.BottomToTop, "Снизу вверх" },
            { eDiagramFlow.LeftToRight, "Слева направо" },
            { eDiagramFlow.RightToLeft, "Справа налево" }
        };

        /// <summary>
        /// Spread exists only for the map flow, so this table has five entries against four in
        /// diagramNames.
        /// </summary>
        private static readonly Dictionary<eMapFlow, string> mapNames = new Dictionary<eMapFlow, string>
        {
            { eMapFlow.Spread, "Равномерно" },
            { eMapFlow.TopToBottom, "Сверху вниз" },
            { eMapFlow.BottomToTop, "Снизу вверх" },
            { eMapFlow.LeftToRight, "Слева направо" },
            { eMapFlow.RightToLeft, "Справа налево" }
        };

        public static string ConvertDiagramLayoutToRus(eDiagramFlow flow)
        {
            return diagramNames[flow];
        }

        public static eDiagramFlow ConvertToDiagramLayout(string name)
        {
            return diagramNames.First(x => x.Value == name).Key;
        }

        public static string ConvertMapLayoutToRus(eMapFlow flow)
        {
            return mapNames[flow];
        }

        public static eMapFlow ConvertToMapLayout(string name)
        {
            // Names are unique within each table, so First finds the single match. "Сверху вниз"
            // gives eMapFlow.TopToBottom here and eDiagramFlow.TopToBottom in
            // ConvertToDiagramLayout.
            return mapNames.First(x => x.Value == name).Key;
        }
    }
}
