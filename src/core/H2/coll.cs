using core.TagInterface;

namespace core.H2
{
    /// <summary>
    /// The Halo2 collision model tag. Nothing of it is read: it opens with no fields.
    /// </summary>
    public class coll : TagBlockLayout
    {
        public static readonly coll Layout = new coll();
    }
}
