using core.TagInterface;

namespace core.H2
{
    /// <summary>
    /// The Halo2 globals tag. Nothing of it is read: it opens with no fields.
    /// </summary>
    public class matg : TagBlockLayout
    {
        public static readonly matg Layout = new matg();
    }
}
