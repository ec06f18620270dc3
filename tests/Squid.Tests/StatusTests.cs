/*
 * Checks a grid mediator that keeps name, number and icon rows in a DataGridView, and a service
 * manager bound to a service name that is not installed, which must ignore every control call.
 */
using System.Drawing;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using ClientsStatus;
using SquidServiceManager;
using Xunit;

namespace Squid.Tests
{
    public class StatusTests
    {
        [Fact]
        public void GridMediatorAddsUpdatesAndDeletes()
        {
            var grid = new DataGridView();
            grid.Columns.Add("name", "name");
            grid.Columns.Add("number", "number");
            grid.Columns.Add(new DataGridViewImageColumn());
            var mediator = new GridMediator(grid);
            mediator.AddRow("a", "1", true);
            mediator.AddRow("b", "1", true);
            // A duplicate name and number pair is added as its own row, so the grid holds three
            // rows.
            mediator.AddRow("a", "1", false);

            var rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
            var before = rows.Select(r => r.Cells[2].Value).ToList();
            Assert.All(before, v => Assert.IsType<Icon>(v));
            mediator.UpdateRow("2", false);
            // No row has number 2, so every icon cell must still hold the same objects as before.
            Assert.Equal(before, rows.Select(r => r.Cells[2].Value));
            mediator.UpdateRow("1", false);
            Assert.All(rows, r => Assert.DoesNotContain(r.Cells[2].Value, before));

            // Only the first of the two a/1 rows is removed, and the unknown c/1 pair removes
            // nothing, leaving b then a.
            mediator.DeleteRow("a", "1");
            mediator.DeleteRow("c", "1");
            Assert.Equal(new[] { "b", "a" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value));
        }

        [Fact]
        public void UnreachableServiceChangesNothing()
        {
            var manager = new ServiceManager("NoSuchSquidService");
            int events = 0;
            // Counts ServiceStateChanged raises, which must stay at zero through all three calls.
            manager.ServiceStateChanged += (s, e) => events++;
            manager.Run();
            manager.Pause();
            manager.Stop();
            Assert.Equal(ServiceManager.ServiceManagerState.UnAvailable, manager.State);
            Assert.Equal(ServiceControllerStatus.ContinuePending, manager.Status);
            Assert.Equal(0, events);
        }
    }
}
