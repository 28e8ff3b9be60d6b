/*
 * Declares the field layout of the ugh_ tag, with every block tagged HaloVersionEnum.Halo2, as a
 * tree of TagBlockLayout classes. Each class lists its fields through Add in its constructor.
 * Readers such as RecursivelyReadElements enumerate that list, so the Add order is the order in
 * which fields are read. Each layout class exposes one shared static Layout instance, and each
 * TagBlock field is built from that instance. Child blocks nest at most two levels below the root,
 * under Unknown51 and Unknown73. Raw payload fields appear only in Sound_Raw_Data68 and
 * Diff_Model_Raw_Data87.
 */
using System;
using core;
using core.IO;
using static core.Map;
using core.TagInterface;
namespace core.H2
{
	/// <summary>
	/// The root layout holds eleven child TagBlock fields and no plain value fields.
	/// </summary>
	public class ugh_ : TagBlockLayout
    {
        public TagBlock Unknown4 = new TagBlock("Unknown4", Unknown4_Layout.Layout, HaloVersionEnum.Halo2);
		public TagBlock Unknown17 = new TagBlock("Unknown17", Unknown17_Layout.Layout, HaloVersionEnum.Halo2);
		public TagBlock Sound_Names25 = new TagBlock("Sound Names25", Sound_Names25_Layout.Layout, HaloVersionEnum.Halo2);
		public TagBlock Unknown28 = new TagBlock("Unknown28", Unknown28_Layout.Layout, HaloVersionEnum.Halo2);
		public TagBlock Sound_Permutations35 = new TagBlock("Sound Permutations35", Sound_Permutations35_Layout.Layout, HaloVersionEnum.Halo2);
		public TagBlock Sound_Choices44 = new TagBlock("Sound Choices44", Sound_Choices44_Layout.Layout, HaloVersionEnum.Halo2);
		public TagBlock Unknown51 = new TagBlock("Unknown51", Unknown51_Layout.Layout, HaloVersionEnum.Halo2);
		/// <summary>
		/// Zero65 and Sound_Raw_Data68 pass an extra argument of 4 to the TagBlock constructor,
		/// which the other root blocks do not.
		/// </summary>
		public TagBlock Zero65 = new TagBlock("Zero65", Zero65_Layout.Layout, HaloVersionEnum.Halo2, 4);
		public TagBlock Sound_Raw_Data68 = new TagBlock("Sound Raw Data68", Sound_Raw_Data68_Layout.Layout, HaloVersionEnum.Halo2, 4);
		public TagBlock Unknown73 = new TagBlock("Unknown73", Unknown73_Layout.Layout, HaloVersionEnum.Halo2);
		public TagBlock Diff_Model_Raw_Data87 = new TagBlock("Diff Model Raw Data87", Diff_Model_Raw_Data87_Layout.Layout, HaloVersionEnum.Halo2);
        /// <summary>
        /// Readers enumerate this list, not the declared fields, so reordering or dropping an Add
        /// changes what is read from a tag.
        /// </summary>
        public ugh_()
        {
			this.Add(Unknown4);
			this.Add(Unknown17);
			this.Add(Sound_Names25);
			this.Add(Unknown28);
			this.Add(Sound_Permutations35);
			this.Add(Sound_Choices44);
			this.Add(Unknown51);
			this.Add(Zero65);
			this.Add(Sound_Raw_Data68);
			this.Add(Unknown73);
			this.Add(Diff_Model_Raw_Data87);
        }
		/// <summary>
		/// The shared root instance is created on first use of ugh_. Building it triggers
		/// construction of every nested Layout that its TagBlock fields refer to.
		/// </summary>
		public static readonly ugh_ Layout = new ugh_();
		/// <summary>
		/// Each chunk holds six RealFloats, two ShortIntegers, two RealFloats labelled Pi and a
		/// Padding of 20. Field names carry numeric suffixes, but the label strings repeat, so
		/// labels are not unique within a chunk.
		/// </summary>
		public class Unknown4_Layout : TagBlockLayout
        {
            public RealFloat Unknown = new RealFloat("Unknown");
			public RealFloat Unknown_0 = new RealFloat("Unknown");
			public RealFloat Unknown_1 = new RealFloat("Unknown");
			public RealFloat Unknown_2 = new RealFloat("Unknown");
			public RealFloat Unknown_3 = new RealFloat("Unknown");
			public RealFloat Unknown_4 = new RealFloat("Unknown");
			public ShortInteger No_Name = new ShortInteger("No_Name");
			public ShortInteger No_Name_0 = new ShortInteger("No_Name");
			public RealFloat Pi = new RealFloat("Pi");
			public RealFloat Pi_0 = new RealFloat("Pi");
			public Padding Padding = new Padding("Padding", 20);
            public Unknown4_Layout()
            {
				this.Add(Unknown);
				this.Add(Unknown_0);
				this.Add(Unknown_1);
				this.Add(Unknown_2);
				this.Add(Unknown_3);
				this.Add(Unknown_4);
				this.Add(No_Name);
				this.Add(No_Name_0);
				this.Add(Pi);
				this.Add(Pi_0);
				this.Add(Padding);
            }
			public static readonly Unknown4_Layout Layout = new Unknown4_Layout();
        }
		/// <summary>
		/// Each chunk holds two RealFloats, two ShortIntegers, then two RealFloats labelled One, in
		/// that order.
		/// </summary>
		public class Unknown17_Layout : TagBlockLayout
        {
            public RealFloat Unknown = new RealFloat("Unknown");
			public RealFloat Unknown_0 = new RealFloat("Unknown");
			public ShortInteger No_Name = new ShortInteger("No_Name");
			public ShortInteger No_Name_0 = new ShortInteger("No_Name");
			public RealFloat One = new RealFloat("One");
			public RealFloat One_0 = new RealFloat("One");
            public Unknown17_Layout()
            {
				this.Add(Unknown);
				this.Add(Unknown_0);
				this.Add(No_Name);
				this.Add(No_Name_0);
				this.Add(One);
				this.Add(One_0);
            }
			public static readonly Unknown17_Layout Layout = new Unknown17_Layout();
        }
		/// <summary>
		/// Each chunk holds a single StringID, so this block is a plain list of names.
		/// </summary>
		public class Sound_Names25_Layout : TagBlockLayout
        {
            public StringID Name = new StringID("Name");
            public Sound_Names25_Layout()
            {
				this.Add(Name);
            }
			public static readonly Sound_Names25_Layout Layout = new Sound_Names25_Layout();
        }
		/// <summary>
		/// Each chunk holds five ShortIntegers that differ only in their field-name suffix.
		/// </summary>
		public class Unknown28_Layout : TagBlockLayout
        {
            public ShortInteger No_Name = new ShortInteger("No_Name");
			public ShortInteger No_Name_0 = new ShortInteger("No_Name");
			public ShortInteger No_Name_1 = new ShortInteger("No_Name");
			public ShortInteger No_Name_2 = new ShortInteger("No_Name");
			public ShortInteger No_Name_3 = new ShortInteger("No_Name");
            public Unknown28_Layout()
            {
				this.Add(No_Name);
				this.Add(No_Name_0);
				this.Add(No_Name_1);
				this.Add(No_Name_2);
				this.Add(No_Name_3);
            }
			public static readonly Unknown28_Layout Layout = new Unknown28_Layout();
        }
		/// <summary>
		/// A chunk mixes ShortInteger and ByteInteger fields: two shorts, two bytes (the second
		/// labelled Chunk), then three shorts ending with Index and chunkCount.
		/// </summary>
		public class Sound_Permutations35_Layout : TagBlockLayout
        {
            public ShortInteger No_Name = new ShortInteger("No_Name");
			public ShortInteger No_Name_0 = new ShortInteger("No_Name");
			public ByteInteger No_Name_1 = new ByteInteger("No_Name");
			public ByteInteger Chunk = new ByteInteger("Chunk");
			public ShortInteger No_Name_2 = new ShortInteger("No_Name");
			public ShortInteger Index = new ShortInteger("Index");
			public ShortInteger chunkCount = new ShortInteger("chunkCount");
            public Sound_Permutations35_Layout()
            {
				this.Add(No_Name);
				this.Add(No_Name_0);
				this.Add(No_Name_1);
				this.Add(Chunk);
				this.Add(No_Name_2);
				this.Add(Index);
				this.Add(chunkCount);
            }
			public static readonly Sound_Permutations35_Layout Layout = new Sound_Permutations35_Layout();
        }
		/// <summary>
		/// Each chunk holds two ShortIntegers, two LongIntegers, then the Index and chunkCount
		/// ShortIntegers. Its second field's label is the lowercase "unknown".
		/// </summary>
		public class Sound_Choices44_Layout : TagBlockLayout
        {
            public ShortInteger Name_Index = new ShortInteger("Name Index");
			public ShortInteger unk1 = new ShortInteger("unknown");
			public LongInteger Unknown = new LongInteger("Unknown");
			public LongInteger Unknown_0 = new LongInteger("Unknown");
			public ShortInteger Index = new ShortInteger("Index");
			public ShortInteger chunkCount = new ShortInteger("chunkCount");
            public Sound_Choices44_Layout()
            {
				this.Add(Name_Index);
				this.Add(unk1);
				this.Add(Unknown);
				this.Add(Unknown_0);
				this.Add(Index);
				this.Add(chunkCount);
            }
			public static readonly Sound_Choices44_Layout Layout = new Sound_Choices44_Layout();
        }
		/// <summary>
		/// A nested block sits between a Padding of 20 and a Padding of 24. Those paddings are read
		/// around the child block's own entry in this chunk.
		/// </summary>
		public class Unknown51_Layout : TagBlockLayout
        {
			public Padding Padding = new Padding("Padding", 20);
			public TagBlock Unknown53 = new TagBlock("Unknown53", Unknown53_Layout.Layout, HaloVersionEnum.Halo2);
			public Padding Padding_0 = new Padding("Padding", 24);
            public Unknown51_Layout()
            {
				this.Add(Padding);
				this.Add(Unknown53);
				this.Add(Padding_0);
            }
			public static readonly Unknown51_Layout Layout = new Unknown51_Layout();
			/// <summary>
			/// A second-level block with a LongInteger labelled One and a Padding of 4. Two pairs
			/// of RealFloats labelled 800 and 8000 follow, each pair followed by a Padding of 24.
			/// </summary>
			public class Unknown53_Layout : TagBlockLayout
            {
                public LongInteger One = new LongInteger("One");
				public Padding Padding = new Padding("Padding", 4);
				public RealFloat _800 = new RealFloat("800");
				public RealFloat _8000 = new RealFloat("8000");
				public Padding Padding_0 = new Padding("Padding", 24);
				public RealFloat _800_0 = new RealFloat("800");
				public RealFloat _8000_0 = new RealFloat("8000");
				public Padding Padding_1 = new Padding("Padding", 24);
                public Unknown53_Layout()
                {
					this.Add(One);
					this.Add(Padding);
					this.Add(_800);
					this.Add(_8000);
					this.Add(Padding_0);
					this.Add(_800_0);
					this.Add(_8000_0);
					this.Add(Padding_1);
                }
				public static readonly Unknown53_Layout Layout = new Unknown53_Layout();
            }
        }
		/// <summary>
		/// A single Padding of 1 is the only field in each chunk.
		/// </summary>
		public class Zero65_Layout : TagBlockLayout
        {
            public Padding Padding = new Padding("Padding", 1);
            public Zero65_Layout()
            {
				this.Add(Padding);
            }
			public static readonly Zero65_Layout Layout = new Zero65_Layout();
        }
		/// <summary>
		/// A Sound_Raw payload field followed by a Padding of 4. Sound_Raw is not one of the
		/// element types RecursivelyReadElements reads a payload for.
		/// </summary>
		public class Sound_Raw_Data68_Layout : TagBlockLayout
        {
            public Sound_Raw Sound_Raw = new Sound_Raw("Sound Raw", HaloVersionEnum.Halo2);
			public Padding Padding = new Padding("Padding", 4);
            public Sound_Raw_Data68_Layout()
            {
				this.Add(Sound_Raw);
				this.Add(Padding);
            }
			public static readonly Sound_Raw_Data68_Layout Layout = new Sound_Raw_Data68_Layout();
        }
		/// <summary>
		/// Two nested blocks, then separate Paddings of 4 and 8, kept as two fields in that order.
		/// </summary>
		public class Unknown73_Layout : TagBlockLayout
        {
            public TagBlock Unknown74 = new TagBlock("Unknown74", Unknown74_Layout.Layout, HaloVersionEnum.Halo2);
			public TagBlock Unknown81 = new TagBlock("Unknown81", Unknown81_Layout.Layout, HaloVersionEnum.Halo2);
			public Padding Padding = new Padding("Padding", 4);
			public Padding Padding_0 = new Padding("Padding", 8);
            public Unknown73_Layout()
            {
				this.Add(Unknown74);
				this.Add(Unknown81);
				this.Add(Padding);
				this.Add(Padding_0);
            }
			public static readonly Unknown73_Layout Layout = new Unknown73_Layout();
			public class Unknown74_Layout : TagBlockLayout
            {
                public ShortInteger No_Name = new ShortInteger("No_Name");
				public ShortInteger No_Name_0 = new ShortInteger("No_Name");
				public RealFloat No_Name_1 = new RealFloat("No_Name");
				public LongInteger No_Name_2 = new LongInteger("No_Name");
				public LongInteger No_Name_3 = new LongInteger("No_Name");
                public Unknown74_Layout()
                {
					this.Add(No_Name);
					this.Add(No_Name_0);
					this.Add(No_Name_1);
					this.Add(No_Name_2);
					this.Add(No_Name_3);
                }
				public static readonly Unknown74_Layout Layout = new Unknown74_Layout();
            }
			/// <summary>
			/// A one-field layout whose only entry is a Padding of 4.
			/// </summary>
			public class Unknown81_Layout : TagBlockLayout
            {
                public Padding Padding = new Padding("Padding", 4);
                public Unknown81_Layout()
                {
					this.Add(Padding);
                }
				public static readonly Unknown81_Layout Layout = new Unknown81_Layout();
            }
        }
		public class Diff_Model_Raw_Data87_Layout : TagBlockLayout
        {
            public Padding Padding = new Padding("Padding", 8);
			/// <summary>
			/// A Raw_Tag_Block of raw type H2_ugh_coconuts with a fresh, empty TagBlockLayout. When
			/// RecursivelyReadElements meets it, it reads this field's raw payload and queues its
			/// Resource_Block as a further block to read.
			/// </summary>
			public Raw_Tag_Block Visual_Raw = new Raw_Tag_Block("Visual Raw", HaloVersionEnum.Halo2, core.TagInterface.Data.RawDataTypes.H2_ugh_coconuts, new TagBlockLayout());
            public Diff_Model_Raw_Data87_Layout()
            {
				this.Add(Padding);
				this.Add(Visual_Raw);
            }
			public static readonly Diff_Model_Raw_Data87_Layout Layout = new Diff_Model_Raw_Data87_Layout();
        }
    }
}
