using System;
using System.IO;
using System.Windows.Forms;
using core.IO;

namespace core
{
    /// <summary>
    /// The Settings dialog: the tag folders, the shared maps that raw data may point into, and
    /// whether Decompile replaces existing tag files. The values hold while the program runs.
    /// </summary>
    public partial class ProgramSettings : Form
    {
        public static bool OverwriteExistingTags;
        public static string H1_Tag_Path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HaloCE Tags") + Path.DirectorySeparatorChar;
        public static string H2_Tag_Path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Halo2 Tags") + Path.DirectorySeparatorChar;
        public static EndianIO MP_Shared_IO;
        public static EndianIO SP_Shared_IO;
        public static EndianIO Main_Menu_IO;

        public ProgramSettings()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            H1TagPathBox.Text = H1_Tag_Path;
            H2TagPathBox.Text = H2_Tag_Path;
            OverwriteBox.Checked = OverwriteExistingTags;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            H1_Tag_Path = FolderPath(H1TagPathBox.Text);
            H2_Tag_Path = FolderPath(H2TagPathBox.Text);
            OverwriteExistingTags = OverwriteBox.Checked;
            MP_Shared_IO = OpenSharedMap(SharedMapBox.Text, MP_Shared_IO);
            SP_Shared_IO = OpenSharedMap(SPSharedMapBox.Text, SP_Shared_IO);
            Main_Menu_IO = OpenSharedMap(MainMenuMapBox.Text, Main_Menu_IO);
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private static string FolderPath(string folder)
        {
            return folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The chosen map opened for reading, or the one already open when none is chosen.
        /// </summary>
        private static EndianIO OpenSharedMap(string path, EndianIO current)
        {
            if (path == "") return current;
            EndianIO io = new EndianIO(path, EndianType.LittleEndian);
            io.Open();
            return io;
        }
    }
}
