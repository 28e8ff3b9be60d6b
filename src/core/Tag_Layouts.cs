using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using core.TagInterface;
using static core.Map;

namespace core
{
    /// <summary>
    /// The tag categories of each map version, and where each version's tag files go.
    /// </summary>
    public class Tag_Layouts
    {
        public static Tag_Layouts Layouts;

        private Tag_Category halo2 = new core.H2.H2TagCategory();
        private Tag_Category halo1 = new core.H1.H1TagCategory();

        public static Tag_Category GetTagCategory(HaloVersionEnum haloversion)
        {
            return haloversion == HaloVersionEnum.Halo2 ? Layouts.halo2 : Layouts.halo1;
        }

        /// <summary>
        /// The tag folder set in the Settings dialog, ending in a separator.
        /// </summary>
        public static string GetTagPath(HaloVersionEnum haloversion)
        {
            return haloversion == HaloVersionEnum.Halo2 ? ProgramSettings.H2_Tag_Path : ProgramSettings.H1_Tag_Path;
        }
    }

    /// <summary>
    /// The tag definitions of one map version.
    /// </summary>
    public class Tag_Category : List<TagDefinition>
    {
        private HaloVersionEnum haloversion;

        public Tag_Category(HaloVersionEnum haloversion)
        {
            this.haloversion = haloversion;
        }

        public new void Add(TagDefinition definition)
        {
            definition.HaloVersion = haloversion;
            base.Add(definition);
        }

        /// <summary>
        /// The definition of a tag type, or null when there is none or its layout can't be had.
        /// </summary>
        public TagDefinition GetTagDefinitionByTagType(string tagtype)
        {
            TagDefinition definition = Find(d => d.TagType == tagtype);
            return definition == null || definition.Layout == null ? null : definition;
        }
    }

    /// <summary>
    /// A tag type: its hard-coded layout, or the plugin file that describes it.
    /// </summary>
    public class TagDefinition
    {
        public enum TagMode
        {
            Hard_Coded,
            Soft_Coded,
        }

        private string tagtype;
        private TagBlockLayout layout;
        private string pluginpath;
        private string readablename;
        public HaloVersionEnum HaloVersion;

        public TagDefinition(string tagtype, string pluginpath, int version, string readablename)
            : this(tagtype, null, pluginpath, version, readablename, TagMode.Soft_Coded)
        {
        }

        public TagDefinition(string tagtype, TagBlockLayout layout, int version, string readablename)
            : this(tagtype, layout, null, version, readablename, TagMode.Hard_Coded)
        {
        }

        public TagDefinition(string tagtype, TagBlockLayout layout, string pluginpath, int version, string readablename, TagMode mode)
        {
            this.tagtype = tagtype;
            this.layout = layout;
            this.pluginpath = pluginpath;
            this.readablename = readablename;
        }

        public string TagType { get { return tagtype; } }
        public string Readable_Name { get { return readablename; } }

        /// <summary>
        /// The hard-coded layout where there is one, else the plugin's.
        /// </summary>
        public TagBlockLayout Layout { get { return layout ?? XML_Layout; } }

        /// <summary>
        /// The layout the plugin file describes (relative to the program's folder), or null when
        /// there is no such file.
        /// </summary>
        public TagBlockLayout XML_Layout
        {
            get
            {
                if (pluginpath == null) return null;
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pluginpath.Replace('\\', Path.DirectorySeparatorChar));
                if (!File.Exists(path)) return null;
                XmlDocument document = new XmlDocument();
                document.Load(path);
                return ReadLayout(document.DocumentElement);
            }
        }

        /// <summary>
        /// One field for each element, named after its BaseObjectType; a TagBlock holds its
        /// element's fields, a Padding has a size.
        /// </summary>
        private TagBlockLayout ReadLayout(XmlElement parent)
        {
            TagBlockLayout fields = new TagBlockLayout(false);
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null) continue;
                string name = element.GetAttribute("name");
                switch (element.Name)
                {
                    case "Padding": fields.Add(new Padding(name, int.Parse(element.GetAttribute("size")))); break;
                    case "TagBlock": fields.Add(new TagBlock(name, ReadLayout(element), HaloVersion)); break;
                    default:
                        Type type = typeof(BaseObject).Assembly.GetType("core.TagInterface." + element.Name, true);
                        fields.Add((BaseObject)(type.GetConstructor(new Type[] { typeof(string), typeof(HaloVersionEnum) }) != null
                            ? Activator.CreateInstance(type, name, HaloVersion) : Activator.CreateInstance(type, name)));
                        break;
                }
            }
            return fields;
        }
    }
}
