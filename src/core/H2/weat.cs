using core.TagInterface;

namespace core.H2
{
    /// <summary>
    /// The Halo2 weather tag. Nothing of it is read: it opens with no fields.
    /// </summary>
    public class weat : TagBlockLayout
    {
        public static readonly weat Layout = new weat();
    }
}
