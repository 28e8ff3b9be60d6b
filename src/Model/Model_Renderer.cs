using System;
using System.Windows.Forms;
using Microsoft.DirectX;
using core;

namespace Model
{
	public class Model_Renderer
	{
		
		public H2Model model;
		private Render.Renderer renderer;
		private Render.Camera camera;
		public Model_Renderer(core.MetaInterface modelinterface, Control control, Form form)
		{
			this.renderer = new Render.Renderer(control);
			this.camera = new Render.Camera(form);
			form.MouseDown += form_MouseDown;
			// Only Halo2 maps build a model; for any other type, model stays null and nothing is
			// drawn.
			switch(modelinterface.Type)
			{
				case core.Map.HaloVersionEnum.Halo2:
					this.model = new H2Model(modelinterface, this.renderer);
					break;
			}
			renderer.Render_Device.Transform.World = Matrix.Identity;
			// Field of view 1.33 radians, square aspect, depth range 0.1 to 1000.
			renderer.Render_Device.Transform.Projection = Matrix.PerspectiveFovRH(1.33f, 1.0f, 0.1f, 1000.0f);
			// The loop runs until the form closes, so the constructor returns only then; DoEvents
			// keeps the window handling its messages.
			while (form.Created)
			{
				//assign camera to transformation
				this.camera.Update();
				this.renderer.Render_Device.Transform.View = Matrix.LookAtRH(this.camera.Position_Vector, this.camera.LookAt_Vector, this.camera.Up_Vector);
				renderer.BeginScene(System.Drawing.Color.White);
				if (model != null) model.DrawPermutation(0, 0, Model.QualityLevel.High, this.renderer, Model.ShadingMode.Shaded_WireFrame);
				renderer.EndScene();
				Application.DoEvents();
			}
		}
		private void form_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				camera.UpdateCameraWithMouse(e.X, e.Y);
			}
		}
	}
}
