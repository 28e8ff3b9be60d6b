/*
 * Describes the Halo2 scenario tag as a layout: padding up to the structure BSP block, then that
 * block, whose elements use Structure_BSP_Layout. The other nested layouts add no fields; each
 * only has a shared static Layout instance. Map.ReadHalo2 reads the same block directly from the
 * file. It takes each entry's block offset, size and address from its first three ints, and the
 * sbsp and ltmp idents from +0x14 and +0x1C. A change to these offsets has to be made in both
 * places.
 */
using core.TagInterface;
using static core.Map;

namespace core.H2
{
    /// <summary>
    /// The Halo2 scenario: its structure BSPs at 0x210, and the element layouts of the lists that
    /// Predicted_Scenario_Resources names (nothing of them is read: they hold no fields). The fields
    /// before the structure BSPs are kept as they are read; those after them are not read.
    /// </summary>
    public class scnr : TagBlockLayout
    {
        /// <summary>
        /// Its size matches the 0x210 at which Map.ReadHalo2 reads the block's count and pointer in
        /// the scnr meta.
        /// </summary>
        public Padding pad1 = new Padding(0x210);
        /// <summary>
        /// Elements are read with Structure_BSP_Layout as Halo2 data.
        /// </summary>
        public TagBlock Structure_BSPs = new TagBlock("Structure BSPs", Structure_BSP_Layout.Layout, HaloVersionEnum.Halo2);

        /// <summary>
        /// The Add calls follow the field order: padding first, then the block.
        /// </summary>
        public scnr()
        {
            Add(pad1);
            Add(Structure_BSPs);
        }

        /// <summary>
        /// A shared instance, like each nested layout's Layout field, so callers need not build
        /// their own.
        /// </summary>
        public static readonly scnr Layout = new scnr();

        /// <summary>
        /// 0x44 bytes: where the BSP block is (file offset, size, address), its sbsp and its ltmp.
        /// </summary>
        public class Structure_BSP_Layout : TagBlockLayout
        {
            /// <summary>
            /// Map.ReadHalo2 seeks to this file offset to read the BSP block's first int, its size,
            /// and its third int, the ltmp address.
            /// </summary>
            public LongInteger Block_Offset = new LongInteger("Block Offset");
            /// <summary>
            /// Map.ReadHalo2 uses offset plus this size as the sbsp's end when the block holds no
            /// ltmp address.
            /// </summary>
            public LongInteger Block_Size = new LongInteger("Block Size");
            /// <summary>
            /// Minus Block_Offset this gives the BSP's own magic. For example, an address of 0x1000
            /// at offset 0x400 gives 0xC00, which Map subtracts from the ltmp address inside the
            /// block.
            /// </summary>
            public LongInteger Block_Address = new LongInteger("Block Address");
            public Padding pad1 = new Padding(4);
            /// <summary>
            /// Map.ReadHalo2 takes the low 16 bits of this reference's ident, read at +0x14, as the
            /// sbsp's tag number.
            /// </summary>
            public TagReference Structure_BSP = new TagReference("Structure BSP");
            /// <summary>
            /// Its ident, read at +0x1C, is ignored when it is -1 or when the block's ltmp address
            /// is 0.
            /// </summary>
            public TagReference Structure_Lightmap = new TagReference("Structure Lightmap");
            public Padding pad2 = new Padding(0x24);

            public Structure_BSP_Layout()
            {
                Add(Block_Offset);
                Add(Block_Size);
                Add(Block_Address);
                Add(pad1);
                Add(Structure_BSP);
                Add(Structure_Lightmap);
                Add(pad2);
            }

            public static readonly Structure_BSP_Layout Layout = new Structure_BSP_Layout();
        }

        /// <summary>
        /// This and every layout after it add no fields.
        /// </summary>
        public class Obstacle_Palette_Layout : TagBlockLayout
        {
            public static readonly Obstacle_Palette_Layout Layout = new Obstacle_Palette_Layout();
        }

        public class Obstacle_Placement_Layout : TagBlockLayout
        {
            public static readonly Obstacle_Placement_Layout Layout = new Obstacle_Placement_Layout();
        }

        public class Light_Palette_Layout : TagBlockLayout
        {
            public static readonly Light_Palette_Layout Layout = new Light_Palette_Layout();
        }

        public class Light_Placement_Layout : TagBlockLayout
        {
            public static readonly Light_Placement_Layout Layout = new Light_Placement_Layout();
        }

        public class Scenery_Palette_Layout : TagBlockLayout
        {
            public static readonly Scenery_Palette_Layout Layout = new Scenery_Palette_Layout();
        }

        public class Scenery_Placement_Layout : TagBlockLayout
        {
            public static readonly Scenery_Placement_Layout Layout = new Scenery_Placement_Layout();
        }

        public class Machine_Palette_Layout : TagBlockLayout
        {
            public static readonly Machine_Palette_Layout Layout = new Machine_Palette_Layout();
        }

        public class Machine_Placement_Layout : TagBlockLayout
        {
            public static readonly Machine_Placement_Layout Layout = new Machine_Placement_Layout();
        }

        public class Control_Palette_Layout : TagBlockLayout
        {
            public static readonly Control_Palette_Layout Layout = new Control_Palette_Layout();
        }

        public class Control_Placement_Layout : TagBlockLayout
        {
            public static readonly Control_Placement_Layout Layout = new Control_Placement_Layout();
        }

        public class Device_Groups_Layout : TagBlockLayout
        {
            public static readonly Device_Groups_Layout Layout = new Device_Groups_Layout();
        }

        public class Decal_Palette_Layout : TagBlockLayout
        {
            public static readonly Decal_Palette_Layout Layout = new Decal_Palette_Layout();
        }

        public class Decal_Placement_Layout : TagBlockLayout
        {
            public static readonly Decal_Placement_Layout Layout = new Decal_Placement_Layout();
        }

        public class Skies_Layout : TagBlockLayout
        {
            public static readonly Skies_Layout Layout = new Skies_Layout();
        }

        public class Sound_Scenery_Palette_Layout : TagBlockLayout
        {
            public static readonly Sound_Scenery_Palette_Layout Layout = new Sound_Scenery_Palette_Layout();
        }

        public class Sound_Scenery_Placement_Layout : TagBlockLayout
        {
            public static readonly Sound_Scenery_Placement_Layout Layout = new Sound_Scenery_Placement_Layout();
        }

        public class Ambient_Sounds_Layout : TagBlockLayout
        {
            public static readonly Ambient_Sounds_Layout Layout = new Ambient_Sounds_Layout();
        }

        public class Decorators_Layout : TagBlockLayout
        {
            public static readonly Decorators_Layout Layout = new Decorators_Layout();
        }
    }
}
