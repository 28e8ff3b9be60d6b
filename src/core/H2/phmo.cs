using core.TagInterface;

namespace core.H2
{
    /// <summary>
    /// The Halo2 physics model tag. Nothing of it is read: it opens with no fields.
    /// </summary>
    public class phmo : TagBlockLayout
    {
        public static readonly phmo Layout = new phmo();
    }
}
