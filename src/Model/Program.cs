/*
 * Starts the Windows Forms message loop on Form1, which then asks for a map.
 */
using System;
using System.Windows.Forms;
using core;

namespace Model
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1());
		}
	}
}
