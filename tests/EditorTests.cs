/*
 * Drives the editor's main form through the Session base against map files that each test writes
 * with Maps, then checks what the form shows and what it writes to disk. Most tests open a Halo2
 * map, pick a tag by type and name, and click a button or menu item. Dialogs the click opens are
 * answered through UI.Answer with a file path or a callback that works the dialog form. Results
 * are checked by rereading files with Map and CompiledTagInterface, by listing the tag folder, or
 * through UI.Messages. Tag numbers used here (Halo2 0 mode, 3 scnr, 4 sbsp, 7 matg; HaloCE 1 sbsp)
 * follow the order Maps writes them in.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using core;
using Xunit;

public class EditorTests : Session
{
    /// <summary>
    /// Cuts a tag's meta straight out of the file bytes, using the Offset and Size that Map
    /// reports. Tests use it to compare what the editor writes with what the map holds.
    /// </summary>
    static byte[] MetaBytes(string map, int tagnumber)
    {
        Map m = new Map(map);
        return File.ReadAllBytes(map).Skip(m.Meta[tagnumber].Offset).Take(m.Meta[tagnumber].Size).ToArray();
    }

    /// <summary>
    /// Lists every file under the tags folder relative to that folder. The Substring drops the
    /// folder path and its separator, and the sort keeps the order stable. It returns an empty
    /// array when no folder exists, so an assert simply sees no files.
    /// </summary>
    string[] TagFiles()
    {
        return Directory.Exists(In("tags")) ? Directory.GetFiles(In("tags"), "*", SearchOption.AllDirectories).Select(f => f.Substring(In("tags").Length + 1)).OrderBy(f => f).ToArray() : new string[0];
    }

    [Fact]
    public void OpeningAHalo2MapListsItsTagsAndShowsTheChosenTag()
    {
        string map = Maps.Halo2(In("test.map"));
        Open(map);
        // The title is the map name Maps writes at 0x198, then the path.
        Assert.Equal("testmap - " + map, Form.Text);
        TreeView tree = UI.Field<TreeView>(Form, "MetaTree");
        // The top-level nodes are the tag types in the order of H2Types, with each type's tags
        // beneath them.
        Assert.Equal(Maps.H2Types, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal("objects\\cube", tree.Nodes[0].Nodes[0].Text);

        Select("mode", "objects\\cube");
        // These are the values Maps.Cube builds: vertex count 8, bounds of -1 to 1, and the name
        // from string id entry 1.
        Assert.Equal((short)8, Value("Chunk 0/Part/Chunk 0/Vertex Count/Value"));
        Assert.Equal(-1f, Value("Chunk 0/Bounding Box/Chunk 0/X/Minimum_Bounds"));
        Assert.Equal("cube", Value("Chunk 0/Name/Value"));
        Select("mode");
        Assert.False(Convert.Enabled);
    }

    [Fact]
    public void OpeningAHaloCEMapOffersConvertForItsSbspAndColl()
    {
        Open(Maps.HaloCE(In("ce.map")));
        Assert.Equal("cetest - " + In("ce.map"), Form.Text);
        Select("sbsp", "levels\\ce_bsp");
        // Convert is enabled for an sbsp and for a coll, and each gets its own drop-down menu; a
        // scnr gets none.
        Assert.True(Convert.Enabled);
        Assert.Same(UI.Field<ContextMenuStrip>(Form, "sbspConvertContext"), Convert.DropDown);
        // 2.5 is the vehicle ceiling that H1Bsp sets.
        Assert.Equal(2.5f, Value("Chunk 0/Vehicle Ceiling/Value"));
        Select("coll", "objects\\coll");
        Assert.True(Convert.Enabled);
        Assert.Same(UI.Field<ContextMenuStrip>(Form, "collConvertContext"), Convert.DropDown);
        Assert.Equal("body", Value("Chunk 0/Regions/Chunk 0/Name/Value"));
        Select("scnr", "levels\\ce");
        Assert.False(Convert.Enabled);
    }

    [Fact]
    public void APluginTagShowsThePluginsFieldsAndNothingWithoutIt()
    {
        // The plugin is named for the bipd type and lies under Plugins/Halo 2 in the app base
        // directory. Its fields are laid over bipd's meta bytes 7, 0, 9, 0, ...: Health reads
        // bytes 0 and 1 as the little-endian short 7, and the Padding skips the 9.
        string plugin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins", "Halo 2", "bipd.ent");
        Directory.CreateDirectory(Path.GetDirectoryName(plugin));
        File.WriteAllText(plugin, "<plugin><ShortInteger name=\"Health\"/><Padding size=\"2\"/><TagBlock name=\"Seats\"><ByteInteger name=\"Seat\"/></TagBlock></plugin>");
        string map = Maps.Halo2(In("test.map"));
        // The finally removes the plugin even when an assert fails, so the reopen below sees the
        // same tag with no plugin present.
        try
        {
            Open(map);
            Select("bipd", "objects\\biped");
            Assert.Equal((short)7, Value("Chunk 0/Health/Value"));
            Assert.True(GridItems().ContainsKey("Chunk 0/Seats"));
        }
        finally { File.Delete(plugin); }
        Open(map);
        Select("bipd", "objects\\biped");
        Assert.Null(Grid.SelectedObject);
    }

    [Fact]
    public void SaveAndCompileToFileWriteTheTagsMetaWithItsEdits()
    {
        string map = Maps.Halo2(In("test.map"));
        // The expected bytes are read before the editor touches the file.
        byte[] meta = MetaBytes(map, 0);
        Open(map);
        Select("mode", "objects\\cube");
        // Saving and compiling an unedited tag must reproduce the map's meta byte for byte.
        UI.Click(Form, "savemetabutton");
        Assert.Equal(meta, File.ReadAllBytes(In("C:\\newmeta.data")));
        UI.Click(Form, "compilemetatomapbutton");
        Assert.Equal(meta, File.ReadAllBytes(In("C:\\newcompiled.data")));

        // After this edit only the vertex count may differ. The short was 8, stored little-endian
        // as 08 00, so setting 9 changes just the low byte at the field's MetaOffset, giving 09
        // 00.
        Edit("Chunk 0/Part/Chunk 0/Vertex Count/Value", (short)9);
        UI.Click(Form, "compilemetatomapbutton");
        // MetaOffset is read from the tag the grid holds, so the expected byte lands where the
        // editor placed the field.
        core.H2.mode.Part_Layout part = (core.H2.mode.Part_Layout)((core.H2.mode)((core.TagInterface.TagBlock)Grid.SelectedObject).GetChunk(0)).Part.GetChunk(0);
        meta[part.Vertex_Count.MetaOffset] = 9;
        Assert.Equal(meta, File.ReadAllBytes(In("C:\\newcompiled.data")));
    }

    [Fact]
    public void DecompileWritesATagFileThatLoadsAndCompilesBack()
    {
        string map = Maps.Halo2(In("test.map"));
        Open(map);
        Select("mode", "objects\\cube");
        UI.Answer(() => UI.Click(Form, "decompilemetatomapbutton"));
        Assert.Equal(new[] { "Done" }, UI.Messages);
        string tagfile = In("tags/objects/cube.gbx_model");
        Assert.Equal(new[] { "objects/cube.gbx_model" }, TagFiles());

        // A different tag is selected, so the vertex count of 8 can only come from the cube's tag
        // file.
        Select("snd!", "sound\\beep");
        UI.Answer(() => UI.Click(Form, "loadTagInPropertyGridToolStripMenuItem"), tagfile);
        Assert.Equal((short)8, Value("Chunk 0/Part/Chunk 0/Vertex Count/Value"));
        // The tag file's tag, compiled where the selected tag is.
        UI.Answer(() => UI.Click(Form, "loadTagAndCompileToFileToolStripMenuItem"), tagfile);
        byte[] compiled = File.ReadAllBytes(In("C:\\newcompiled.data"));
        // An equal length shows that the whole cube tag was compiled back.
        Assert.Equal(MetaBytes(map, 0).Length, compiled.Length);
        Assert.NotEqual(MetaBytes(map, 0), compiled);

        Select("mode", "objects\\cube");
        File.WriteAllBytes(tagfile, new byte[] { 1, 2, 3 });
        UI.Answer(() => UI.Click(Form, "decompilemetatomapbutton"));
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(tagfile));
    }

    [Fact]
    public void DecompilingAnSbspWritesItsLightmapToo()
    {
        Open(Maps.Halo2(In("test.map")));
        Select("sbsp", "levels\\test_bsp");
        UI.Answer(() => UI.Click(Form, "decompilemetatomapbutton"));
        Assert.Equal(new[] { "levels/test_bsp.scenario_structure_bsp", "levels/test_lightmap.lightmap" }, TagFiles());
    }

    [Fact]
    public void DecompileRecursivelyWritesTheTagAndTheTagsItReferences()
    {
        Open(Maps.Halo2(In("test.map")));
        // The scnr's Structure BSP entry references tags 4 and 5 by ident, so the recursion
        // reaches the sbsp and the lightmap.
        Select("scnr", "levels\\test");
        UI.Answer(() => UI.Click(Form, "decompilerecursive"));
        Assert.Equal(new[] { "levels/test.scenario", "levels/test_bsp.scenario_structure_bsp", "levels/test_lightmap.lightmap" }, TagFiles());
    }

    [Fact]
    public void DecompileMapWritesEveryTagWithADefinition()
    {
        Open(Maps.Halo2(In("test.map")));
        UI.Answer(() => UI.Click(Form, "toolStripButton2"));
        Assert.Equal(new[] { "globals/globals.globals", "levels/test.scenario", "levels/test_bsp.scenario_structure_bsp",
            "levels/test_lightmap.lightmap", "objects/cube.gbx_model", "sound/beep.sound", "sound/sound_data.sound_data" }, TagFiles());
        Assert.Single(UI.Messages);
    }

    [Fact]
    public void CompileTagToMapFileWritesTheSbspAndItsSizeAndAddress()
    {
        string path = Maps.Halo2(In("test.map"));
        Map before = new Map(path);
        Open(path);
        Select("sbsp", "levels\\test_bsp");
        // The edit is held in the editor; the file itself is changed underneath it below.
        Edit("Chunk 0/Vehicle Ceiling/Value", 77f);
        byte[] file = File.ReadAllBytes(path);
        // The int at the scnr meta plus 532 is an address, and subtracting SecondaryMagic gives
        // the file offset called entry. The eight bytes after entry+4 are zeroed on disk, so the
        // asserts below pass only if toolStripButton1 writes them again: the sbsp's size, and its
        // address 0x1000 plus BspMagic, where Maps put the BSP block.
        int entry = BitConverter.ToInt32(file, before.Meta[3].Offset + 532) - before.SecondaryMagic;
        Array.Clear(file, entry + 4, 8);
        File.WriteAllBytes(path, file);
        UI.Click(Form, "toolStripButton1");

        Map after = new Map(path);
        core.H2.SBSP sbsp = (core.H2.SBSP)new CompiledTagInterface(4, after).Header.GetChunk(0);
        // 77 is the edit, and the floor of -5 from H2Bsp shows the rest of the tag was kept.
        Assert.Equal(77f, sbsp.vehicle_ceiling.Value);
        Assert.Equal(-5f, sbsp.vehicle_floor.Value);
        file = File.ReadAllBytes(path);
        Assert.Equal(before.Meta[4].Size, BitConverter.ToInt32(file, entry + 4));
        Assert.Equal(0x1000 + Maps.BspMagic, BitConverter.ToInt32(file, entry + 8));
        // The int at 28 must become the old map size minus the index offset plus the sbsp's size,
        // all read before the compile.
        Assert.Equal(before.Map_Header.MapSize - before.Map_Header.IndexOffset + before.Meta[4].Size, BitConverter.ToInt32(file, 28));
    }

    [Fact]
    public void TheRebuilderWritesAMapWithTheSameTagsAndTheEdits()
    {
        string path = Maps.Halo2(In("test.map"));
        Open(path);
        Select("snd!", "sound\\beep");
        Edit("Chunk 0/Pitch Range Count/Value", (byte)0);
        // The callback clicks Rebuild in the rebuilder form and closes it, and the path answers
        // the save dialog.
        UI.Answer(() => UI.Click(Form, "toolStripButton3"), (Action<Form>)(rebuilder => { UI.Button(rebuilder, "Rebuild").PerformClick(); rebuilder.Close(); }), In("rebuilt.map"));
        Assert.Equal(new[] { "Done" }, UI.Messages);

        Map original = new Map(path), rebuilt = new Map(In("rebuilt.map"));
        // Names and types in the same order show that no tag was dropped or reordered.
        Assert.Equal(original.FileName.Select(n => n.Name), rebuilt.FileName.Select(n => n.Name));
        Assert.Equal(original.Meta.Select(t => t.TagType), rebuilt.Meta.Select(t => t.TagType));
        // The edited pitch range count of 0 must survive. The ugh's raw data, the cube, the sbsp
        // inside its BSP block, and matg's 16 bytes (which no layout field covers) must all come
        // through unchanged.
        Assert.Equal(0, ((core.H2.snd_)new CompiledTagInterface(1, rebuilt).Header.GetChunk(0)).Pitch_Range_Count.Value);
        Assert.Equal(Maps.SoundBytes, ((core.H2.ugh_.Sound_Raw_Data68_Layout)((core.H2.ugh_)new CompiledTagInterface(2, rebuilt).Header.GetChunk(0)).Sound_Raw_Data68.GetChunk(0)).Sound_Raw.Raw_Data);
        Assert.Equal(8, ((core.H2.mode.Part_Layout)((core.H2.mode)new CompiledTagInterface(0, rebuilt).Header.GetChunk(0)).Part.GetChunk(0)).Vertex_Count.Value);
        Assert.Equal(50f, ((core.H2.SBSP)new CompiledTagInterface(4, rebuilt).Header.GetChunk(0)).vehicle_ceiling.Value);
        Assert.Equal(Maps.MatgBytes, MetaBytes(In("rebuilt.map"), 7));

        Open(Maps.HaloCE(In("ce.map")));
        // A HaloCE map is refused with a message instead of being rebuilt.
        UI.Answer(() => UI.Click(Form, "toolStripButton3"), (Action<Form>)(rebuilder => { UI.Button(rebuilder, "Rebuild").PerformClick(); rebuilder.Close(); }));
        Assert.Equal("The Rebuilder rebuilds Halo2 maps.", UI.Messages.Last());
    }

    [Fact]
    public void SettingsChooseTheTagFolderTheSharedMapAndOverwrite()
    {
        // The cube's raw data is written only to shared.map, so reading Visual Raw back as CubeRaw
        // shows the SharedMapBox setting was used.
        string map = Maps.Halo2(In("test.map"), In("shared.map"));
        Open(map);
        UI.Answer(() => UI.Click(Form, "settingsToolStripMenuItem"), (Action<Form>)(settings =>
        {
            UI.Field<TextBox>(settings, "H2TagPathBox").Text = In("mytags");
            UI.Field<TextBox>(settings, "SharedMapBox").Text = In("shared.map");
            UI.Field<CheckBox>(settings, "OverwriteBox").Checked = true;
            UI.Button(settings, "OK").PerformClick();
        }));
        Select("mode", "objects\\cube");
        Assert.Equal(Maps.CubeRaw(), Value("Chunk 0/Part/Chunk 0/Visual Raw/Raw_Data"));

        // A junk file already at the tag's path is replaced now that Overwrite is checked.
        string tagfile = In("mytags/objects/cube.gbx_model");
        Directory.CreateDirectory(Path.GetDirectoryName(tagfile));
        File.WriteAllBytes(tagfile, new byte[] { 1, 2, 3 });
        UI.Answer(() => UI.Click(Form, "decompilemetatomapbutton"));
        Assert.NotEqual(new byte[] { 1, 2, 3 }, File.ReadAllBytes(tagfile));
    }

    [Fact]
    public void ConvertSbspCollisionCopiesTheHaloCEBspIntoTheHalo2Map()
    {
        // The Halo2 blocks hold one chunk each, the HaloCE ones two: each block grows.
        string h2 = Maps.Halo2(In("test.map"));
        // The Halo2 file before conversion, compared byte by byte at the end.
        byte[] before = File.ReadAllBytes(h2);
        Open(Maps.HaloCE(In("ce.map")));
        Select("sbsp", "levels\\ce_bsp");
        // Choosing the HaloCE map as the target is refused, and the test expects the message to
        // appear twice.
        UI.Answer(() => UI.Click(Form, "convertSBSPCollisionToolStripMenuItem"), In("ce.map"));
        Assert.Equal(new[] { "Choose an H2 Map", "Choose an H2 Map" }, UI.Messages);
        UI.Answer(() => UI.Click(Form, "convertSBSPCollisionToolStripMenuItem"), h2);

        Map map = new Map(h2);
        core.H2.SBSP sbsp = (core.H2.SBSP)new CompiledTagInterface(4, map).Header.GetChunk(0);
        Assert.Equal(1.5f, sbsp.vehicle_floor.Value);
        Assert.Equal(2.5f, sbsp.vehicle_ceiling.Value);
        core.H2.SBSP.BSP bsp = (core.H2.SBSP.BSP)sbsp.bsp.GetChunk(0);
        // Every block of the converted BSP now holds the two HaloCE chunks.
        Assert.All(bsp, block => Assert.Equal(2, ((core.TagInterface.TagBlock)block).ChunkCount));
        // The HaloCE child 0x80000002 is a leaf (its top bit); the Halo2 one is 0x800002.
        var cebsp = (core.H1.SBSP.BSP)((core.H1.SBSP)new CompiledTagInterface(1, new Map(In("ce.map"))).Header.GetChunk(0)).bsp.GetChunk(0);
        Assert.Equal(unchecked((int)0x80000002), BitConverter.ToInt32(File.ReadAllBytes(In("ce.map")), ((core.H1.SBSP.BSP.BSP3DNode)cebsp.bsp_3d_nodes.GetChunk(1)).backchild.MapOffset));
        var node = (core.H2.SBSP.BSP.BSP3DNode)bsp.bsp_3d_nodes.GetChunk(1);
        // Chunk 1 of each block is checked because H1Bsp gives chunk i the plane index i+1, plane
        // D 4+i and vertex Z 3+i. For i = 1 these are 2, 5 and 4.
        Assert.Equal(new int[] { 2, 2, 0x80, 3, 4 }, new int[] { node.plane_index.Value, node.backchild.Value, node.backchild_high.Value, node.frontchild.Value, node.frontchild_high.Value });
        var plane = ((core.H2.SBSP.BSP.BSP_Plane)bsp.bsp_planes.GetChunk(1)).plane;
        Assert.Equal(new[] { 1f, 2f, 3f, 5f }, new[] { plane.I, plane.J, plane.K, plane.D });
        var leaf = (core.H2.SBSP.BSP.Leaf)bsp.bsp_leaves.GetChunk(1);
        Assert.Equal(new int[] { 1, 2, 3 }, new int[] { leaf.flags.Value, leaf.bsp2drefcount.Value, leaf.bsp2drefindex.Value });
        var reference = (core.H2.SBSP.BSP.BSP_2D_Reference)bsp.bsp_2d_references.GetChunk(1);
        // The HaloCE value 0x80000005 becomes the short 0x8005: the top bit moves from bit 31 to
        // bit 15 and the low bits stay. Likewise 0x80000001 becomes 0x8001, while 4, with no top
        // bit, stays 4.
        Assert.Equal(new int[] { 1, unchecked((short)0x8005) }, new int[] { reference.plane_index.Value, reference.bsp_2d_node_index.Value });
        var node2 = (core.H2.SBSP.BSP.BSP_2D_Node)bsp.bsp_2d_nodes.GetChunk(1);
        Assert.Equal(new[] { 0.5f, 0.25f, 2f }, new[] { node2.plane.I, node2.plane.J, node2.plane.D });
        Assert.Equal(new int[] { unchecked((short)0x8001), 4 }, new int[] { node2.leftchild.Value, node2.rightchild.Value });
        var surface = (core.H2.SBSP.BSP.BSP_Surface)bsp.bsp_surfaces.GetChunk(1);
        Assert.Equal(new int[] { 1, 2, 3, 4, 5 }, new int[] { surface.plane_index.Value, surface.first_edge.Value, surface.flags.Value, surface.breakablesurface_index.Value, surface.collision_material_index.Value });
        var edge = (core.H2.SBSP.BSP.Edge)bsp.bsp_edges.GetChunk(1);
        Assert.Equal(new short[] { 1, 2, 3, 4, 5, 6 }, new[] { edge.StartVertex.Value, edge.EndVertex.Value, edge.ForwardEdge.Value, edge.ReverseEdge.Value, edge.LeftSurface.Value, edge.RightSurface.Value });
        var vertex = (core.H2.SBSP.BSP.Vertice)bsp.bsp_vertices.GetChunk(1);
        Assert.Equal(new[] { 1f, 2f, 4f }, new[] { vertex.vertice.X, vertex.vertice.Y, vertex.vertice.Z });
        Assert.Equal(7, vertex.firstedge.Value);

        byte[] after = File.ReadAllBytes(h2);
        // The header int at offset 8 must match the new file length.
        Assert.Equal(after.Length, BitConverter.ToInt32(after, 8));
        // Outside the sbsp meta of the converted map, every byte from 12 up to the old length must
        // be unchanged. Starting at 12 skips the header up to and including the length at 8.
        for (int i = 12; i < before.Length; i++)
            if (i < map.Meta[4].Offset || i >= map.Meta[4].Offset + map.Meta[4].Size) Assert.Equal(before[i], after[i]);
    }

    [Fact]
    public void TheCollisionBspConverterListsRegionsAndPermutations()
    {
        Open(Maps.HaloCE(In("ce.map")));
        Select("coll", "objects\\coll");
        string[] names = null;
        // The callback reads the converter's tree and then closes the form.
        UI.Answer(() => UI.Click(Form, "toolStripMenuItem1"), (Action<Form>)(converter =>
        {
            TreeView tree = UI.Field<TreeView>(converter, "treeView1");
            names = new[] { tree.Nodes[0].Text }.Concat(tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text)).ToArray();
            converter.Close();
        }));
        // The region body is the root, and the two permutations Maps.Collision gives it are its
        // children.
        Assert.Equal(new[] { "body", "base", "damaged" }, names);
    }

    [Fact]
    public void ASoundShowsItsRawDataFromTheUghTag()
    {
        Open(Maps.Halo2(In("test.map")));
        Select("snd!", "sound\\beep");
        // The snd! tag shows, under Sound_Resource, the raw data of the ugh tag: the SoundBytes
        // written at 0xF00.
        Assert.Equal(Maps.SoundBytes, Value("Chunk 0/Sound_Resource/Sound Raw Data/Chunk 0/Sound Raw/Raw_Data"));
    }
}
