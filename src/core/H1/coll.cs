using core.TagInterface;
using static core.Map;

namespace core.H1
{
    /// <summary>
    /// The HaloCE collision model: its regions and their permutations. The other fields are kept as
    /// they are read; the header is 0x298 bytes.
    /// </summary>
    public class coll : TagBlockLayout
    {
        public Padding pad1 = new Padding(0x240);
        public TagBlock regions = new TagBlock("Regions", Region.Layout, HaloVersionEnum.HaloCE);
        public Padding pad2 = new Padding(0x4C);

        public coll()
        {
            Add(pad1);
            Add(regions);
            Add(pad2);
        }

        public static readonly coll Layout = new coll();

        /// <summary>
        /// 84 bytes.
        /// </summary>
        public class Region : TagBlockLayout
        {
            public String name = new String("Name");
            public Padding pad1 = new Padding(40);
            public TagBlock permutations = new TagBlock("Permutations", Permutation.Layout, HaloVersionEnum.HaloCE);

            public Region()
            {
                Add(name);
                Add(pad1);
                Add(permutations);
            }

            public static readonly Region Layout = new Region();

            /// <summary>
            /// 32 bytes.
            /// </summary>
            public class Permutation : TagBlockLayout
            {
                public String name = new String("Name");

                public Permutation()
                {
                    Add(name);
                }

                public static readonly Permutation Layout = new Permutation();
            }
        }
    }
}
