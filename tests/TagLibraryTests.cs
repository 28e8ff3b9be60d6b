using System;
using System.IO;
using System.Linq;
using core;
using core.IO;
using core.TagInterface;
using Xunit;

public class TagLibraryTests : Session
{
    static byte[] Compile(MetaInterface tag, Map map, int tagnumber)
    {
        // The offset and magic belong to the map's entry for tagnumber, so the compiled bytes can
        // be set against that same tag's meta.
        return TagCompiler.CompileMetaFromTagInterface(tag, map.Meta[tagnumber].Offset, map.Meta[tagnumber].Magic).MS.ToArray();
    }

    [Fact]
    public void EveryTagCompilesToItsMetaBytesFromTheMapAndFromItsTagFile()
    {
        foreach (string path in new[] { Maps.Halo2(In("test.map")), Maps.HaloCE(In("ce.map")) })
        {
            Map map = new Map(path);
            TagDecompiler.DecompileMap(map, false);
            for (int i = 0; i < map.Meta.Length; i++)
            {
                Meta meta = new Meta(i, ref map);
                // A layout that holds no fields has nothing to compile.
                if (meta.Interface.Header == null || meta.Interface.Header.ChunkSize == 0) continue;
                Assert.Equal(meta.MS.ToArray(), Compile(meta.Interface, map, i));
                // Builds the path from the version's tag folder, the tag name with backslashes
                // turned into the platform separator, and the layout's readable name as the
                // extension.
                string tagfile = Tag_Layouts.GetTagPath(map.HaloVersion) + map.FileName[i].Name.Replace('\\', Path.DirectorySeparatorChar) + "." + meta.Interface.Tag_Definition.Readable_Name;
                DecompiledTagInterface tag = new DecompiledTagInterface(tagfile, map.HaloVersion, false);
                Assert.Equal(meta.MS.ToArray(), Compile(tag, map, i));
            }
        }
    }

    [Fact]
    public void EndianIOReadsAndWritesInItsByteOrder()
    {
        MemoryStream ms = new MemoryStream();
        EndianIO big = new EndianIO(ms, EndianType.BigEndian);
        big.Open();
        // Big endian writes the most significant byte first: 0x01020304 as 1, 2, 3, 4, the short
        // 0x0506 as 5, 6, and 1.0f, whose IEEE 754 bits are 0x3F800000, as 3F 80 00 00.
        big.Out.Write(0x01020304);
        big.Out.Write((short)0x0506);
        big.Out.Write(1f);
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 0x3F, 0x80, 0, 0 }, ms.ToArray());
        big.In.SeekTo(0);
        Assert.Equal(0x01020304, big.In.ReadInt32());
        Assert.Equal(0x0506, big.In.ReadInt16());
        Assert.Equal(1f, big.In.ReadSingle());
        // A little-endian reader over the same stream takes those first four bytes in reverse
        // order, giving 0x04030201.
        EndianIO little = new EndianIO(ms, EndianType.LittleEndian);
        little.Open();
        little.In.SeekTo(0);
        Assert.Equal(0x04030201, little.In.ReadInt32());
    }

    [Fact]
    public void ARawPointerNamesItsFileInTheTopTwoBits()
    {
        MapTypes[] files = { MapTypes.Internal, MapTypes.MainMenu, MapTypes.MPShared, MapTypes.SPShared };
        for (int top = 0; top < 4; top++)
        {
            // Bits 30 and 31 pick the file: 0 to 3 give Internal, MainMenu, MPShared and SPShared,
            // and the pointer keeps only its low bits. For example, (2 << 30) | 0x1234 gives
            // MPShared and 0x1234, and the Bitmaps start value is overwritten.
            int pointer = (top << 30) | 0x1234;
            MapTypes file = MapTypes.Bitmaps;
            Functions.ParsePointer(ref pointer, ref file);
            Assert.Equal(files[top], file);
            Assert.Equal(0x1234, pointer);
        }
    }

    [Fact]
    public void PaddingAndEmptyBlocksWriteWhatTheFormatWants()
    {
        MemoryStream ms = new MemoryStream();
        EndianIO io = new EndianIO(ms, EndianType.LittleEndian);
        io.Open();
        // 0x13 needs 0xD bytes to reach the 0x10 boundary at 0x20, and 0x20 is already aligned and
        // adds none, so the stream holds 0xD bytes.
        Padding.Write(ref io.Out, 0x13, 0x10);
        Padding.Write(ref io.Out, 0x20, 0x10);
        Assert.Equal(0xD, ms.Length);
        TagBlock empty = new TagBlock("Empty", core.H2.mode.Region_Layout.Layout, 0, Map.HaloVersionEnum.Halo2);
        empty.Translation.Meta_Translation_Offset = 0x40;
        empty.Write(ref io.Out, 0x1000, 0x100);
        TagBlock one = new TagBlock("One", core.H2.mode.Region_Layout.Layout, 1, Map.HaloVersionEnum.HaloCE);
        one.Translation.Meta_Translation_Offset = 0x40;
        one.Write(ref io.Out, 0x1000, 0x100);
        // Read as ints from 0xD, the empty Halo 2 block gives 0, 0. The one-item Halo CE block
        // gives 1, then 0x1140 (0x1000 + 0x100 + 0x40), then 0.
        Assert.Equal(new[] { 0, 0, 1, 0x1140, 0 }, Enumerable.Range(0, 5).Select(i => BitConverter.ToInt32(ms.ToArray(), 0xD + i * 4)));
    }

    [Fact]
    public void LookupsGiveNothingForWhatTheMapOrCategoryLacks()
    {
        Map map = new Map(Maps.Halo2(In("test.map")));
        // The cube's mode tag is at index 0, and -1 means no tag of that type has the name. An
        // unknown type gives no definition, and Halo CEA's category lacks mode.
        Assert.Equal(0, map.FindByNameAndTagType("mode", "objects\\cube"));
        Assert.Equal(-1, map.FindByNameAndTagType("snd!", "objects\\cube"));
        Tag_Category halo2 = Tag_Layouts.GetTagCategory(Map.HaloVersionEnum.Halo2);
        Assert.Null(halo2.GetTagDefinitionByTagType("none"));
        Assert.NotNull(halo2.GetTagDefinitionByTagType("mode"));
        Assert.Null(Tag_Layouts.GetTagCategory(Map.HaloVersionEnum.HaloCEA).GetTagDefinitionByTagType("mode"));
    }
}
