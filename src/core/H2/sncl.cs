using core.TagInterface;

namespace core.H2
{
    /// <summary>
    /// The Halo2 sound class tag. Nothing of it is read: it opens with no fields.
    /// </summary>
    public class sncl : TagBlockLayout
    {
        public static readonly sncl Layout = new sncl();
    }
}
