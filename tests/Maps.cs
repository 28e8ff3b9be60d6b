/*
 * Writes minimal Halo2 and HaloCE map files to disk for the editor tests and returns their paths.
 * Halo2 and HaloCE lay down a zeroed header area, name tables and the index with seeks on a
 * BinaryWriter. Tag metas come from TagBlock trees built in code and go through Compile for the
 * same offset they are then written at. Addresses written here are file offsets plus one of the
 * magic constants. Reader turns hand-written bytes into an EndianReader so that raw-data fields
 * can be filled the way the tag code reads them. The tests depend on the fixed tag numbers and
 * field values chosen here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using core;
using core.H2;
using core.IO;
using core.TagInterface;
using static core.Map;

/// <summary>
/// Builds small map files for the tests: their metas are compiled by the project's TagCompiler, so
/// they are laid out in the order it writes them.
/// </summary>
static class Maps
{
    /// <summary>
    /// Each is added to file offsets to form the addresses stored in the maps. H2Magic is used for
    /// the Halo2 index and metas, BspMagic for both maps' BSP blocks, and H1Magic for the HaloCE
    /// index, names and metas.
    /// </summary>
    public const int H2Magic = 0x60000;
    public const int BspMagic = 0x700000;
    public const int H1Magic = 0x40440000;
    /// <summary>
    /// matg's meta bytes, which the rebuilder test expects back unchanged.
    /// </summary>
    public static readonly byte[] MatgBytes = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
    public static readonly byte[] SoundBytes = Encoding.ASCII.GetBytes("SOUND-DATA-0123456789");
    /// <summary>
    /// H2Names and H2Types run in parallel: entry i is tag number i, so 0 is objects\cube of type
    /// mode and 4 is levels\test_bsp of type sbsp.
    /// </summary>
    public static readonly string[] H2Names = { "objects\\cube", "sound\\beep", "sound\\sound_data", "levels\\test", "levels\\test_bsp", "levels\\test_lightmap", "objects\\biped", "globals\\globals" };
    public static readonly string[] H2Types = { "mode", "snd!", "ugh!", "scnr", "sbsp", "ltmp", "bipd", "matg" };

    public static EndianIO.EndianReader Reader(Action<BinaryWriter> write)
    {
        // Rewinds to 0 after writing so reads start at the first written byte. The reader is
        // little-endian to match BinaryWriter.
        MemoryStream ms = new MemoryStream();
        write(new BinaryWriter(ms));
        ms.Position = 0;
        return new EndianIO.EndianReader(ms, EndianType.LittleEndian);
    }

    public static byte[] Compile(TagBlock header, int offset, int magic)
    {
        // offset is the file offset the meta will sit at, and magic is added to offsets to make
        // its addresses. The caller must therefore write the bytes at exactly that offset.
        MetaInterface tag = new MetaInterface(MetaInterface.InterfaceMode.CompiledTagMode);
        tag.Header = header;
        return TagCompiler.CompileMetaFromTagInterface(tag, offset, magic).MS.ToArray();
    }

    /// <summary>
    /// The low 16 bits hold the tag number and the high 16 bits hold 0xE174 plus that number, so
    /// Ident(3) is 0xE1770003.
    /// </summary>
    static int Ident(int tagnumber) { return ((0xE174 + tagnumber) << 16) | tagnumber; }

    /// <summary>
    /// For each string, writes its table offset as an int at indexat + 4*i, and the string with a
    /// trailing zero at tableat plus that offset. Offsets grow by length+1, so {"default", "cube"}
    /// gives 0 and 8.
    /// </summary>
    static void Strings(BinaryWriter w, string[] strings, int indexat, int tableat)
    {
        for (int i = 0, pos = 0; i < strings.Length; pos += strings[i].Length + 1, i++)
        {
            w.Seek(indexat + i * 4, SeekOrigin.Begin); w.Write(pos);
            w.Seek(tableat + pos, SeekOrigin.Begin); w.Write(Encoding.ASCII.GetBytes(strings[i] + "\0"));
        }
    }

    /// <summary>
    /// The cube: 8 compressed positions in a box from -1 to 1, 12 triangles, one region,
    /// permutation and part. rawpointer is where its raw data is (the top bits pick the file).
    /// </summary>
    static TagBlock Cube(int rawpointer)
    {
        TagBlock header = new TagBlock("mode", mode.Layout, 1, HaloVersionEnum.Halo2);
        mode m = (mode)header.GetChunk(0);
        // The low bits 1 select entry 1, cube, of the string id list that Halo2 writes; the editor
        // test reads the name back as cube.
        m.Name.ID = (4 << 24) | 1;
        m.Bounding_Box.CreateChunks(1);
        mode.Bounding_Box_Layout box = (mode.Bounding_Box_Layout)m.Bounding_Box.GetChunk(0);
        foreach (RealBounds b in new[] { box.X, box.Y, box.Z, box.U, box.V }) { b.Minimum_Bounds = -1; b.Maximum_Bounds = 1; }
        m.Regions.CreateChunks(1);
        ((mode.Region_Layout)m.Regions.GetChunk(0)).Permutation.CreateChunks(1);
        m.Part.CreateChunks(1);
        mode.Part_Layout part = (mode.Part_Layout)m.Part.GetChunk(0);
        part.Vertex_Count.Value = 8;
        part.Face_Count.Value = 12;
        Map nomap = null;
        // The raw descriptor holds rawpointer and CubeRaw's length, then 0x6C (CubeRaw's header
        // size), 224 (72+72+32+48, the four block sizes set below) and 4 (the number of resources
        // the loop fills), then 0, -1 and zeros.
        EndianIO.EndianReader r = Reader(w => { w.Write(rawpointer); w.Write(CubeRaw().Length); w.Write(0x6C); w.Write(224); w.Write(4); w.Write(0); w.Write(-1); w.Write(0L); });
        part.Visual_Raw.Read(ref r, 0, 0, MetaInterface.InterfaceMode.DecompiledTagMode, ref nomap);
        // Offset and size of each block inside the raw, after its header: subcluster at 0 to 72,
        // indices at 72 to 144, declaration at 144 to 176, and vertices at 176 to 224. This
        // matches what CubeRaw writes, in that order.
        int[][] blocks = { new[] { 0, 72 }, new[] { 72, 72 }, new[] { 144, 32 }, new[] { 176, 48 } };
        for (int i = 0; i < 4; i++)
        {
            part.Visual_Raw.GetResource(i).block_offset.Value = blocks[i][0];
            part.Visual_Raw.GetResource(i).block_size.Value = blocks[i][1];
        }
        return header;
    }

    /// <summary>
    /// The cube's raw stream: lead-in, header (sub clusters, indices, vertices), then the blocks.
    /// </summary>
    public static byte[] CubeRaw()
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        // The layout is an 8-byte lead-in, the 0x6C header, 224 bytes of blocks and a four-byte
        // trailer: 8 + 108 + 224 + 4 = 344 bytes.
        w.Write(Encoding.ASCII.GetBytes("hklb")); w.Write(0);
        byte[] header = new byte[0x6C];
        BitConverter.GetBytes(1).CopyTo(header, 0x00);
        // 36 equals the number of indices written below.
        BitConverter.GetBytes(36).CopyTo(header, 0x20);
        BitConverter.GetBytes(1).CopyTo(header, 0x38);
        w.Write(header);
        byte[] subcluster = new byte[72];
        // The 12 at +8 equals the face count Cube sets.
        BitConverter.GetBytes((short)12).CopyTo(subcluster, 8);
        w.Write(subcluster);
        // 36 indices, three for each of the 12 triangles, over corners 0 to 7.
        foreach (int i in new[] { 0, 1, 2, 1, 3, 2, 4, 6, 5, 5, 6, 7, 0, 4, 1, 1, 4, 5, 2, 3, 6, 3, 7, 6, 0, 2, 4, 2, 6, 4, 1, 5, 3, 3, 5, 7 }) w.Write((short)i);
        byte[] declaration = new byte[32];
        declaration[0] = 2; declaration[1] = 6;
        w.Write(declaration);
        for (int v = 0; v < 8; v++)
            foreach (int bit in new[] { 1, 2, 4 }) w.Write((short)((v & bit) != 0 ? 32767 : -32768));
        w.Write(Encoding.ASCII.GetBytes("fklb"));
        return ms.ToArray();
    }

    /// <summary>
    /// A Halo2 map: 0 mode (the cube), 1 snd!, 2 ugh!, 3 scnr, 4 sbsp, 5 ltmp (these two in a BSP
    /// block), 6 bipd (meta bytes 7, 0, 9, then zeros), 7 matg (MatgBytes: its layout holds none of
    /// them). With sharedmap, the cube's raw data is written
    /// there at 0x800 and the mode tag points into shared.map.
    /// </summary>
    public static string Halo2(string path, string sharedmap = null)
    {
        MemoryStream file = new MemoryStream();
        BinaryWriter w = new BinaryWriter(file);
        // Pre-zeroes 0x4000 bytes so seeks to fixed offsets land in zeros. SetLength below sets
        // the length to where the metas end.
        w.Write(new byte[0x4000]);
        // The HaloCE file writes 7 where this writes 8.
        w.Seek(0, SeekOrigin.Begin); w.Write(Encoding.ASCII.GetBytes("daeh")); w.Write(8);
        w.Seek(0x198, SeekOrigin.Begin); w.Write(Encoding.ASCII.GetBytes("testmap"));
        string[] stringids = { "default", "cube" };
        // The string id fields: the count, 0x100, then the index at 0x800 and the table at 0x900
        // that Strings fills.
        w.Seek(0x160, SeekOrigin.Begin); w.Write(stringids.Length); w.Write(0x100); w.Write(0x800); w.Write(0x900);
        Strings(w, stringids, 0x800, 0x900);
        // The file name fields: the count, the table at 0xB00, 0x200, and the index at 0xA00,
        // matching the Strings call.
        w.Seek(0x2C0, SeekOrigin.Begin); w.Write(H2Names.Length); w.Write(0xB00); w.Write(0x200); w.Write(0xA00);
        Strings(w, H2Names, 0xA00, 0xB00);

        byte[] raw = CubeRaw();
        int rawpointer = 0xD00;
        // With a shared map, the raw data goes only to that file at 0x800, and rawpointer becomes
        // 0x80000800: top two bits 2, low bits 0x800. Without one, the raw data is written at
        // 0xD00 in this file.
        if (sharedmap != null)
        {
            byte[] shared = new byte[0x800 + raw.Length];
            raw.CopyTo(shared, 0x800);
            File.WriteAllBytes(sharedmap, shared);
            rawpointer = (2 << 30) | 0x800;
        }
        else { w.Seek(0xD00, SeekOrigin.Begin); w.Write(raw); }
        // Ugh's raw-data fields hold 0xF00 and SoundBytes' length, so they find these bytes.
        w.Seek(0xF00, SeekOrigin.Begin); w.Write(SoundBytes);

        // The BSP block: the sbsp meta, whose first 16 bytes are the block's size, the sbsp data's
        // and the ltmp meta's addresses and 'sbsp', then the (empty) ltmp meta.
        const int block = 0x1000;
        byte[] sbsp = Compile(H2Bsp(), block, BspMagic);
        w.Seek(block, SeekOrigin.Begin); w.Write(sbsp);
        // Rewinding overwrites the compiled meta's first 16 bytes with the block's lead-in. The
        // sbsp data address points just past it: 0x1000 + 16 + 0x700000 = 0x701010.
        w.Seek(block, SeekOrigin.Begin);
        w.Write(sbsp.Length); w.Write(block + 16 + BspMagic); w.Write(block + sbsp.Length + BspMagic); w.Write(Encoding.ASCII.GetBytes("psbs"));

        const int indexoffset = 0x2000;
        int tagcount = H2Types.Length;
        // 0x20 bytes of header, 12 per type entry and 16 per tag entry. For 8 tags that is 0x20 +
        // 96 + 128 = 0x100, so the metas start at 0x2100.
        int indexsize = 0x20 + tagcount * 0xC + tagcount * 0x10;
        int metaoffset = indexoffset + indexsize;
        // Only tags 0 to 3 are compiled from TagBlocks; the others get bytes chosen in the loop.
        TagBlock[] headers = { Cube(rawpointer), Sound(), Ugh(), Scenario(block, sbsp.Length) };
        w.Seek(indexoffset, SeekOrigin.Begin);
        // The index header: address of the type table, count, address of the tag table, Ident(3)
        // (the scnr's), Ident(0), 0, the count again and the four-byte tag.
        w.Write(indexoffset + 0x20 + H2Magic); w.Write(tagcount); w.Write(indexoffset + 0x20 + tagcount * 0xC + H2Magic);
        w.Write(Ident(3)); w.Write(Ident(0)); w.Write(0); w.Write(tagcount); w.Write(Encoding.ASCII.GetBytes("sgat"));
        // Each type entry is 12 bytes: the type code and two -1 values.
        foreach (string type in H2Types) { w.Write(HaloTagType.FromTagType(type)); w.Write(-1); w.Write(-1); }
        for (int i = 0; i < tagcount; i++)
        {
            // bipd gets 12 literal bytes and matg gets MatgBytes. sbsp and ltmp get an empty array
            // because their data lives in the BSP block.
            byte[] meta = i < headers.Length ? Compile(headers[i], metaoffset, H2Magic) : i == 6 ? new byte[] { 7, 0, 9, 0, 0, 0, 0, 0, 0, 0, 0, 0 } : i == 7 ? MatgBytes : new byte[0];
            bool inbsp = H2Types[i] == "sbsp" || H2Types[i] == "ltmp";
            w.Seek(indexoffset + 0x20 + tagcount * 0xC + i * 0x10, SeekOrigin.Begin);
            // sbsp and ltmp entries get address and size 0 and do not advance metaoffset, so they
            // take no room among the metas. Their place is given by the scnr's Structure BSP
            // entry.
            w.Write(HaloTagType.FromTagType(H2Types[i])); w.Write(Ident(i)); w.Write(inbsp ? 0 : metaoffset + H2Magic); w.Write(inbsp ? 0 : meta.Length);
            w.Seek(metaoffset, SeekOrigin.Begin); w.Write(meta);
            if (!inbsp) metaoffset += meta.Length;
        }
        // Offset 8 gets the end of the metas, which becomes the file length after SetLength. From
        // 0x10 come the index offset, the index size and the total meta size.
        w.Seek(8, SeekOrigin.Begin); w.Write(metaoffset);
        w.Seek(0x10, SeekOrigin.Begin); w.Write(indexoffset); w.Write(indexsize); w.Write(metaoffset - indexoffset - indexsize);
        file.SetLength(metaoffset);
        File.WriteAllBytes(path, file.ToArray());
        return path;
    }

    static TagBlock Sound()
    {
        TagBlock header = new TagBlock("snd!", snd_.Layout, 1, HaloVersionEnum.Halo2);
        ((snd_)header.GetChunk(0)).Pitch_Range_Count.Value = 1;
        return header;
    }

    static TagBlock Ugh()
    {
        TagBlock header = new TagBlock("ugh!", ugh_.Layout, 1, HaloVersionEnum.Halo2);
        ugh_ u = (ugh_)header.GetChunk(0);
        u.Sound_Permutations35.CreateChunks(1);
        ((ugh_.Sound_Permutations35_Layout)u.Sound_Permutations35.GetChunk(0)).chunkCount.Value = 1;
        u.Sound_Choices44.CreateChunks(1);
        ((ugh_.Sound_Choices44_Layout)u.Sound_Choices44.GetChunk(0)).chunkCount.Value = 1;
        u.Sound_Raw_Data68.CreateChunks(1);
        // Raw-data fields for the sound: offset 0xF00 and SoundBytes' length.
        EndianIO.EndianReader r = Reader(w => { w.Write(0xF00); w.Write(SoundBytes.Length); });
        ((ugh_.Sound_Raw_Data68_Layout)u.Sound_Raw_Data68.GetChunk(0)).Sound_Raw.Read(ref r);
        return header;
    }

    static TagBlock Scenario(int block, int blocksize)
    {
        TagBlock header = new TagBlock("scnr", scnr.Layout, 1, HaloVersionEnum.Halo2);
        scnr s = (scnr)header.GetChunk(0);
        s.Structure_BSPs.CreateChunks(1);
        scnr.Structure_BSP_Layout bsp = (scnr.Structure_BSP_Layout)s.Structure_BSPs.GetChunk(0);
        bsp.Block_Offset.Value = block;
        bsp.Block_Size.Value = blocksize;
        bsp.Block_Address.Value = block + BspMagic;
        bsp.Structure_BSP.Tag_Type = "sbsp";
        bsp.Structure_BSP.Ident = Ident(4);
        bsp.Structure_Lightmap.Tag_Type = "ltmp";
        bsp.Structure_Lightmap.Ident = Ident(5);
        return header;
    }

    /// <summary>
    /// A Halo2 sbsp: vehicle limits -5 and 50, a collision BSP with one chunk in each block.
    /// </summary>
    static TagBlock H2Bsp()
    {
        TagBlock header = new TagBlock("sbsp", core.H2.SBSP.Layout, 1, HaloVersionEnum.Halo2);
        core.H2.SBSP s = (core.H2.SBSP)header.GetChunk(0);
        s.vehicle_floor.Value = -5;
        s.vehicle_ceiling.Value = 50;
        s.bsp.CreateChunks(1);
        // Enumerating the BSP chunk yields its tag blocks; each gets one chunk, which conversion
        // from HaloCE grows to two.
        foreach (TagBlock b in s.bsp.GetChunk(0)) b.CreateChunks(1);
        return header;
    }

    /// <summary>
    /// A HaloCE map: 0 scnr, 1 sbsp (in its BSP), 2 coll with region "body" and permutations
    /// "base" and "damaged". The sbsp's collision BSP has two chunks in each block, its vehicle
    /// limits are 1.5 and 2.5, and its values are those Set1Bsp gives.
    /// </summary>
    public static string HaloCE(string path)
    {
        // Parallel arrays, so tag 1 is the sbsp here.
        string[] names = { "levels\\ce", "levels\\ce_bsp", "objects\\coll" };
        string[] types = { "scnr", "sbsp", "coll" };
        MemoryStream file = new MemoryStream();
        BinaryWriter w = new BinaryWriter(file);
        // Zeroes the 0x800-byte header area before the index at 0x800.
        w.Write(new byte[0x800]);
        w.Seek(0, SeekOrigin.Begin); w.Write(Encoding.ASCII.GetBytes("daeh")); w.Write(7);
        // The map name, shown in the form's title.
        w.Seek(0x20, SeekOrigin.Begin); w.Write(Encoding.ASCII.GetBytes("cetest"));
        const int indexoffset = 0x800;
        // Names follow the 0x28-byte index header and three 0x20-byte entries: 0x800 + 0x28 + 0x60
        // = 0x888.
        int names_at = indexoffset + 0x28 + 3 * 0x20;
        w.Seek(indexoffset, SeekOrigin.Begin);
        // The index header: tag table address, Ident(0), 0, count 3, 20 zero bytes and the
        // four-byte tag.
        w.Write(indexoffset + 0x28 + H1Magic); w.Write(Ident(0)); w.Write(0); w.Write(3); w.Write(new byte[20]); w.Write(Encoding.ASCII.GetBytes("sgat"));
        // File offsets of the scnr and coll metas and of the BSP block. The sbsp's own index entry
        // gets meta 0, written as the bare H1Magic, because its data lives in the BSP block.
        int scnr = 0x1000, coll = 0x2000, bsp = 0x3000;
        int[] metas = { scnr, 0, coll };
        // pos walks the names: levels\ce at 0x888, levels\ce_bsp at 0x892 and objects\coll at
        // 0x8A0.
        for (int i = 0, pos = names_at; i < 3; pos += names[i].Length + 1, i++)
        {
            w.Seek(indexoffset + 0x28 + i * 0x20, SeekOrigin.Begin);
            // Each entry is 0x20 bytes: type, -1, -1, ident, name address, meta address and 8 zero
            // bytes.
            w.Write(HaloTagType.FromTagType(types[i])); w.Write(-1); w.Write(-1); w.Write(Ident(i)); w.Write(pos + H1Magic); w.Write(metas[i] + H1Magic); w.Write(0L);
            w.Seek(pos, SeekOrigin.Begin); w.Write(Encoding.ASCII.GetBytes(names[i] + "\0"));
        }
        // Compiled for bsp + 16, just after the BSP block's 16-byte lead-in, which is where it is
        // written below.
        byte[] sbsp = Compile(H1Bsp(), bsp + 16, BspMagic);
        // The scnr: its structure BSP block at +0x5A4, its one entry at +0x5B0.
        w.Seek(scnr + 0x5A4, SeekOrigin.Begin); w.Write(1); w.Write(scnr + 0x5B0 + H1Magic); w.Write(0);
        // The entry holds the BSP block's offset, its size (the 16-byte lead-in plus the sbsp),
        // its address bsp + BspMagic and 0. Then comes the sbsp reference: its type, the address
        // of its name levels\ce_bsp, the name length 13 and Ident(1).
        w.Write(bsp); w.Write(16 + sbsp.Length); w.Write(bsp + BspMagic); w.Write(0);
        w.Write(HaloTagType.FromTagType("sbsp")); w.Write(names_at + names[0].Length + 1 + H1Magic); w.Write(names[1].Length); w.Write(Ident(1));
        w.Seek(coll, SeekOrigin.Begin); w.Write(Compile(Collision(), coll, H1Magic));
        // end is taken before the BSP block is written, so the index size stored at 0x14 covers
        // the index, names, scnr and coll but not the BSP.
        int end = (int)file.Length;
        // The lead-in is the sbsp data address bsp + 16 + BspMagic and 12 zero bytes, followed by
        // the sbsp itself.
        w.Seek(bsp, SeekOrigin.Begin); w.Write(bsp + 16 + BspMagic); w.Write(new byte[12]); w.Write(sbsp);
        // Offset 8 gets the whole file length.
        w.Seek(8, SeekOrigin.Begin); w.Write((int)file.Length);
        w.Seek(0x10, SeekOrigin.Begin); w.Write(indexoffset); w.Write(end - indexoffset);
        File.WriteAllBytes(path, file.ToArray());
        return path;
    }

    static TagBlock Collision()
    {
        TagBlock header = new TagBlock("coll", core.H1.coll.Layout, 1, HaloVersionEnum.HaloCE);
        core.H1.coll c = (core.H1.coll)header.GetChunk(0);
        c.regions.CreateChunks(1);
        core.H1.coll.Region region = (core.H1.coll.Region)c.regions.GetChunk(0);
        region.name.Value = "body";
        // The region body gets the permutations base and damaged, which the converter test reads.
        region.permutations.CreateChunks(2);
        ((core.H1.coll.Region.Permutation)region.permutations.GetChunk(0)).name.Value = "base";
        ((core.H1.coll.Region.Permutation)region.permutations.GetChunk(1)).name.Value = "damaged";
        return header;
    }

    static TagBlock H1Bsp()
    {
        TagBlock header = new TagBlock("sbsp", core.H1.SBSP.Layout, 1, HaloVersionEnum.HaloCE);
        core.H1.SBSP s = (core.H1.SBSP)header.GetChunk(0);
        s.vehicle_floor.Value = 1.5f;
        s.vehicle_ceiling.Value = 2.5f;
        s.bsp.CreateChunks(1);
        core.H1.SBSP.BSP b = (core.H1.SBSP.BSP)s.bsp.GetChunk(0);
        // Each block of the BSP chunk gets two chunks.
        foreach (TagBlock block in b) block.CreateChunks(2);
        // Only three values depend on i: the 3D node plane index (i+1), plane D (4+i) and vertex Z
        // (3+i), so chunk 1 has 2, 5 and 4. The 2D children carry a top bit in bit 31, as in
        // 0x80000005.
        for (int i = 0; i < 2; i++)
        {
            core.H1.SBSP.BSP.BSP3DNode node = (core.H1.SBSP.BSP.BSP3DNode)b.bsp_3d_nodes.GetChunk(i);
            node.plane_index.Value = i + 1; node.backchild.Value = 2; node.backchild_high.Value = 0x80; node.frontchild.Value = 3; node.frontchild_high.Value = 4;
            RealPlane3D plane = ((core.H1.SBSP.BSP.BSP_Plane)b.bsp_planes.GetChunk(i)).plane;
            plane.I = 1; plane.J = 2; plane.K = 3; plane.D = 4 + i;
            core.H1.SBSP.BSP.Leaf leaf = (core.H1.SBSP.BSP.Leaf)b.bsp_leaves.GetChunk(i);
            leaf.flags.Value = 1; leaf.bsp2drefcount.Value = 2; leaf.bsp2drefindex.Value = 3;
            core.H1.SBSP.BSP.BSP_2D_Reference reference = (core.H1.SBSP.BSP.BSP_2D_Reference)b.bsp_2d_references.GetChunk(i);
            reference.plane_index.Value = 1; reference.bsp_2d_node_index.Value = unchecked((int)0x80000005);
            core.H1.SBSP.BSP.BSP_2D_Node node2 = (core.H1.SBSP.BSP.BSP_2D_Node)b.bsp_2d_nodes.GetChunk(i);
            node2.plane.I = 0.5f; node2.plane.J = 0.25f; node2.plane.D = 2; node2.leftchild.Value = unchecked((int)0x80000001); node2.rightchild.Value = 4;
            core.H1.SBSP.BSP.BSP_Surface surface = (core.H1.SBSP.BSP.BSP_Surface)b.bsp_surfaces.GetChunk(i);
            surface.plane_index.Value = 1; surface.first_edge.Value = 2; surface.flags.Value = 3; surface.breakablesurface_index.Value = 4; surface.collision_material_index.Value = 5;
            core.H1.SBSP.BSP.Edge edge = (core.H1.SBSP.BSP.Edge)b.bsp_edges.GetChunk(i);
            edge.StartVertex.Value = 1; edge.EndVertex.Value = 2; edge.ForwardEdge.Value = 3; edge.ReverseEdge.Value = 4; edge.LeftSurface.Value = 5; edge.RightSurface.Value = 6;
            core.H1.SBSP.BSP.Vertice vertex = (core.H1.SBSP.BSP.Vertice)b.bsp_vertices.GetChunk(i);
            vertex.vertice.X = 1; vertex.vertice.Y = 2; vertex.vertice.Z = 3 + i; vertex.firstedge.Value = 7;
        }
        return header;
    }
}
