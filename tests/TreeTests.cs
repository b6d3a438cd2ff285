/*
 * Writes one where-used record to disk, points a MainForm at it and drives the form's non-public
 * handlers through reflection. The test expects expanding the record to list its detail keys in
 * the order Amount, Name, No., and selecting a line that lies in no record to return without an
 * exception.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App;
using App.Text;
using Models;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The where-used tree of the program's window, built and used through its own handlers.
    /// </summary>
    public class TreeTests : TempFolder
    {
        /// <summary>
        /// A misspelt name makes GetMethod return null, so the Invoke fails with a
        /// NullReferenceException rather than a clear message.
        /// </summary>
        private static object Call(MainForm form, string name, params object[] arguments)
        {
            return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, arguments);
        }

        private static object Field(MainForm form, string name)
        {
            return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void AnExpandedRecordShowsEachDetailAndALineInNoRecordSelectsNothing()
        {
            WhereUsedSet set = new WhereUsedSet();
            Project details = set.Add("Table", 18, "Customer", "table 18", "  field", "end").Details;
            details.Tags.Add(new Detail { Key = "No.", Size = 0, Value = "Code", Line = 2 });
            details.Tags.Add(new Detail { Key = "Name", Size = 30, Value = "Text", Line = 1 });
            details.Tags.Add(new Detail { Key = "Amount", Size = 0, Value = "Decimal", Line = 1 });
            details.Sections.Add(new Section { Index = 1, Name = "OnInsert", Line = 9 });
            set.Write(PathOf("v1"));

            using (MainForm form = new MainForm())
            {
                // As LoadWhereUsed does, but for the summary page, which waits for an HTML engine.
                form.WhereUsedPath = PathOf("v1") + StringTable.GetText36();
                ((ObjectIndex)Field(form, "objectIndex")).BasePath = form.WhereUsedPath;
                // The tree is read right after this call, so the test relies on it to fill
                // detailsTree from the path set just above.
                Call(form, "CheckWhereUsedFile");
                TreeView tree = (TreeView)Field(form, "detailsTree");
                TreeNode record = tree.Nodes[0].Nodes[0];
                // Calling the handler directly stands in for the TreeView raising BeforeExpand on
                // the record node.
                Call(form, "OnBeforeExpand", tree, new TreeViewCancelEventArgs(record, false, TreeViewAction.Expand));

                Assert.Equal(new[] { "Amount", "Name", "No." }, record.Nodes[0].Nodes.Cast<TreeNode>().Select(node => (node.Tag as Detail)?.Key));
                Call(form, "OnAfterSelect", tree, new TreeViewEventArgs(record.Nodes[1].Nodes[0]));
            }
        }
    }
}
