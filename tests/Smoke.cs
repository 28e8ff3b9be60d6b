using System;
using System.IO;
using System.Windows.Forms;
using core;
using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
public class Smoke
{
    [Fact]
    public void Runs()
    {
        string dir = Path.Combine(Path.GetTempPath(), "t" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string path = Maps.Halo2(Path.Combine(dir, "a.map"));
        HaloForm form = new HaloForm();
        form.Show();
        UI.Answer(() => UI.Click(form, "OpenHaloMapButton"), path);
        Console.WriteLine("after: " + form.Text);
        UI.Answer(() => MessageBox.Show("hi"));
        Console.WriteLine("after mb " + string.Join("|", UI.Messages));
    }
}
