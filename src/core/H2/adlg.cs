using core.TagInterface;

namespace core.H2
{
    /// <summary>
    /// The Halo2 ai dialogue tag. Nothing of it is read: it opens with no fields.
    /// </summary>
    public class adlg : TagBlockLayout
    {
        public static readonly adlg Layout = new adlg();
    }
}
