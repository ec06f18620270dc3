/*
 * Draws the history of the first checked database in a ZedGraph control, one curve per checked tag
 * over record times. OnItemCheck schedules Update, which derives the configuration and data paths
 * from the database name and loads both. Update refills the tag list only when the database
 * changes, then rebuilds every curve. With nothing checked, it clears the tags and TagSet instead.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZedGraph;

namespace SquidConfigurator2
{
    /// <summary>
    /// History graph of the checked database: one curve over time per checked tag.
    /// </summary>
    class GraphManager
    {
        /// <summary>
        /// Curves take their colors by tag index, cycling: tag 7 gets 7 % 6 = 1, which is red.
        /// </summary>
        private static readonly Color[] colors = { Color.Blue, Color.Red, Color.Green, Color.Orange, Color.Purple, Color.Brown };
        private readonly ListView databases;
        private readonly CheckedListBox tags;
        private readonly ZedGraphControl graph;
        private string database;

        public GraphManager(ListView databases, CheckedListBox tags, ZedGraphControl graph)
        {
            this.databases = databases;
            this.tags = tags;
            this.graph = graph;
        }

        /// <summary>
        /// Tag configuration of the checked database, null while none is checked.
        /// </summary>
        public ChanelBase TagSet { get; private set; }

        public string ConfigFilename { get; private set; }

        public string DataFilename { get; private set; }

        /// <summary>
        /// The check is not yet made during ItemCheck, so the graph is built after it.
        /// </summary>
        public void OnItemCheck()
        {
            if (graph.IsHandleCreated)
            {
                // Runs Update after the current event returns, when the check state is final;
                // BeginInvoke needs a window handle, so before one exists Update runs directly.
                graph.BeginInvoke(new MethodInvoker(Update));
            }
            else
            {
                Update();
            }
        }

        private void Update()
        {
            var pane = graph.GraphPane;
            pane.CurveList.Clear();
            if (databases.CheckedItems.Count == 0)
            {
                TagSet = null;
                database = null;
                tags.Items.Clear();
                graph.Invalidate();
                return;
            }
            string name = databases.CheckedItems[0].Text;
            // Папки баз те же, что у DataBaseManager: Data\<имя> рядом с программой.
            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Data\\" + name;
            ConfigFilename = folder + "\\configuration.tag";
            DataFilename = folder + "\\data.db";
            var tagSet = new ChanelBase();
            tagSet.Load(ConfigFilename);
            TagSet = tagSet;
            // The list is refilled only for a new database, so the user's tag checks survive
            // rebuilds of the same one.
            if (name != database)
            {
                database = name;
                tags.Items.Clear();
                tags.Items.AddRange(tagSet._chanelList.Select(c => (object)c.mTitle).ToArray());
            }

            var history = new HistoryDataWrapper();
            history.Load(DataFilename, ConfigFilename);
            double[] times = history.GetTimes().Select(t => (double)new XDate(t)).ToArray();
            pane.XAxis.Type = AxisType.Date;
            // Position i in the tag list, which follows the channel list order, is also used as
            // the value index into each history record.
            foreach (int i in tags.CheckedIndices)
            {
                pane.AddCurve(tags.Items[i].ToString(), times, history.GetItemData(i).Select(v => (double)v).ToArray(),
                    colors[i % colors.Length], SymbolType.None);
            }
            // Recomputes the axis ranges for the new curves before the redraw.
            graph.AxisChange();
            graph.Invalidate();
        }
    }
}
