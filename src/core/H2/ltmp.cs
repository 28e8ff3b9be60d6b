using core.TagInterface;

namespace core.H2
{
    /// <summary>
    /// The Halo2 lightmap tag. Nothing of it is read: it opens with no fields.
    /// </summary>
    public class ltmp : TagBlockLayout
    {
        public static readonly ltmp Layout = new ltmp();
    }
}
