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
	}
}
