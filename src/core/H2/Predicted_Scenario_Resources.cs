/*
 * Describes a Halo 2 layout of nineteen tag blocks, each built from a scenario block layout and
 * grouped in a fixed order by a TagBlockLayout, with a shared static Layout instance and a nested
 * one-byte layout for the sky index entries. The field initializers create every block before the
 * constructor body runs, so the constructor only has to register them in sequence.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace core.H2
{
	public class Predicted_Scenario_Resources : core.TagInterface.TagBlockLayout
	{
		/// <summary>
		/// Most blocks get an empty name; only the decal palette, decal placement and decorators
		/// blocks carry a name string.
		/// </summary>
		public TagInterface.TagBlock obstacle_pallete = new TagInterface.TagBlock("",scnr.Obstacle_Palette_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock obstacle_placement = new TagInterface.TagBlock("", scnr.Obstacle_Placement_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock light_pallete = new TagInterface.TagBlock("", scnr.Light_Palette_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock light_placement = new TagInterface.TagBlock("", scnr.Light_Placement_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock scenery_pallete = new TagInterface.TagBlock("", scnr.Scenery_Palette_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock scenery_placement = new TagInterface.TagBlock("", scnr.Scenery_Placement_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock machine_pallete = new TagInterface.TagBlock("", scnr.Machine_Palette_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock machine_placement = new TagInterface.TagBlock("", scnr.Machine_Placement_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock control_pallete = new TagInterface.TagBlock("", scnr.Control_Palette_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock control_placement = new TagInterface.TagBlock("", scnr.Control_Placement_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock device_groups = new TagInterface.TagBlock("", scnr.Device_Groups_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock decal_pallete = new TagInterface.TagBlock("decal_pallete", scnr.Decal_Palette_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock decal_placement = new TagInterface.TagBlock("decal_placement", scnr.Decal_Placement_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock sky_pallete = new TagInterface.TagBlock("", scnr.Skies_Layout.Layout, Map.HaloVersionEnum.Halo2);
		/// <summary>
		/// Unlike its neighbours, this block uses the nested Sky_Cluster_Index layout below, so
		/// building any instance first runs that class's static Layout initializer.
		/// </summary>
		public TagInterface.TagBlock sky_indexes = new TagInterface.TagBlock("", Sky_Cluster_Index.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock sound_scenery_palette = new TagInterface.TagBlock("", scnr.Sound_Scenery_Palette_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock sound_scenery_placement = new TagInterface.TagBlock("", scnr.Sound_Scenery_Placement_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock looping_sounds = new TagInterface.TagBlock("", scnr.Ambient_Sounds_Layout.Layout, Map.HaloVersionEnum.Halo2);
		public TagInterface.TagBlock decorators = new TagInterface.TagBlock("decorators", scnr.Decorators_Layout.Layout, Map.HaloVersionEnum.Halo2);

		/// <summary>
		/// Built once, when the class is first used, through the same constructor, so it holds its
		/// own nineteen block objects, separate from those of any other instance.
		/// </summary>
		public static readonly Predicted_Scenario_Resources Layout = new Predicted_Scenario_Resources();

		public Predicted_Scenario_Resources()
		{
			// The blocks are registered in this sequence, and code that walks a layout, like the
			// compiler's foreach over each chunk layout, meets them in the order the layout keeps,
			// so inserting or moving a line changes the position of every later block.
			this.Add(obstacle_pallete);
			this.Add(obstacle_placement);
			this.Add(light_pallete);
			this.Add(light_placement);
			this.Add(scenery_pallete);
			this.Add(scenery_placement);
			this.Add(machine_pallete);
			this.Add(machine_placement);
			this.Add(control_pallete);
			this.Add(control_placement);
			this.Add(device_groups);
			this.Add(decal_pallete);
			this.Add(decal_placement);
			this.Add(sky_pallete);
			this.Add(sky_indexes);
			this.Add(sound_scenery_palette);
			this.Add(sound_scenery_placement);
			this.Add(looping_sounds);
			this.Add(decorators);
		}



		/// <summary>
		/// Layout for a single sky index entry: one byte-sized integer named index.
		/// </summary>
		public class Sky_Cluster_Index : core.TagInterface.TagBlockLayout
		{
			public TagInterface.ByteInteger Index = new TagInterface.ByteInteger("index");
			public static readonly Sky_Cluster_Index Layout = new Sky_Cluster_Index();
			public Sky_Cluster_Index()
			{
				this.Add(Index);
			}
		}
	}
}
