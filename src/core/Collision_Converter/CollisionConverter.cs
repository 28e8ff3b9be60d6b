/*
 * Lists a collision tag's regions in a tree, with each region's permutation names as child nodes.
 * The constructor reads the tag from the map first, then fills the tree from it once.
 */
using System.Windows.Forms;


namespace core.Collision_Converter
{
    public partial class CollisionConverter : Form
    {
        CompiledTagInterface h1coll;
        public CollisionConverter(int tagnumber, Map h1map)
        {
            InitializeComponent();
            h1coll = new CompiledTagInterface(tagnumber, h1map);
            PopulateTreeView();
        }

        private void PopulateTreeView()
        {
            // Chunk 0 of the tag header is treated as the root coll block.
            var header = (core.H1.coll)h1coll.Header.GetChunk(0);
            
            foreach(var region in header.regions.Chunks)
            {
                var regionc = (core.H1.coll.Region)region;
                var node = new TreeNode(regionc.name.Value);
                foreach(var perm in regionc.permutations.Chunks)
                {
                    var permc = (core.H1.coll.Region.Permutation)perm;
                    node.Nodes.Add(new TreeNode(permc.name.Value));
                }
                treeView1.Nodes.Add(node);
            }
        }
    }
}
