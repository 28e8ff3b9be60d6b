using core.TagInterface;

namespace core.H2
{
    /// <summary>
    /// The Halo2 particle model tag. Nothing of it is read: it opens with no fields.
    /// </summary>
    public class PRTM : TagBlockLayout
    {
        public static readonly PRTM Layout = new PRTM();
    }
}
