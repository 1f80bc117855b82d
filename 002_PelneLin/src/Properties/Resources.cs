/*
 * Exposes embedded resources (mostly images, one icon and one text entry) as typed static
 * properties read from this assembly's resource table. Every property goes through the lazily
 * built ResourceManager, passing a key produced by StringDecoder.Decode together with the shared
 * resourceCulture field, and then converts the returned object to the declared type. Culture is
 * the only mutable state, and changing it redirects every later read to that culture's entries. No
 * call order is required, because the first property read creates the manager on demand.
 */
namespace PelneLin.Properties {
    /// <summary>
    /// The class holds no instance state. The attributes mark it as tool-generated and tell the
    /// debugger to step over its members.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Cached manager that stays null until ResourceManager is first read. After that, the same
        /// instance is returned for the life of the process, so the base name is resolved and
        /// decoded only once.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture override shared by every getter below. While it is null (the default),
        /// ResourceManager uses CultureInfo.CurrentUICulture on each lookup.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// All members are static, so nothing here needs an instance. The internal constructor only
        /// lets code inside the same assembly create one.
        /// </summary>
        internal Resources() {
        }
        
        /// <summary>
        /// EditorBrowsableState.Advanced hides this property from basic IntelliSense lists but
        /// leaves it fully callable.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // ReferenceEquals keeps the null test independent of any overloaded equality
                // operator, so the check is a plain reference comparison.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name is decoded at run time and must match a manifest resource name
                    // compiled into this assembly. If it does not match, construction still
                    // succeeds, and the first GetObject or GetString call throws
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringDecoder.Decode("Pmdta2 JaZ0xobmtcXkxe Wmtc YS dJa2 hpXmttYl5sJ 0 tebGhua1xebA.."), typeof(Resources).Assembly);
                    // The manager is stored only after it is fully constructed, so later reads
                    // skip construction and go straight to the return.
                    resourceMan = temp;
                }
                // Every property below reaches the resource table only through this return value,
                // never through resourceMan directly.
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Setting this property changes which localized entry every getter below resolves on its
        /// next read. Assigning null restores the CurrentUICulture fallback.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get => resourceCulture;
            // The value is stored without validation. Any culture that has no satellite entry
            // falls back through parent cultures to the neutral resources.
            set => resourceCulture = value;
        }
        
        /// <summary>
        /// First of the Bitmap getters, and every image property below repeats the same three
        /// steps: decode the key, call GetObject with resourceCulture, and cast. If the key is
        /// absent, GetObject returns null and the cast yields null, so the caller sees null rather
        /// than an exception. If the entry exists but is not a Bitmap, the cast throws
        /// InvalidCastException.
        /// </summary>
        internal static System.Drawing.Bitmap add {
            get {
                // The key is decoded again on every read, because only the manager is cached. Each
                // access therefore costs one StringDecoder.Decode call plus one resource lookup.
                object obj = ResourceManager.GetObject(StringDecoder.Decode("W l1d"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Same lookup-and-cast pattern. The property name is only the C# accessor; the lookup uses
        /// the decoded key alone.
        /// </summary>
        internal static System.Drawing.Bitmap application_xp_terminal {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("Wm lpZWJcWm1 i aGdYcWlYbV5r ZmJnWmU."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This short key goes through the same decode step. Nothing here shortens or caches
        /// lookups by key length.
        /// </summary>
        internal static System.Drawing.Bitmap cog {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XGhg"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap comment {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XGhmZl5n bQ.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// comments and comment above are separate entries with distinct keys, and a missing one
        /// does not fall back to the other.
        /// </summary>
        internal static System.Drawing.Bitmap comments {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("X GhmZl5nbWw."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// control_play_blue and control_stop_blue below are independent lookups. Switching between
        /// them is left to callers.
        /// </summary>
        internal static System.Drawing.Bitmap control_play_blue {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XGhnbWtoZVhpZVpy WFtlbl4."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap control_stop_blue {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XG h nbWtoZVhsbW h pWFtlbl4."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The dark_ properties are separate resource entries with their own keys. Nothing in this
        /// class substitutes a non-dark image when a dark one is missing, or the reverse.
        /// </summary>
        internal static System.Drawing.Bitmap dark_clear_search {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("X VprZFhcZV 5aa1hs XlprXGE."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// dark_cog and cog each decode and look up their own key, so replacing one image in the
        /// resource file leaves the other unchanged.
        /// </summary>
        internal static System.Drawing.Bitmap dark_cog {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XVp rZ FhcaGA."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dark_lightbulb {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XVprZFhlYm BhbVtuZVs."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dark_magnifier {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XVprZ Fh mWmBnYl9 iXms."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The four dark_velvotec_ navigation getters from here to dark_velvotec_previous_single
        /// share the pattern but not their keys. Each must exist in the resource table, or its
        /// property returns null.
        /// </summary>
        internal static System.Drawing.Bitmap dark_velvotec_next_double {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XV prZFhrY 2 FYZ15xbV hdaG5bZV4."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dark_velvotec_next_single {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("X VprZFhrY2FY Z15x bVh sY mdgZV4."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dark_velvotec_previous_double {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XVprZF hrY 2FYaWteb2Job mxYXW huW2Ve"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap dark_velvotec_previous_single {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("X VprZ Fhr Y2FYaWteb 2JobmxYbGJnYGVe"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Same pattern as tab further down, but read from a distinct key.
        /// </summary>
        internal static System.Drawing.Bitmap dark_tab {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XVp rZCZtWls."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The six database_ getters from here to database_refresh each return a new lookup result
        /// per read. A caller that needs one stable instance should keep the returned reference.
        /// </summary>
        internal static System.Drawing.Bitmap database_add {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XV pt Wlta bF5YWl1d"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap database_delete {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XVptWlt ab F5 YXV5lXm1e"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap database_edit {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XV ptWltabF5Y Xl 1ibQ.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap database_error {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XV ptWl ta bF5YXmtraGs."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap database_gear {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XV ptWltabF5YYF 5aaw.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap database_refresh {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("X VptWltabF5Y a15 fa1 5sYQ.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// A plain delete entry, separate from database_delete, folder_delete and the other _delete
        /// variants, each read by its own key.
        /// </summary>
        internal static System.Drawing.Bitmap delete {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XV5lXm1e"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// solmeria_16_green and solmeria_16_magenta are two independent entries, and choosing
        /// between them happens outside this class.
        /// </summary>
        internal static System.Drawing.Bitmap solmeria_16_green {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("Xmdta2JaZ1gqL1 hga15eZw.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap solmeria_16_magenta {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("Xmd ta2JaZ1gqL1h mW mBeZ21a"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// error, exclamation and information below are each a single Bitmap lookup. Any mapping
        /// from message severity to image is done by callers.
        /// </summary>
        internal static System.Drawing.Bitmap error {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("XmtraGs."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap exclamation {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("X nFcZVp mW m1iaGc."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The upper-case member name is kept as is and has no effect on the lookup, which depends
        /// only on the decoded key.
        /// </summary>
        internal static System.Drawing.Bitmap EXPLORER {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("PlF JR UhLPks."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// folder, folder_add and folder_delete are three independent lookups. None is composed
        /// from another at run time.
        /// </summary>
        internal static System.Drawing.Bitmap folder {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("X 2hlXV5r"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap folder_add {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("X2hlXV5 rWF pdXQ.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap folder_delete {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("X2hlXV5rWF1eZV5tX g.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Despite its name, this property returns an image from the resource table, not a Font
        /// object.
        /// </summary>
        internal static System.Drawing.Bitmap font {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("X2 hnbQ.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap help {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("YV5laQ.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// hint_callout and hint_callout_large are separate images. The large one is stored as its
        /// own entry, not scaled from the small one.
        /// </summary>
        internal static System.Drawing.Bitmap hint_callout {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("Y WJnbSZcWmVlaG5t"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hint_callout_large {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("YW JnbVh cW mVlaG5tW GVaa2Be"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Unlike its neighbours, this getter casts to Icon, so the stored entry must be an icon or
        /// the cast throws. indexfolder_32 and indexfolder_48 below are separate Bitmap entries and
        /// are not drawn from this icon.
        /// </summary>
        internal static System.Drawing.Icon indexfolder {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("YmddXnFf aGVdXms."), resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        /// Bitmap variant read from its own key. Its pixel size is whatever the stored image holds,
        /// because this code does not resize it.
        /// </summary>
        internal static System.Drawing.Bitmap indexfolder_32 {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("YmddXnFfaGV dXmsmLCs."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap indexfolder_48 {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("YmddXnFfaG VdXmsmLTE."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap information {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("YmdfaG tmWm1iaGc."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// key and keyboard are independent entries that share only the lookup pattern.
        /// </summary>
        internal static System.Drawing.Bitmap key {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("ZF5y"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap keyboard {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("ZF5yW2ha a10."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The only text entry. It is read with GetString instead of GetObject, so no cast is
        /// needed. GetString returns null for a missing key and throws InvalidOperationException if
        /// the entry exists but is not a string.
        /// </summary>
        internal static string license {
            // Expression-bodied getter: the key is decoded and the manager is queried on every
            // read, the same as for the images.
            get => ResourceManager.GetString(StringDecoder.Decode("ZWJcXm ds Xg.."), resourceCulture);
        }
        
        internal static System.Drawing.Bitmap lightbulb {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("ZW JgYW1bbmVb"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// magnifier and dark_magnifier each resolve their own key, so a caller picking one for the
        /// current theme must read the matching property.
        /// </summary>
        internal static System.Drawing.Bitmap magnifier {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("ZlpgZ2 JfYl5r"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// match_case_no and match_case_yes form a pair of separate images. Whichever state a
        /// caller shows, it must read the matching property, because neither is derived from the
        /// other.
        /// </summary>
        internal static System.Drawing.Bitmap match_case_no {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("ZlptXGFYXFp sXlhn aA.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap match_case_yes {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("Zl ptXGFY XFpsXlhyXmw."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// page_copy and the page_white_ group below are independent entries, each cast to Bitmap
        /// on return.
        /// </summary>
        internal static System.Drawing.Bitmap page_copy {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("aVpgX lhcaGly"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap page_white_add {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("aVpgX lhwYWJtX lhaXV0."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap page_white_delete {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a VpgX lh wYWJtXlhdXmVebV4."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap page_white_world {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("aVpgXlhw YW JtXlhwaGtlXQ.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Each velvotec_ option image has a _yes counterpart stored as its own entry, as with
        /// velvotec_approx and velvotec_approx_yes. This class reads both the same way and never
        /// derives one from the other.
        /// </summary>
        internal static System.Drawing.Bitmap velvotec_approx {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a2 NhWFpp a WtocQ.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap velvotec_approx_yes {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a2N hWFppaWtocVh yXmw."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// velvotec_back and velvotec_forward are looked up separately, so a missing key makes only
        /// that one property return null.
        /// </summary>
        internal static System.Drawing.Bitmap velvotec_back {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a2 NhW F taXGQ."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap velvotec_forward {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a2NhJl9oa 3Ba a10."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap velvotec_fuzzy {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a2Nh WF9uc3Ny"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap velvotec_fuzzy_yes {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a 2 NhWF9uc3Ny WHJebA.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Non-dark navigation images matching the dark_velvotec_ set above. The two sets share no
        /// keys.
        /// </summary>
        internal static System.Drawing.Bitmap velvotec_next_double {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a2N hW GdecW1YXWh uW2Ve"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap velvotec_next_single {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a 2NhW GdecW1YbGJnYGVe"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// velvotec_page_add and velvotec_page_delete follow the same decode, lookup and cast
        /// steps, with resourceCulture applied to both.
        /// </summary>
        internal static System.Drawing.Bitmap velvotec_page_add {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a2NhWG l aYF5YWl1d"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap velvotec_page_delete {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a2Nh WGla Y F5 YXV5lXm1e"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap velvotec_previous_double {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a 2Nh WG lrXm9iaG5 s WF1obltlXg.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap velvotec_previous_single {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a2NhWG lrX m9iaG5sWGxiZ2B lXg.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// velvotec_quote and velvotec_quote_yes are again separate entries, which lets each image
        /// be replaced on its own.
        /// </summary>
        internal static System.Drawing.Bitmap velvotec_quote {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a2Nh Jmp uaG1e"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap velvotec_quote_yes {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("a2NhWGpua G1 eWHJebA.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap script {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("bFxrYmlt"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// search_spinner and search_spinner_dark are each returned as a Bitmap straight from the
        /// resource table, with no extra processing.
        /// </summary>
        internal static System.Drawing.Bitmap search_spinner {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("b F5aa1xhWGx pYmdnXms."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap search_spinner_dark {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("bF5aa1xhWGxpYm dnX m tYXVprZA.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap stop {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("bG1 oaQ.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap tab {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("bVpb"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// table_delete_modified and table_save are individual lookups. Callers choose which to
        /// show.
        /// </summary>
        internal static System.Drawing.Bitmap table_delete_modified {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("bVpb ZV5YXV5lXm1eWGZ oXWJ fYl5d"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap table_save {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("b VpbZV5 Yb FpvXg.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The three welcome_ images each use their own key and cast, with no grouping or shared
        /// loading.
        /// </summary>
        internal static System.Drawing.Bitmap welcome_alt_equals {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("cF5lXGh mX i ZaZW 0mXmpuWmVs"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap welcome_dock {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("cF5lXGhmX iZ daFxk"), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap welcome_ready {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("cF5l XGhmXiZ r Xlpdcg.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Last getter. A new image needs both a resource entry under the matching key and a
        /// property following this same decode, lookup and cast pattern.
        /// </summary>
        internal static System.Drawing.Bitmap zoom {
            get {
                object obj = ResourceManager.GetObject(StringDecoder.Decode("c2 hoZg.."), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
