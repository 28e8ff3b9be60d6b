using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;

namespace Render
{
    /// <summary>
    /// A Direct3D device drawing into a control.
    /// </summary>
    public class Renderer
    {
        private Device device;
        public Device Render_Device { get { return device; } }

        public Renderer(Control control)
        {
            PresentParameters presentparameters = new PresentParameters();
            presentparameters.Windowed = true;
            presentparameters.SwapEffect = SwapEffect.Discard;
            device = new Device(0, DeviceType.Hardware, control, CreateFlags.SoftwareVertexProcessing, presentparameters);
        }

        /// <summary>
        /// Clears the scene to the colour and begins drawing.
        /// </summary>
        public void BeginScene(Color color)
        {
            device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, color, 1.0f, 0);
            device.BeginScene();
        }

        /// <summary>
        /// Ends drawing and shows the scene.
        /// </summary>
        public void EndScene()
        {
            device.EndScene();
            device.Present();
        }
    }
}
