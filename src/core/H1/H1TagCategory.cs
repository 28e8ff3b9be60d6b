/*
 * Builds the HaloCE tag category by adding two tag definitions, collision geometry and structure
 * BSP, each tied to its field layout.
 */
using static core.Map;

namespace core.H1
{
    /// <summary>
    /// The tag definitions of HaloCE and HaloCEA maps.
    /// </summary>
    public class H1TagCategory : Tag_Category
    {
        /// <summary>
        /// These are static, so every category instance adds the same two definition objects.
        /// </summary>
        public static TagDefinition
            coll = new TagDefinition("coll", core.H1.coll.Layout, 10, "model_collision_geometry"),
            sbsp = new TagDefinition("sbsp", core.H1.SBSP.Layout, 5, "scenario_structure_bsp");

        public H1TagCategory() : base(HaloVersionEnum.HaloCE)
        {
            Add(coll);
            Add(sbsp);
        }
    }
}
