using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Net98Explore
{
    /// <summary>
    /// The explorer window: a tree of NodePath folders on the left and a ListViewPath list of the
    /// selected folder's contents filling the rest.
    /// </summary>
    public class MainForm : Form
    {
        public readonly TreeView Folders = new TreeView();
        public readonly ListView Files = new ListView();
        ListViewColumnSorter sorter = new ListViewColumnSorter();

        public MainForm()
        {
            Text = "Explorer";
            // Blank placeholders, one for each slot of ListViewPath.GetMimeTable; 4 is the folder.
            ImageList icons = new ImageList();
            for (int i = 0; i < 7; i++) { icons.Images.Add(new Bitmap(16, 16)); }

            Files.Dock = DockStyle.Fill;
            Files.View = View.Details;
            Files.SmallImageList = icons;
            foreach (String s in new String[] { "Name", "Size", "Type", "Modified" }) { Files.Columns.Add(s, 120); }
            Files.ListViewItemSorter = sorter;
            Files.ColumnClick += (o, e) => SortBy(e.Column);

            Folders.Dock = DockStyle.Left;
            Folders.Width = 250;
            Folders.ImageList = icons;
            Folders.BeforeExpand += (o, e) => LoadNode((NodePath)e.Node);
            Folders.AfterSelect += (o, e) => FillList(((NodePath)e.Node).GetPath());

            // The list is added first so that it fills what the docked tree leaves.
            Controls.Add(Files);
            Controls.Add(Folders);
            KeyPreview = true;
            KeyDown += (o, e) => { if (e.KeyCode == Keys.F5) { RefreshSelected(); } };

            foreach (String drive in Environment.GetLogicalDrives()) {
                NodePath node = new NodePath(drive);
                node.SetPath(drive);
                node.SetSpecialIcon(5);
                Folders.Nodes.Add(Unloaded(node));
            }
        }

        /// <summary>
        /// Gives the node its icon and a placeholder child, so it shows an expand box until loaded.
        /// </summary>
        NodePath Unloaded(NodePath node)
        {
            int icon = node.GetSpecialIcon() != -1 ? node.GetSpecialIcon() : 4;
            node.ImageIndex = icon;
            node.SelectedImageIndex = icon;
            node.Nodes.Add(new NodePath());
            return node;
        }

        public void LoadNode(NodePath node)
        {
            if (node.IsPopulated()) { return; }
            node.Nodes.Clear();
            foreach (String dir in Directory.GetDirectories(node.GetPath())) {
                NodePath child = new NodePath(Path.GetFileName(dir));
                child.SetPath(dir);
                node.Nodes.Add(Unloaded(child));
            }
            node.SetPopulated();
        }

        public void FillList(String folder)
        {
            Files.BeginUpdate();
            Files.Items.Clear();
            foreach (String[] entries in new String[][] { Directory.GetDirectories(folder), Directory.GetFiles(folder) }) {
                foreach (String entry in entries) {
                    ListViewPath item = new ListViewPath(Path.GetFileName(entry));
                    item.SetPath(entry);
                    if (item.IsDirectory()) { item.SubItems.AddRange(new String[] { "", item.GetFType(), "" }); }
                    else { item.SubItems.AddRange(new String[] { item.GetSize().ToString(), ListViewPath.GetType(Path.GetExtension(entry)), item.GetModified().ToString() }); }
                    Files.Items.Add(item);
                }
            }
            Files.EndUpdate();
        }

        public void SortBy(int column)
        {
            // The same header again turns an ascending sort descending; anything else sorts ascending.
            if (column == sorter.SortColumn && sorter.Order == SortOrder.Ascending) { sorter.Order = SortOrder.Descending; }
            else { sorter.Order = SortOrder.Ascending; }
            sorter.SortColumn = column;
            Files.Sort();
        }

        public void RefreshSelected()
        {
            NodePath node = (NodePath)Folders.SelectedNode;
            if (node == null) { return; }
            node.Refresh();
            LoadNode(node);
            FillList(node.GetPath());
        }
    }
}
