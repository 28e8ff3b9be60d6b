/*
 * Builds the Halo 2 tag category, which registers a fixed set of tag definitions with its base
 * Tag_Category. Each definition is created once as a public static field, so other code can use it
 * directly, for example H2TagCategory.bitm, without building a category. The constructor passes
 * HaloVersionEnum.Halo2 to the base class, then hands every static definition to the inherited
 * Add. Static field initializers finish before any instance constructor body runs, so Add never
 * sees an unset field. Every H2TagCategory instance registers the same shared TagDefinition
 * objects rather than copies.
 */
using core.TagInterface;
using static core.Map;

namespace core.H2
{
    /// <summary>
    /// Holds no state of its own: the definitions are static, and the collection they are added to
    /// lives in Tag_Category.
    /// </summary>
    public class H2TagCategory : Tag_Category
    {
        #region H2 Tag Definitions
        /// <summary>
        /// Three constructor shapes appear in this list. Most entries pass a four-character code, a
        /// plugin .ent path, the number 10 and a readable name. Entries marked TagMode.Hard_Coded
        /// also pass a Layout ahead of the path. coll passes a Layout but no path. Inside this
        /// class a bare name such as bitm means the static field, so each layout type is written as
        /// core.H2.bitm and not bitm. SBSP has no field with the same name, so it needs no prefix.
        /// Codes holding characters that C# identifiers reject, such as "&lt;fx&gt;", "ant!",
        /// "sfx+" and "jpt!", use underscores in the field name, while the string keeps the exact
        /// code.
        /// </summary>
        public static TagDefinition
            _fx_ = new TagDefinition("<fx>", @"Plugins\Halo 2\_fx_.ent", 10, "effects"),
            adlg = new TagDefinition("adlg", core.H2.adlg.Layout, @"Plugins\Halo 2\adlg.ent", 10, "ai_dialogue", TagDefinition.TagMode.Hard_Coded),
            ant_ = new TagDefinition("ant!", @"Plugins\Halo 2\ant!.ent", 10, "antenna"),
            bipd = new TagDefinition("bipd", @"Plugins\Halo 2\bipd.ent", 10, "biped"),
            bitm = new TagDefinition("bitm", core.H2.bitm.Layout, @"Plugins\Halo 2\bitm.ent", 10, "bitmap", TagDefinition.TagMode.Hard_Coded),
            bloc = new TagDefinition("bloc", @"Plugins\Halo 2\bloc.ent", 10, "obstacle"),
            bsdt = new TagDefinition("bsdt", @"Plugins\Halo 2\bsdt.ent", 10, "breakable_surface"),
            char_ = new TagDefinition("char", @"Plugins\Halo 2\char.ent", 10, "character"),
            clwd = new TagDefinition("clwd", @"Plugins\Halo 2\clwd.ent", 10, "cloth_wind"),
            coll = new TagDefinition("coll", core.H2.coll.Layout, 10, "model_collision_geometry"),
            colo = new TagDefinition("colo", @"Plugins\Halo 2\colo.ent", 10, "colo_table"),
            cont = new TagDefinition("cont", @"Plugins\Halo 2\cont.ent", 10, "contrail"),
            crea = new TagDefinition("crea", @"Plugins\Halo 2\crea.ent", 10, "creature"),
            ctrl = new TagDefinition("ctrl", @"Plugins\Halo 2\ctrl.ent", 10, "device_control"),
            deca = new TagDefinition("deca", @"Plugins\Halo 2\deca.ent", 10, "decal"),
            DECR = new TagDefinition("DECR", core.H2.DECR.Layout, @"Plugins\Halo 2\DECR.ent", 10, "decoration", TagDefinition.TagMode.Hard_Coded),
            effe = new TagDefinition("effe", @"Plugins\Halo 2\effe.ent", 10, "effect"),
            egor = new TagDefinition("egor", @"Plugins\Halo 2\egor.ent", 10, "egor"),
            eqip = new TagDefinition("eqip", @"Plugins\Halo 2\eqip.ent", 10, "equipment"),
            fog = new TagDefinition("fog ", @"Plugins\Halo 2\fog.ent", 10, "fog"),
            foot = new TagDefinition("foot", @"Plugins\Halo 2\foot.ent", 10, "material_effects"),
            fpch = new TagDefinition("fpch", @"Plugins\Halo 2\fpch.ent", 10, "fog_patch"),
            garb = new TagDefinition("garb", @"Plugins\Halo 2\garb.ent", 10, "garbage"),
            gldf = new TagDefinition("gldf", @"Plugins\Halo 2\gldf.ent", 10, "global_lighting"),
            goof = new TagDefinition("goof", @"Plugins\Halo 2\goof.ent", 10, "goof"),
            hlmt = new TagDefinition("hlmt", @"Plugins\Halo 2\hlmt.ent", 10, "object_properties"),
            hudg = new TagDefinition("hudg", @"Plugins\Halo 2\hudg.ent", 10, "hud_globals"),
            itmc = new TagDefinition("itmc", @"Plugins\Halo 2\itmc.ent", 10, "item_collection"),
            jmad = new TagDefinition("jmad", core.H2.jmad.Layout, @"Plugins\Halo 2\jmad.ent", 10, "animation", TagDefinition.TagMode.Hard_Coded),
            jpt_ = new TagDefinition("jpt!", @"Plugins\Halo 2\jpt!.ent", 10, "damage_effect"),
            lens = new TagDefinition("lens", @"Plugins\Halo 2\lens.ent", 10, "lens"),
            ligh = new TagDefinition("ligh", @"Plugins\Halo 2\ligh.ent", 10, "light"),
            lsnd = new TagDefinition("lsnd", @"Plugins\Halo 2\lsnd.ent", 10, "looping_sound"),
            ltmp = new TagDefinition("ltmp", core.H2.ltmp.Layout, @"Plugins\Halo 2\ltmp.ent", 10, "lightmap", TagDefinition.TagMode.Hard_Coded),
            mach = new TagDefinition("mach", @"Plugins\Halo 2\mach.ent", 10, "machine"),
            matg = new TagDefinition("matg", core.H2.matg.Layout, @"Plugins\Halo 2\matg.ent", 10, "globals", TagDefinition.TagMode.Hard_Coded),
            mdlg = new TagDefinition("mdlg", @"Plugins\Halo 2\mdlg.ent", 10, "level_dialogue"),
            MGS2 = new TagDefinition("MGS2", @"Plugins\Halo 2\MGS2.ent", 10, "light_volume"),
            mode = new TagDefinition("mode", core.H2.mode.Layout, @"Plugins\Halo 2\mode.ent", 10, "gbx_model", TagDefinition.TagMode.Hard_Coded),
            mulg = new TagDefinition("mulg", @"Plugins\Halo 2\mulg.ent", 10, "multiplayer_globals"),
            nhdt = new TagDefinition("nhdt", @"Plugins\Halo 2\nhdt.ent", 10, "hud"),
            phmo = new TagDefinition("phmo", core.H2.phmo.Layout, @"Plugins\Halo 2\phmo.ent", 10, "physics_model", TagDefinition.TagMode.Hard_Coded),
            phys = new TagDefinition("phys", @"Plugins\Halo 2\phys.ent", 10, "physics"),
            pmov = new TagDefinition("pmov", @"Plugins\Halo 2\pmov.ent", 10, "particle_physics"),
            pphy = new TagDefinition("pphy", @"Plugins\Halo 2\pphy.ent", 10, "point_physics"),
            proj = new TagDefinition("proj", @"Plugins\Halo 2\proj.ent", 10, "projectile"),
            prt3 = new TagDefinition("prt3", @"Plugins\Halo 2\prt3.ent", 10, "particle"),
            PRTM = new TagDefinition("PRTM", core.H2.PRTM.Layout, @"Plugins\Halo 2\PRTM.ent", 10, "particle_model", TagDefinition.TagMode.Hard_Coded),
            sbsp = new TagDefinition("sbsp", SBSP.Layout, @"Plugins\Halo 2\sbsp.ent", 5, "scenario_structure_bsp", TagDefinition.TagMode.Hard_Coded),
            scen = new TagDefinition("scen", @"Plugins\Halo 2\scen.ent", 10, "scenery"),
            scnr = new TagDefinition("scnr", core.H2.scnr.Layout, @"Plugins\Halo 2\scnr.ent", 10, "scenario", TagDefinition.TagMode.Hard_Coded),
            sfx_ = new TagDefinition("sfx+", @"Plugins\Halo 2\sfx+.ent", 10, "global_sound_effects"),
            shad = new TagDefinition("shad", @"Plugins\Halo 2\shad.ent", 10, "shader"),
            sily = new TagDefinition("sily", @"Plugins\Halo 2\sily.ent", 10, ""),
            skin = new TagDefinition("skin", @"Plugins\Halo 2\skin.ent", 10, "ui_skin"),
            sky = new TagDefinition("sky ", @"Plugins\Halo 2\sky.ent", 10, "skybox"),
            sncl = new TagDefinition("sncl", core.H2.sncl.Layout, @"Plugins\Halo 2\sncl.ent", 10, "sound_class_definition", TagDefinition.TagMode.Hard_Coded),
            snd_ = new TagDefinition("snd!", core.H2.snd_.Layout, @"Plugins\Halo 2\snd!.ent", 10, "sound", TagDefinition.TagMode.Hard_Coded),
            snde = new TagDefinition("snde", @"Plugins\Halo 2\snde.ent", 10, "sound_environment"),
            snmx = new TagDefinition("snmx", @"Plugins\Halo 2\snmx.ent", 10, "sound_mix"),
            spas = new TagDefinition("spas", @"Plugins\Halo 2\spas.ent", 10, "shader_pass"),
            spk_ = new TagDefinition("spk!", core.H2.spk_.Layout, @"Plugins\Halo 2\spk!.ent", 10, "dialogue_constants", TagDefinition.TagMode.Hard_Coded),
            ssce = new TagDefinition("ssce", @"Plugins\Halo 2\ssce.ent", 10, "sound_scenery"),
            stem = new TagDefinition("stem", @"Plugins\Halo 2\stem.ent", 10, "shader_template"),
            styl = new TagDefinition("styl", @"Plugins\Halo 2\styl.ent", 10, "ai_style"),
            tdtl = new TagDefinition("tdtl", @"Plugins\Halo 2\tdtl.ent", 10, ""),
            trak = new TagDefinition("trak", @"Plugins\Halo 2\trak.ent", 10, "camera_track"),
            udlg = new TagDefinition("udlg", @"Plugins\Halo 2\udlg.ent", 10, "unit_dialogue"),
            ugh_ = new TagDefinition("ugh!", core.H2.ugh_.Layout, @"Plugins\Halo 2\ugh!.ent", 10, "sound_data", TagDefinition.TagMode.Hard_Coded),
            unic = new TagDefinition("unic", @"Plugins\Halo 2\unic.ent", 10, "unicode"),
            vehc = new TagDefinition("vehc", @"Plugins\Halo 2\vehc.ent", 10, "vehicle_collection"),
            vehi = new TagDefinition("vehi", @"Plugins\Halo 2\vehi.ent", 10, "vehicle"),
            vrtx = new TagDefinition("vrtx", @"Plugins\Halo 2\vrtx.ent", 10, "vertex_shader"),
            weap = new TagDefinition("weap", @"Plugins\Halo 2\weap.ent", 10, "weapon"),
            weat = new TagDefinition("weat", core.H2.weat.Layout, @"Plugins\Halo 2\weat.ent", 10, "weather", TagDefinition.TagMode.Hard_Coded),
            wgit = new TagDefinition("wgit", @"Plugins\Halo 2\wgit.ent", 10, "widget"),
            wgtz = new TagDefinition("wgtz", @"Plugins\Halo 2\wgtz.ent", 10, "widget_collection"),
            wigl = new TagDefinition("wigl", @"Plugins\Halo 2\wigl.ent", 10, "ui_menu");
            #endregion
        /// <summary>
        /// The base call fixes the Halo version before any Add runs. Because the fields are static,
        /// making a second category adds the same definition objects to a new collection.
        /// </summary>
        public H2TagCategory() : base(HaloVersionEnum.Halo2) 
        {
            // One Add per field, in the order the fields are declared. A new tag needs both a
            // field above and a matching Add here. A field that is declared but never added stays
            // reachable as a static but is not part of the category.
            Add(_fx_);
            Add(adlg);
            Add(ant_);
            Add(bipd);
            Add(bitm);
            Add(bloc);
            Add(bsdt);
            // The field is named char_ because char is a C# keyword. The registered code is still
            // "char".
            Add(char_);
            Add(clwd);
            // coll is the only definition built without a plugin .ent path. It gets only its
            // hard-coded Layout, the number 10 and a name, and it passes no TagMode argument.
            Add(coll);
            Add(colo);
            Add(cont);
            Add(crea);
            Add(ctrl);
            Add(deca);
            // The field name DECR matches its upper-case code exactly. So the layout reference
            // must be fully qualified as core.H2.DECR, or it would resolve to this static field.
            Add(DECR);
            Add(effe);
            Add(egor);
            Add(eqip);
            // The code is "fog " with a trailing space because tag codes are exactly four
            // characters; the field name can't hold the space. "sky " follows the same rule.
            Add(fog);
            Add(foot);
            Add(fpch);
            Add(garb);
            Add(gldf);
            Add(goof);
            Add(hlmt);
            Add(hudg);
            Add(itmc);
            Add(jmad);
            // The '!' in "jpt!" cannot appear in an identifier, so the field is jpt_. The same
            // rule gives ant_, snd_, spk_ and ugh_, and "sfx+" becomes sfx_.
            Add(jpt_);
            Add(lens);
            Add(ligh);
            Add(lsnd);
            Add(ltmp);
            Add(mach);
            Add(matg);
            Add(mdlg);
            // MGS2 and PRTM keep their codes' capital letters in the field names. Any change to a
            // field name must leave the code string untouched, because only the string carries the
            // code.
            Add(MGS2);
            Add(mode);
            Add(mulg);
            Add(nhdt);
            Add(phmo);
            Add(phys);
            Add(pmov);
            Add(pphy);
            Add(proj);
            Add(prt3);
            Add(PRTM);
            // sbsp is the only definition that passes 5 instead of 10. Its layout comes from SBSP
            // and not from a core.H2 type spelled like the field.
            Add(sbsp);
            Add(scen);
            Add(scnr);
            Add(sfx_);
            Add(shad);
            // sily and tdtl are built with an empty name string. They are added like every other
            // entry.
            Add(sily);
            Add(skin);
            Add(sky);
            Add(sncl);
            Add(snd_);
            Add(snde);
            Add(snmx);
            Add(spas);
            Add(spk_);
            Add(ssce);
            Add(stem);
            Add(styl);
            // Kept between styl and trak so the Add order matches the field order above. Keeping
            // that match makes a missing or duplicated Add easier to spot.
            Add(tdtl);
            Add(trak);
            Add(udlg);
            Add(ugh_);
            Add(unic);
            Add(vehc);
            Add(vehi);
            Add(vrtx);
            Add(weap);
            Add(weat);
            Add(wgit);
            Add(wgtz);
            // This is the last registration. When the constructor returns, the category holds all
            // the definitions declared above, and no further setup call is needed.
            Add(wigl);
        }
    }
}
