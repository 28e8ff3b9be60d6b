/*
 * Exercises the model viewer. One test renders a Halo 2 map's model permutation into a 200 by 200
 * window, counts its red pixels, then raises an Up key press on the window and checks that the
 * camera moved. Another checks that the Halo CE viewer ends up with no model once a timer closes
 * its window. A third round-trips a normal through compression. Each test inherits Session, so it
 * runs in its own temporary folder with the editor's main window open.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using core;
using Microsoft.DirectX;
using Model;
using Render;
using Xunit;

public class ModelTests : Session
{
    [Fact]
    public void TheCubesEdgesAreDrawnAndTheArrowKeysMoveTheView()
    {
        Map map = new Map(Maps.Halo2(In("test.map")));
        Form window = new Form();
        window.ClientSize = new Size(200, 200);
        window.Show();
        Renderer renderer = new Renderer(window);
        Camera camera = new Camera(window);
        H2Model model = new H2Model(new CompiledTagInterface(0, map), renderer);
        renderer.Render_Device.Transform.Projection = Matrix.PerspectiveFovRH(1.33f, 1.0f, 0.1f, 1000.0f);
        renderer.Render_Device.Transform.View = Matrix.LookAtRH(camera.Position_Vector, camera.LookAt_Vector, camera.Up_Vector);
        renderer.BeginScene(Color.White);
        model.DrawPermutation(0, 0, Model.Model.QualityLevel.High, renderer, Model.Model.ShadingMode.Shaded_WireFrame);
        renderer.EndScene();
        Bitmap drawn = renderer.Render_Device.BackBuffer;
        // Counts exact red pixels; 200 to 8000 of the 40000 count as edges drawn, while the corner
        // pixel at (2, 2) must keep the white clear colour.
        int red = 0;
        for (int x = 0; x < 200; x++)
            for (int y = 0; y < 200; y++)
                if (drawn.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) red++;
        Assert.InRange(red, 200, 8000);
        Assert.Equal(Color.White.ToArgb(), drawn.GetPixel(2, 2).ToArgb());

        Vector3 start = camera.Position_Vector;
        // OnKeyDown is protected on Control, so it is called through reflection to raise KeyDown
        // as a real press would; the 50 ms pause lets time pass before Update is called.
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { new KeyEventArgs(Keys.Up) });
        System.Threading.Thread.Sleep(50);
        camera.Update();
        // Up is expected to move the camera towards smaller X and Z at once.
        Assert.True(camera.Position_Vector.X < start.X && camera.Position_Vector.Z < start.Z);
        window.Close();
    }

    [Fact]
    public void TheViewerDrawsNothingForAHaloCEMapAndReturnsWhenItsWindowCloses()
    {
        Map map = new Map(Maps.HaloCE(In("ce.map")));
        Form window = new Form();
        window.Show();
        // The Model_Renderer constructor returns only when its window closes, so this timer closes
        // the window after 100 ms to let the test go on.
        Timer close = new Timer();
        close.Interval = 100;
        close.Tick += delegate { window.Close(); };
        close.Start();
        Assert.Null(new Model_Renderer(new CompiledTagInterface(map.SBSP.sbsp[0].tagnumber, map), window, window).model);
        close.Dispose();
    }

    [Fact]
    public void ANormalWithNegativeComponentsKeepsThemWhenCompressed()
    {
        // Compression loses precision, so each component is compared to two decimal places only.
        Vector3 normal = Model.Model.DecompressNormal(Model.Model.CompressNormal(new Vector3(-0.6f, 0.8f, -1f)));
        Assert.Equal(-0.6f, normal.X, 2);
        Assert.Equal(0.8f, normal.Y, 2);
        Assert.Equal(-1f, normal.Z, 2);
    }
}
