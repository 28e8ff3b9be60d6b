using System;
using System.IO;
using core;
using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
public class Smoke
{
    [Fact]
    public void Runs()
    {
        Tag_Layouts.Layouts = new Tag_Layouts();
        string dir = Path.Combine(Path.GetTempPath(), "t" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Map map = new Map(Maps.Halo2(Path.Combine(dir, "a.map")));
        for (int i = 0; i < map.Meta.Length; i++)
        {
            Console.WriteLine($"{i} {map.Meta[i].TagType} {map.FileName[i].Name} off={map.Meta[i].Offset:X} size={map.Meta[i].Size} magic={map.Meta[i].Magic:X}");
            Meta m = new Meta(i, ref map);
            if (m.Interface.Header == null) { Console.WriteLine(" no def"); continue; }
            byte[] c = TagCompiler.CompileMetaFromTagInterface(m.Interface, m.Offset, m.Magic).MS.ToArray();
            Console.WriteLine($" compiled {c.Length} equal={System.Linq.Enumerable.SequenceEqual(c, m.MS.ToArray())}");
        }
        Map ce = new Map(Maps.HaloCE(Path.Combine(dir, "ce.map")));
        for (int i = 0; i < ce.Meta.Length; i++)
        {
            Console.WriteLine($"{i} {ce.Meta[i].TagType} {ce.FileName[i].Name} off={ce.Meta[i].Offset:X} size={ce.Meta[i].Size} magic={ce.Meta[i].Magic:X}");
            Meta m = new Meta(i, ref ce);
            if (m.Interface.Header == null) { Console.WriteLine(" no def"); continue; }
            byte[] c = TagCompiler.CompileMetaFromTagInterface(m.Interface, m.Offset, m.Magic).MS.ToArray();
            Console.WriteLine($" compiled {c.Length} equal={System.Linq.Enumerable.SequenceEqual(c, m.MS.ToArray())}");
        }
    }
}
