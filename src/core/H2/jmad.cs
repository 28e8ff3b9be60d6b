using core.TagInterface;

namespace core.H2
{
    /// <summary>
    /// The Halo2 animation tag. Nothing of it is read: it opens with no fields.
    /// </summary>
    public class jmad : TagBlockLayout
    {
        public static readonly jmad Layout = new jmad();
    }
}
