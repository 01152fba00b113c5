/*
 * Drives MainForm against a fresh temporary folder holding one subfolder and six files, then
 * checks the window layout, lazy tree loading, list filling, header sorting, F5-style refresh,
 * icon choice, type lookup and the column sorter. xUnit builds a new instance per test, so each
 * test gets its own folder and form, and Dispose removes both. Tree tests walk from the first root
 * node down through LoadNode, as expanding would.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Net98Explore;
using Xunit;

public class ExplorerTests : IDisposable
{
    /// <summary>
    /// The GUID suffix keeps parallel or leftover runs from sharing a folder.
    /// </summary>
    readonly String dir = Path.Combine(Path.GetTempPath(), "explorer-" + Guid.NewGuid().ToString("N"));
    readonly MainForm form = new MainForm();

    public ExplorerTests()
    {
        Directory.CreateDirectory(Path.Combine(dir, "sub"));
        File.WriteAllText(Path.Combine(dir, "ten.txt"), "0123456789");
        File.WriteAllText(Path.Combine(dir, "nine.txt"), "012345678");
        // With the two text files, that makes six files; their one-byte size puts them between the
        // folder and the text files when sorting by Size.
        foreach (String name in new[] { "a.rtf", "run.exe", "b.log", "noext" }) { File.WriteAllText(Path.Combine(dir, name), "x"); }
        // As in the running program: the list sorts and the tree selects only once they have handles.
        form.Show();
    }

    /// <summary>
    /// The recursive delete also removes folders and files that individual tests add.
    /// </summary>
    public void Dispose() { form.Dispose(); Directory.Delete(dir, true); }

    // Walks from the root "/" down to the folder, loading each node as expanding it would.
    NodePath Open(String path)
    {
        NodePath node = (NodePath)form.Folders.Nodes[0];
        // For example "/tmp/explorer-x" splits to "tmp" and "explorer-x"; each node is loaded
        // before its children are searched, because an unloaded node holds only a placeholder.
        foreach (String part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) {
            form.LoadNode(node);
            node = node.Nodes.Cast<NodePath>().Single(n => n.Text == part);
        }
        return node;
    }

    ListViewPath Item(String name) { return form.Files.Items.Cast<ListViewPath>().Single(i => i.Text == name); }

    String[] Names() { return form.Files.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }

    [Fact]
    public void WindowHasTreeAndDetailsListSharingSevenIcons()
    {
        Assert.Equal(DockStyle.Left, form.Folders.Dock);
        Assert.Equal(DockStyle.Fill, form.Files.Dock);
        Assert.Equal(View.Details, form.Files.View);
        Assert.Equal(new[] { "Name", "Size", "Type", "Modified" }, form.Files.Columns.Cast<ColumnHeader>().Select(c => c.Text));
        Assert.Equal(7, form.Folders.ImageList.Images.Count);
        Assert.Same(form.Folders.ImageList, form.Files.SmallImageList);
    }

    [Fact]
    public void TreeLoadsSubfoldersOnce()
    {
        NodePath root = (NodePath)form.Folders.Nodes[0];
        Assert.Equal("/", root.GetPath());
        Assert.Equal(5, root.ImageIndex);
        Assert.Equal(5, root.SelectedImageIndex);
        // Before loading, the root's only child is the blank placeholder added by Unloaded.
        Assert.Single(root.Nodes);

        NodePath folder = Open(dir);
        form.LoadNode(folder);
        Assert.True(folder.IsPopulated());
        NodePath sub = folder.Nodes.Cast<NodePath>().Single();
        Assert.Equal(Path.Combine(dir, "sub"), sub.GetPath());
        Assert.Equal(4, sub.ImageIndex);
        // A freshly loaded child gets its own placeholder, so it stays expandable.
        Assert.Single(sub.Nodes);

        Directory.CreateDirectory(Path.Combine(dir, "later"));
        // A populated node returns early, so "later" is not picked up and the node keeps only
        // "sub".
        form.LoadNode(folder);
        Assert.Single(folder.Nodes);
    }

    [Fact]
    public void SelectingFolderListsItsEntries()
    {
        form.Folders.SelectedNode = Open(dir);
        // One folder plus six files.
        Assert.Equal(7, form.Files.Items.Count);
        Assert.Equal(new[] { "", "File Folder", "" }, Item("sub").SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text));
        Assert.Equal(4, Item("sub").ImageIndex);
        ListViewPath ten = Item("ten.txt");
        Assert.Equal(6, ten.ImageIndex);
        Assert.Equal("10", ten.SubItems[1].Text);
        Assert.Equal("Text file", ten.SubItems[2].Text);
        Assert.Equal(File.GetLastWriteTime(Path.Combine(dir, "ten.txt")).ToString(), ten.SubItems[3].Text);
        Assert.Equal(".log File", Item("b.log").SubItems[2].Text);
    }

    [Fact]
    public void HeaderClicksSortAscendingThenDescending()
    {
        form.FillList(dir);
        form.SortBy(1);
        // Ascending by size: the folder first, then the four one-byte files, then nine.txt (9) and
        // ten.txt (10) last.
        Assert.Equal(new[] { "sub", "nine.txt", "ten.txt" }, new[] { Names()[0], Names()[5], Names()[6] });
        form.SortBy(1);
        // A second click on the same header reverses the order, so the folder ends up last.
        Assert.Equal(new[] { "ten.txt", "nine.txt", "sub" }, new[] { Names()[0], Names()[1], Names()[6] });
        form.SortBy(1);
        // A third click flips back to ascending.
        Assert.Equal("ten.txt", Names()[6]);
        form.SortBy(0);
        Assert.Equal(new[] { "a.rtf", "b.log", "nine.txt", "noext", "run.exe", "sub", "ten.txt" }, Names());
        // A listed file deleted before the sort counts as empty.
        File.Delete(Path.Combine(dir, "ten.txt"));
        form.SortBy(1);
        // The list still shows "10" for ten.txt, so the sort cannot rely on that text to put it
        // second.
        Assert.Equal(new[] { "sub", "ten.txt" }, Names().Take(2));
    }

    [Fact]
    public void RefreshReloadsSelectedFolderOnly()
    {
        // Nothing is selected yet, so RefreshSelected returns without filling the list.
        form.RefreshSelected();
        Assert.Empty(form.Files.Items);

        NodePath folder = Open(dir);
        form.LoadNode(folder);
        form.Folders.SelectedNode = folder;
        Directory.CreateDirectory(Path.Combine(dir, "later"));
        Directory.Delete(Path.Combine(dir, "sub"));
        form.RefreshSelected();
        // Refresh clears the loaded state, so LoadNode rebuilds the children from disk, dropping
        // "sub".
        Assert.Equal(new[] { "later" }, folder.Nodes.Cast<NodePath>().Select(n => n.Text));
        Assert.Contains("later", Names());
        Assert.DoesNotContain("sub", Names());
    }

    [Fact]
    public void SetPathPicksIcon()
    {
        // A folder named like a text file must still get the folder icon 4, and "UP.TXT" must get
        // the text icon despite its upper-case extension.
        Directory.CreateDirectory(Path.Combine(dir, "folder.txt"));
        File.WriteAllText(Path.Combine(dir, "UP.TXT"), "");
        File.WriteAllText(Path.Combine(dir, "go.bat"), "");
        form.FillList(dir);
        Assert.Equal(4, Item("folder.txt").ImageIndex);
        Assert.Equal(6, Item("UP.TXT").ImageIndex);
        Assert.Equal(3, Item("go.bat").ImageIndex);
        Assert.Equal(0, Item("b.log").ImageIndex);
        Assert.Equal(0, Item("noext").ImageIndex);

        ListViewPath special = new ListViewPath("sub");
        special.SetSpecialIcon(5);
        // The special icon is set before the path and is expected to win over the folder icon.
        special.SetPath(Path.Combine(dir, "sub"));
        Assert.Equal(5, special.ImageIndex);
    }

    [Fact]
    public void GetTypeMatchesExactlyElseFallsBack()
    {
        Assert.Equal("Text file", ListViewPath.GetType(".txt"));
        Assert.Equal("Executable file", ListViewPath.GetType(".exe"));
        // Type lookup is case-sensitive, falling back to the extension plus " File".
        Assert.Equal(".TXT File", ListViewPath.GetType(".TXT"));
    }

    [Fact]
    public void SorterComparesEachColumnByItsRule()
    {
        File.WriteAllText(Path.Combine(dir, "B.LOG"), "x");
        File.WriteAllText(Path.Combine(dir, "c.TXT"), "x");
        form.FillList(dir);
        ListViewColumnSorter sorter = (ListViewColumnSorter)form.Files.ListViewItemSorter;
        sorter.Order = SortOrder.Ascending;
        // Math.Sign reduces any comparer result to -1, 0 or 1 so the asserts do not depend on
        // magnitudes.
        Func<int, String, String, int> compare = (column, x, y) => { sorter.SortColumn = column; return Math.Sign(sorter.Compare(Item(x), Item(y))); };

        Assert.Equal(-1, compare(1, "nine.txt", "ten.txt"));
        Assert.Equal(-1, compare(1, "sub", "noext"));
        Assert.Equal(-1, compare(3, "sub", "noext"));
        // Names are expected to compare without regard to case.
        Assert.Equal(0, compare(0, "b.log", "B.LOG"));
        // Expected to tie even though GetType returns different text for ".txt" and ".TXT".
        Assert.Equal(0, compare(2, "ten.txt", "c.TXT"));
        // Column 4 is past the four columns and is expected to tie.
        Assert.Equal(0, compare(4, "a.rtf", "ten.txt"));
        sorter.Order = SortOrder.Descending;
        Assert.Equal(1, compare(1, "nine.txt", "ten.txt"));
        sorter.Order = SortOrder.None;
        // With no sort order every comparison is expected to tie.
        Assert.Equal(0, compare(1, "nine.txt", "ten.txt"));
    }
}
