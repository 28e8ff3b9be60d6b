using System.Windows.Forms;

namespace core
{
    /// <summary>
    /// Fills the tag tree of the main form.
    /// </summary>
    public class FormFunctions
    {
        public enum MetaView
        {
            Folder,
            TagType,
        }

        /// <summary>
        /// Folders from the parts of each tag's name; a leaf's Tag is its tag number, a folder's -1.
        /// </summary>
        public void AddMetaByFolderToTreeView(ref Map map, ref TreeView tree)
        {
            tree.Nodes.Clear();
            for (int i = 0; i < map.Meta.Length; i++)
            {
                TreeNodeCollection nodes = tree.Nodes;
                string[] parts = map.FileName[i].Name.Split('\\');
                for (int p = 0; p < parts.Length - 1; p++)
                {
                    TreeNode folder = nodes[parts[p]] ?? nodes.Add(parts[p], parts[p]);
                    folder.Tag = -1;
                    nodes = folder.Nodes;
                }
                nodes.Add(parts[parts.Length - 1] + "." + map.Meta[i].TagType).Tag = i;
            }
        }

        /// <summary>
        /// A root node for each tag type, holding the full names of its tags.
        /// </summary>
        public void AddMetaByTagTypeToTreeView(ref Map map, ref TreeView tree)
        {
            tree.Nodes.Clear();
            for (int i = 0; i < map.Meta.Length; i++)
            {
                string tagtype = map.Meta[i].TagType;
                TreeNode typenode = tree.Nodes[tagtype] ?? tree.Nodes.Add(tagtype, tagtype);
                typenode.Nodes.Add(map.FileName[i].Name);
            }
        }
    }
}
