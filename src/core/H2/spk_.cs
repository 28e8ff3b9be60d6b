using core.TagInterface;

namespace core.H2
{
    /// <summary>
    /// The Halo2 dialogue constants tag. Nothing of it is read: it opens with no fields.
    /// </summary>
    public class spk_ : TagBlockLayout
    {
        public static readonly spk_ Layout = new spk_();
    }
}
