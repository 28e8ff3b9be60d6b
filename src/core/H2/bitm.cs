using core.TagInterface;

namespace core.H2
{
    /// <summary>
    /// The Halo2 bitmap tag. Nothing of it is read: it opens with no fields.
    /// </summary>
    public class bitm : TagBlockLayout
    {
        public static readonly bitm Layout = new bitm();
    }
}
