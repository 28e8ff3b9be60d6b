using System.Windows.Forms;

namespace Model
{
	public partial class Form1 : Form
	{
		public Form1()
		{
			// Designer-built layout sets the 292x266 client area and title.
			InitializeComponent();
		}

		/// <summary>
		/// Asks for a Halo2 map and draws its first mode tag; the renderer's loop runs until the window
		/// closes.
		/// </summary>
		protected override void OnShown(System.EventArgs e)
		{
			base.OnShown(e);
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "Map (*.map) | *.map";
			if (dialog.ShowDialog() == DialogResult.Cancel)
				return;
			core.Tag_Layouts.Layouts = new core.Tag_Layouts();
			core.Map map = new core.Map(dialog.FileName);
			int tagnumber = System.Array.FindIndex(map.Meta, t => t.TagType == "mode");
			if (tagnumber == -1)
				return;
			new Model_Renderer(new core.CompiledTagInterface(tagnumber, map), this, this);
		}

		/// <summary>
		/// Closing the window ends the program, the renderer's loop with it.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			System.Environment.Exit(0);
		}
	}
}
