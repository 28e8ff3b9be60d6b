using core.TagInterface;

namespace core.H2
{
    /// <summary>
    /// The Halo2 decoration tag. Nothing of it is read: it opens with no fields.
    /// </summary>
    public class DECR : TagBlockLayout
    {
        public static readonly DECR Layout = new DECR();
    }
}
