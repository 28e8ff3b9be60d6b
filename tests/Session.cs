using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test's own folder (also the working folder, where C:\newmeta.data lands), its tag folders,
/// and the editor's main window.
/// </summary>
public abstract class Session : IDisposable
{
    protected string Dir = Path.Combine(Path.GetTempPath(), "editor" + Guid.NewGuid().ToString("N"));
    protected HaloForm Form;

    protected Session()
    {
        Directory.CreateDirectory(Dir);
        Environment.CurrentDirectory = Dir;
        ProgramSettings.H1_Tag_Path = Path.Combine(Dir, "ce tags") + Path.DirectorySeparatorChar;
        ProgramSettings.H2_Tag_Path = Path.Combine(Dir, "tags") + Path.DirectorySeparatorChar;
        ProgramSettings.OverwriteExistingTags = false;
        ProgramSettings.MP_Shared_IO = null;
        UI.Messages.Clear();
        Form = new HaloForm();
        Form.Show();
    }

    public void Dispose()
    {
        Form.Close();
    }

    protected string In(string name) { return Path.Combine(Dir, name); }

    protected PropertyGrid Grid { get { return UI.Field<PropertyGrid>(Form, "MetaGrid"); } }
    protected ToolStripDropDownButton Convert { get { return UI.Field<ToolStripDropDownButton>(Form, "ConvertButton"); } }

    protected void Open(string map)
    {
        UI.Answer(() => UI.Click(Form, "OpenHaloMapButton"), map);
    }

    /// <summary>
    /// Chooses a tag in the tree by its type and name, or the type's own node.
    /// </summary>
    protected void Select(string type, string name = null)
    {
        TreeView tree = UI.Field<TreeView>(Form, "MetaTree");
        TreeNode node = tree.Nodes.Cast<TreeNode>().First(n => n.Text == type);
        tree.SelectedNode = name == null ? node : node.Nodes.Cast<TreeNode>().First(n => n.Text == name);
    }

    /// <summary>
    /// The grid's items, each at its path of labels ("Chunk 0/Part/Chunk 0/Vertex Count/Value").
    /// </summary>
    protected Dictionary<string, GridItem> GridItems()
    {
        Dictionary<string, GridItem> items = new Dictionary<string, GridItem>();
        GridItem root = Grid.SelectedGridItem;
        while (root != null && root.Parent != null) root = root.Parent;
        if (root != null) Collect(root, "", items);
        return items;
    }

    static void Collect(GridItem item, string path, Dictionary<string, GridItem> items)
    {
        foreach (GridItem child in item.GridItems)
        {
            string childpath = child.GridItemType == GridItemType.Category ? path : path + child.Label + "/";
            if (child.GridItemType != GridItemType.Category) items[childpath.TrimEnd('/')] = child;
            if (child.Expandable) child.Expanded = true;
            Collect(child, childpath, items);
        }
    }

    /// <summary>
    /// Edits a value in the grid, as typing it there does.
    /// </summary>
    protected void Edit(string path, object value)
    {
        GridItem item = GridItems()[path];
        item.PropertyDescriptor.SetValue(item.Parent.Value, value);
    }

    protected object Value(string path) { return GridItems()[path].Value; }
}
