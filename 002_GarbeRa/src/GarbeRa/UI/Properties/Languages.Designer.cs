namespace GarbeRa.UI.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Languages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Languages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarbeRa.UI.Properties.Languages", typeof(Languages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _001005_460 {
            get {
                return ResourceManager.GetString("001005-460", resourceCulture);
            }
        }
        
        internal static string _001005_999 {
            get {
                return ResourceManager.GetString("001005-999", resourceCulture);
            }
        }
        
        internal static string _010005_020_030 {
            get {
                return ResourceManager.GetString("010005-020-030", resourceCulture);
            }
        }
        
        internal static string _010005_020_031 {
            get {
                return ResourceManager.GetString("010005-020-031", resourceCulture);
            }
        }
        
        internal static string _010005_020_035 {
            get {
                return ResourceManager.GetString("010005-020-035", resourceCulture);
            }
        }
        
        internal static string _015015_001 {
            get {
                return ResourceManager.GetString("015015-001", resourceCulture);
            }
        }
        
        internal static string _020005_001 {
            get {
                return ResourceManager.GetString("020005-001", resourceCulture);
            }
        }
        
        internal static string _020005_002 {
            get {
                return ResourceManager.GetString("020005-002", resourceCulture);
            }
        }
        
        internal static string _020005_003 {
            get {
                return ResourceManager.GetString("020005-003", resourceCulture);
            }
        }
        
        internal static string _020005_004 {
            get {
                return ResourceManager.GetString("020005-004", resourceCulture);
            }
        }
        
        internal static string _020009_001 {
            get {
                return ResourceManager.GetString("020009_001", resourceCulture);
            }
        }
        
        internal static string _020011_001 {
            get {
                return ResourceManager.GetString("020011-001", resourceCulture);
            }
        }
        
        internal static string _020016_001 {
            get {
                return ResourceManager.GetString("020016-001", resourceCulture);
            }
        }
        
        internal static string _020016_002 {
            get {
                return ResourceManager.GetString("020016-002", resourceCulture);
            }
        }
        
        internal static string _020020_0001 {
            get {
                return ResourceManager.GetString("020020-0001", resourceCulture);
            }
        }
        
        internal static string _020020_001 {
            get {
                return ResourceManager.GetString("020020-001", resourceCulture);
            }
        }
        
        internal static string _020020_002 {
            get {
                return ResourceManager.GetString("020020-002", resourceCulture);
            }
        }
        
        internal static string _020020_003 {
            get {
                return ResourceManager.GetString("020020-003", resourceCulture);
            }
        }
        
        internal static string _020020_004 {
            get {
                return ResourceManager.GetString("020020-004", resourceCulture);
            }
        }
        
        internal static string _020020_005 {
            get {
                return ResourceManager.GetString("020020-005", resourceCulture);
            }
        }
        
        internal static string _020020_006 {
            get {
                return ResourceManager.GetString("020020-006", resourceCulture);
            }
        }
        
        internal static string _020020_007 {
            get {
                return ResourceManager.GetString("020020-007", resourceCulture);
            }
        }
        
        internal static string _020020_008 {
            get {
                return ResourceManager.GetString("020020-008", resourceCulture);
            }
        }
        
        internal static string _020020_009 {
            get {
                return ResourceManager.GetString("020020-009", resourceCulture);
            }
        }
        
        internal static string _020020_010 {
            get {
                return ResourceManager.GetString("020020-010", resourceCulture);
            }
        }
        
        internal static string _020020_011 {
            get {
                return ResourceManager.GetString("020020-011", resourceCulture);
            }
        }
        
        internal static string _020020_012 {
            get {
                return ResourceManager.GetString("020020-012", resourceCulture);
            }
        }
        
        internal static string _020020_013 {
            get {
                return ResourceManager.GetString("020020-013", resourceCulture);
            }
        }
        
        internal static string _020020_014 {
            get {
                return ResourceManager.GetString("020020-014", resourceCulture);
            }
        }
        
        internal static string _020020_015 {
            get {
                return ResourceManager.GetString("020020-015", resourceCulture);
            }
        }
        
        internal static string _020020_016 {
            get {
                return ResourceManager.GetString("020020-016", resourceCulture);
            }
        }
        
        internal static string _020020_018 {
            get {
                return ResourceManager.GetString("020020-018", resourceCulture);
            }
        }
        
        internal static string _020020_019 {
            get {
                return ResourceManager.GetString("020020-019", resourceCulture);
            }
        }
        
        internal static string _020020_020 {
            get {
                return ResourceManager.GetString("020020-020", resourceCulture);
            }
        }
        
        internal static string _020020_021 {
            get {
                return ResourceManager.GetString("020020-021", resourceCulture);
            }
        }
        
        internal static string _020020_022 {
            get {
                return ResourceManager.GetString("020020-022", resourceCulture);
            }
        }
        
        internal static string _020020_023 {
            get {
                return ResourceManager.GetString("020020-023", resourceCulture);
            }
        }
        
        internal static string _020020_024 {
            get {
                return ResourceManager.GetString("020020-024", resourceCulture);
            }
        }
        
        internal static string _020020_025 {
            get {
                return ResourceManager.GetString("020020-025", resourceCulture);
            }
        }
        
        internal static string _020020_026 {
            get {
                return ResourceManager.GetString("020020-026", resourceCulture);
            }
        }
        
        internal static string _020020_027 {
            get {
                return ResourceManager.GetString("020020-027", resourceCulture);
            }
        }
        
        internal static string _020020_027_1 {
            get {
                return ResourceManager.GetString("020020-027-1", resourceCulture);
            }
        }
        
        internal static string _020020_028 {
            get {
                return ResourceManager.GetString("020020-028", resourceCulture);
            }
        }
        
        internal static string _020020_029 {
            get {
                return ResourceManager.GetString("020020-029", resourceCulture);
            }
        }
        
        internal static string _020020_030 {
            get {
                return ResourceManager.GetString("020020-030", resourceCulture);
            }
        }
        
        internal static string _020020_031 {
            get {
                return ResourceManager.GetString("020020-031", resourceCulture);
            }
        }
        
        internal static string _020020_032 {
            get {
                return ResourceManager.GetString("020020-032", resourceCulture);
            }
        }
        
        internal static string _020020_033 {
            get {
                return ResourceManager.GetString("020020-033", resourceCulture);
            }
        }
        
        internal static string _020020_034 {
            get {
                return ResourceManager.GetString("020020-034", resourceCulture);
            }
        }
        
        internal static string _020020_035 {
            get {
                return ResourceManager.GetString("020020-035", resourceCulture);
            }
        }
        
        internal static string _020020_036 {
            get {
                return ResourceManager.GetString("020020-036", resourceCulture);
            }
        }
        
        internal static string _020020_037 {
            get {
                return ResourceManager.GetString("020020-037", resourceCulture);
            }
        }
        
        internal static string _020020_038 {
            get {
                return ResourceManager.GetString("020020-038", resourceCulture);
            }
        }
        
        internal static string _020020_039 {
            get {
                return ResourceManager.GetString("020020-039", resourceCulture);
            }
        }
        
        internal static string _020020_040 {
            get {
                return ResourceManager.GetString("020020-040", resourceCulture);
            }
        }
        
        internal static string _020020_041 {
            get {
                return ResourceManager.GetString("020020-041", resourceCulture);
            }
        }
        
        internal static string _020020_042 {
            get {
                return ResourceManager.GetString("020020-042", resourceCulture);
            }
        }
        
        internal static string _020020_043 {
            get {
                return ResourceManager.GetString("020020-043", resourceCulture);
            }
        }
        
        internal static string _020020_043_2 {
            get {
                return ResourceManager.GetString("020020-043-2", resourceCulture);
            }
        }
        
        internal static string _020020_044 {
            get {
                return ResourceManager.GetString("020020-044", resourceCulture);
            }
        }
        
        internal static string _020020_045 {
            get {
                return ResourceManager.GetString("020020-045", resourceCulture);
            }
        }
        
        internal static string _020020_046 {
            get {
                return ResourceManager.GetString("020020-046", resourceCulture);
            }
        }
        
        internal static string _020020_047 {
            get {
                return ResourceManager.GetString("020020-047", resourceCulture);
            }
        }
        
        internal static string _020020_048 {
            get {
                return ResourceManager.GetString("020020-048", resourceCulture);
            }
        }
        
        internal static string _020020_049 {
            get {
                return ResourceManager.GetString("020020-049", resourceCulture);
            }
        }
        
        internal static string _020020_050 {
            get {
                return ResourceManager.GetString("020020-050", resourceCulture);
            }
        }
        
        internal static string _020020_051 {
            get {
                return ResourceManager.GetString("020020-051", resourceCulture);
            }
        }
        
        internal static string _020020_052 {
            get {
                return ResourceManager.GetString("020020-052", resourceCulture);
            }
        }
        
        internal static string _020020_053 {
            get {
                return ResourceManager.GetString("020020-053", resourceCulture);
            }
        }
        
        internal static string _020020_054 {
            get {
                return ResourceManager.GetString("020020-054", resourceCulture);
            }
        }
        
        internal static string _020020_055 {
            get {
                return ResourceManager.GetString("020020-055", resourceCulture);
            }
        }
        
        internal static string _020020_056 {
            get {
                return ResourceManager.GetString("020020-056", resourceCulture);
            }
        }
        
        internal static string _020020_057 {
            get {
                return ResourceManager.GetString("020020-057", resourceCulture);
            }
        }
        
        internal static string _020020_058 {
            get {
                return ResourceManager.GetString("020020-058", resourceCulture);
            }
        }
        
        internal static string _020020_059 {
            get {
                return ResourceManager.GetString("020020-059", resourceCulture);
            }
        }
        
        internal static string _020020_060 {
            get {
                return ResourceManager.GetString("020020-060", resourceCulture);
            }
        }
        
        internal static string _020020_061 {
            get {
                return ResourceManager.GetString("020020-061", resourceCulture);
            }
        }
        
        internal static string _020020_063 {
            get {
                return ResourceManager.GetString("020020-063", resourceCulture);
            }
        }
        
        internal static string _020020_065 {
            get {
                return ResourceManager.GetString("020020-065", resourceCulture);
            }
        }
        
        internal static string _020020_066 {
            get {
                return ResourceManager.GetString("020020-066", resourceCulture);
            }
        }
        
        internal static string _020020_067 {
            get {
                return ResourceManager.GetString("020020-067", resourceCulture);
            }
        }
        
        internal static string _020020_068 {
            get {
                return ResourceManager.GetString("020020-068", resourceCulture);
            }
        }
        
        internal static string _020020_070 {
            get {
                return ResourceManager.GetString("020020-070", resourceCulture);
            }
        }
        
        internal static string _020020_071 {
            get {
                return ResourceManager.GetString("020020-071", resourceCulture);
            }
        }
        
        internal static string _020020_072 {
            get {
                return ResourceManager.GetString("020020-072", resourceCulture);
            }
        }
        
        internal static string _020020_073 {
            get {
                return ResourceManager.GetString("020020-073", resourceCulture);
            }
        }
        
        internal static string _020020_075 {
            get {
                return ResourceManager.GetString("020020-075", resourceCulture);
            }
        }
        
        internal static string _020020_076 {
            get {
                return ResourceManager.GetString("020020-076", resourceCulture);
            }
        }
        
        internal static string _020020_077 {
            get {
                return ResourceManager.GetString("020020-077", resourceCulture);
            }
        }
        
        internal static string _020020_078 {
            get {
                return ResourceManager.GetString("020020-078", resourceCulture);
            }
        }
        
        internal static string _020020_079 {
            get {
                return ResourceManager.GetString("020020-079", resourceCulture);
            }
        }
        
        internal static string _020020_080 {
            get {
                return ResourceManager.GetString("020020-080", resourceCulture);
            }
        }
        
        internal static string _020020_081 {
            get {
                return ResourceManager.GetString("020020-081", resourceCulture);
            }
        }
        
        internal static string _020020_091 {
            get {
                return ResourceManager.GetString("020020-091", resourceCulture);
            }
        }
        
        internal static string _020020_092 {
            get {
                return ResourceManager.GetString("020020-092", resourceCulture);
            }
        }
        
        internal static string _020020_093 {
            get {
                return ResourceManager.GetString("020020-093", resourceCulture);
            }
        }
        
        internal static string _020020_094 {
            get {
                return ResourceManager.GetString("020020-094", resourceCulture);
            }
        }
        
        internal static string _020020_095 {
            get {
                return ResourceManager.GetString("020020-095", resourceCulture);
            }
        }
        
        internal static string _020020_096 {
            get {
                return ResourceManager.GetString("020020-096", resourceCulture);
            }
        }
        
        internal static string _020020_097 {
            get {
                return ResourceManager.GetString("020020-097", resourceCulture);
            }
        }
        
        internal static string _020020_098 {
            get {
                return ResourceManager.GetString("020020-098", resourceCulture);
            }
        }
        
        internal static string _020020_099 {
            get {
                return ResourceManager.GetString("020020-099", resourceCulture);
            }
        }
        
        internal static string _020020_100 {
            get {
                return ResourceManager.GetString("020020-100", resourceCulture);
            }
        }
        
        internal static string _020020_101 {
            get {
                return ResourceManager.GetString("020020-101", resourceCulture);
            }
        }
        
        internal static string _020020_102 {
            get {
                return ResourceManager.GetString("020020-102", resourceCulture);
            }
        }
        
        internal static string _020020_103 {
            get {
                return ResourceManager.GetString("020020-103", resourceCulture);
            }
        }
        
        internal static string _020020_104 {
            get {
                return ResourceManager.GetString("020020-104", resourceCulture);
            }
        }
        
        internal static string _020020_105 {
            get {
                return ResourceManager.GetString("020020-105", resourceCulture);
            }
        }
        
        internal static string _020020_1051 {
            get {
                return ResourceManager.GetString("020020-1051", resourceCulture);
            }
        }
        
        internal static string _020020_106 {
            get {
                return ResourceManager.GetString("020020-106", resourceCulture);
            }
        }
        
        internal static string _020020_107 {
            get {
                return ResourceManager.GetString("020020-107", resourceCulture);
            }
        }
        
        internal static string _020020_108 {
            get {
                return ResourceManager.GetString("020020-108", resourceCulture);
            }
        }
        
        internal static string _020020_109 {
            get {
                return ResourceManager.GetString("020020-109", resourceCulture);
            }
        }
        
        internal static string _020020_110 {
            get {
                return ResourceManager.GetString("020020-110", resourceCulture);
            }
        }
        
        internal static string _020020_111 {
            get {
                return ResourceManager.GetString("020020-111", resourceCulture);
            }
        }
        
        internal static string _020020_112 {
            get {
                return ResourceManager.GetString("020020-112", resourceCulture);
            }
        }
        
        internal static string _020020_113 {
            get {
                return ResourceManager.GetString("020020-113", resourceCulture);
            }
        }
        
        internal static string _020020_115 {
            get {
                return ResourceManager.GetString("020020-115", resourceCulture);
            }
        }
        
        internal static string _020020_116 {
            get {
                return ResourceManager.GetString("020020-116", resourceCulture);
            }
        }
        
        internal static string _020020_117 {
            get {
                return ResourceManager.GetString("020020-117", resourceCulture);
            }
        }
        
        internal static string _020020_118 {
            get {
                return ResourceManager.GetString("020020-118", resourceCulture);
            }
        }
        
        internal static string _020020_119 {
            get {
                return ResourceManager.GetString("020020-119", resourceCulture);
            }
        }
        
        internal static string _020020_120 {
            get {
                return ResourceManager.GetString("020020-120", resourceCulture);
            }
        }
        
        internal static string _020020_121 {
            get {
                return ResourceManager.GetString("020020-121", resourceCulture);
            }
        }
        
        internal static string _020020_122 {
            get {
                return ResourceManager.GetString("020020-122", resourceCulture);
            }
        }
        
        internal static string _020020_123 {
            get {
                return ResourceManager.GetString("020020-123", resourceCulture);
            }
        }
        
        internal static string _020020_124 {
            get {
                return ResourceManager.GetString("020020-124", resourceCulture);
            }
        }
        
        internal static string _020020_125 {
            get {
                return ResourceManager.GetString("020020-125", resourceCulture);
            }
        }
        
        internal static string _020020_126 {
            get {
                return ResourceManager.GetString("020020-126", resourceCulture);
            }
        }
        
        internal static string _020020_127 {
            get {
                return ResourceManager.GetString("020020-127", resourceCulture);
            }
        }
        
        internal static string _020020_128 {
            get {
                return ResourceManager.GetString("020020-128", resourceCulture);
            }
        }
        
        internal static string _020020_129 {
            get {
                return ResourceManager.GetString("020020-129", resourceCulture);
            }
        }
        
        internal static string _020020_145 {
            get {
                return ResourceManager.GetString("020020-145", resourceCulture);
            }
        }
        
        internal static string _020020_154 {
            get {
                return ResourceManager.GetString("020020-154", resourceCulture);
            }
        }
        
        internal static string _020020_210 {
            get {
                return ResourceManager.GetString("020020-210", resourceCulture);
            }
        }
        
        internal static string _020020_211 {
            get {
                return ResourceManager.GetString("020020-211", resourceCulture);
            }
        }
        
        internal static string _020020_212 {
            get {
                return ResourceManager.GetString("020020-212", resourceCulture);
            }
        }
        
        internal static string _020020_213 {
            get {
                return ResourceManager.GetString("020020-213", resourceCulture);
            }
        }
        
        internal static string _020020_220 {
            get {
                return ResourceManager.GetString("020020-220", resourceCulture);
            }
        }
        
        internal static string _020020_221 {
            get {
                return ResourceManager.GetString("020020-221", resourceCulture);
            }
        }
        
        internal static string _020020_222 {
            get {
                return ResourceManager.GetString("020020-222", resourceCulture);
            }
        }
        
        internal static string _020020_223 {
            get {
                return ResourceManager.GetString("020020-223", resourceCulture);
            }
        }
        
        internal static string _020020_224 {
            get {
                return ResourceManager.GetString("020020-224", resourceCulture);
            }
        }
        
        internal static string _020020_225 {
            get {
                return ResourceManager.GetString("020020-225", resourceCulture);
            }
        }
        
        internal static string _020020_226 {
            get {
                return ResourceManager.GetString("020020-226", resourceCulture);
            }
        }
        
        internal static string _020020_227 {
            get {
                return ResourceManager.GetString("020020-227", resourceCulture);
            }
        }
        
        internal static string _020020_228 {
            get {
                return ResourceManager.GetString("020020-228", resourceCulture);
            }
        }
        
        internal static string _020020_229 {
            get {
                return ResourceManager.GetString("020020-229", resourceCulture);
            }
        }
        
        internal static string _020020_230 {
            get {
                return ResourceManager.GetString("020020-230", resourceCulture);
            }
        }
        
        internal static string _020020_231 {
            get {
                return ResourceManager.GetString("020020-231", resourceCulture);
            }
        }
        
        internal static string _020020_232 {
            get {
                return ResourceManager.GetString("020020-232", resourceCulture);
            }
        }
        
        internal static string _020020_233 {
            get {
                return ResourceManager.GetString("020020-233", resourceCulture);
            }
        }
        
        internal static string _020020_234 {
            get {
                return ResourceManager.GetString("020020-234", resourceCulture);
            }
        }
        
        internal static string _020020_235 {
            get {
                return ResourceManager.GetString("020020-235", resourceCulture);
            }
        }
        
        internal static string _020020_236 {
            get {
                return ResourceManager.GetString("020020-236", resourceCulture);
            }
        }
        
        internal static string _020020_237 {
            get {
                return ResourceManager.GetString("020020-237", resourceCulture);
            }
        }
        
        internal static string _020020_238 {
            get {
                return ResourceManager.GetString("020020-238", resourceCulture);
            }
        }
        
        internal static string _020020_239 {
            get {
                return ResourceManager.GetString("020020-239", resourceCulture);
            }
        }
        
        internal static string _020020_240 {
            get {
                return ResourceManager.GetString("020020-240", resourceCulture);
            }
        }
        
        internal static string _020020_241 {
            get {
                return ResourceManager.GetString("020020-241", resourceCulture);
            }
        }
        
        internal static string _020020_242 {
            get {
                return ResourceManager.GetString("020020-242", resourceCulture);
            }
        }
        
        internal static string _020020_243 {
            get {
                return ResourceManager.GetString("020020-243", resourceCulture);
            }
        }
        
        internal static string _020020_244 {
            get {
                return ResourceManager.GetString("020020-244", resourceCulture);
            }
        }
        
        internal static string _020020_245 {
            get {
                return ResourceManager.GetString("020020-245", resourceCulture);
            }
        }
        
        internal static string _020020_246 {
            get {
                return ResourceManager.GetString("020020-246", resourceCulture);
            }
        }
        
        internal static string _020020_328 {
            get {
                return ResourceManager.GetString("020020-328", resourceCulture);
            }
        }
        
        internal static string _020020_410 {
            get {
                return ResourceManager.GetString("020020-410", resourceCulture);
            }
        }
        
        internal static string _020020_418 {
            get {
                return ResourceManager.GetString("020020-418", resourceCulture);
            }
        }
        
        internal static string _020020_429 {
            get {
                return ResourceManager.GetString("020020-429", resourceCulture);
            }
        }
        
        internal static string _020020_430 {
            get {
                return ResourceManager.GetString("020020-430", resourceCulture);
            }
        }
        
        internal static string _020020_431 {
            get {
                return ResourceManager.GetString("020020-431", resourceCulture);
            }
        }
        
        internal static string _020020_432 {
            get {
                return ResourceManager.GetString("020020-432", resourceCulture);
            }
        }
        
        internal static string _020020_433 {
            get {
                return ResourceManager.GetString("020020-433", resourceCulture);
            }
        }
        
        internal static string _020020_434 {
            get {
                return ResourceManager.GetString("020020-434", resourceCulture);
            }
        }
        
        internal static string _020020_435 {
            get {
                return ResourceManager.GetString("020020-435", resourceCulture);
            }
        }
        
        internal static string _020020_436 {
            get {
                return ResourceManager.GetString("020020-436", resourceCulture);
            }
        }
        
        internal static string _020020_437 {
            get {
                return ResourceManager.GetString("020020-437", resourceCulture);
            }
        }
        
        internal static string _020020_438 {
            get {
                return ResourceManager.GetString("020020-438", resourceCulture);
            }
        }
        
        internal static string _020020_439 {
            get {
                return ResourceManager.GetString("020020-439", resourceCulture);
            }
        }
        
        internal static string _020020_440 {
            get {
                return ResourceManager.GetString("020020-440", resourceCulture);
            }
        }
        
        internal static string _020020_441 {
            get {
                return ResourceManager.GetString("020020-441", resourceCulture);
            }
        }
        
        internal static string _020020_442 {
            get {
                return ResourceManager.GetString("020020-442", resourceCulture);
            }
        }
        
        internal static string _020020_443 {
            get {
                return ResourceManager.GetString("020020-443", resourceCulture);
            }
        }
        
        internal static string _020020_444 {
            get {
                return ResourceManager.GetString("020020-444", resourceCulture);
            }
        }
        
        internal static string _020020_445 {
            get {
                return ResourceManager.GetString("020020-445", resourceCulture);
            }
        }
        
        internal static string _020020_446 {
            get {
                return ResourceManager.GetString("020020-446", resourceCulture);
            }
        }
        
        internal static string _020020_447 {
            get {
                return ResourceManager.GetString("020020-447", resourceCulture);
            }
        }
        
        internal static string _020020_448 {
            get {
                return ResourceManager.GetString("020020-448", resourceCulture);
            }
        }
        
        internal static string _020020_449 {
            get {
                return ResourceManager.GetString("020020-449", resourceCulture);
            }
        }
        
        internal static string _020020_450 {
            get {
                return ResourceManager.GetString("020020-450", resourceCulture);
            }
        }
        
        internal static string _020020_451 {
            get {
                return ResourceManager.GetString("020020-451", resourceCulture);
            }
        }
        
        internal static string _020020_452 {
            get {
                return ResourceManager.GetString("020020-452", resourceCulture);
            }
        }
        
        internal static string _020020_453 {
            get {
                return ResourceManager.GetString("020020-453", resourceCulture);
            }
        }
        
        internal static string _020020_454 {
            get {
                return ResourceManager.GetString("020020-454", resourceCulture);
            }
        }
        
        internal static string _020020_455 {
            get {
                return ResourceManager.GetString("020020-455", resourceCulture);
            }
        }
        
        internal static string _020020_456 {
            get {
                return ResourceManager.GetString("020020-456", resourceCulture);
            }
        }
        
        internal static string _020020_457 {
            get {
                return ResourceManager.GetString("020020-457", resourceCulture);
            }
        }
        
        internal static string _020020_458 {
            get {
                return ResourceManager.GetString("020020-458", resourceCulture);
            }
        }
        
        internal static string _020020_459 {
            get {
                return ResourceManager.GetString("020020-459", resourceCulture);
            }
        }
        
        internal static string _020020_460 {
            get {
                return ResourceManager.GetString("020020-460", resourceCulture);
            }
        }
        
        internal static string _020020_461 {
            get {
                return ResourceManager.GetString("020020-461", resourceCulture);
            }
        }
        
        internal static string _020020_462 {
            get {
                return ResourceManager.GetString("020020-462", resourceCulture);
            }
        }
        
        internal static string _020020_463 {
            get {
                return ResourceManager.GetString("020020-463", resourceCulture);
            }
        }
        
        internal static string _020020_464 {
            get {
                return ResourceManager.GetString("020020-464", resourceCulture);
            }
        }
        
        internal static string _020020_465 {
            get {
                return ResourceManager.GetString("020020-465", resourceCulture);
            }
        }
        
        internal static string _020020_466 {
            get {
                return ResourceManager.GetString("020020-466", resourceCulture);
            }
        }
        
        internal static string _020020_467 {
            get {
                return ResourceManager.GetString("020020-467", resourceCulture);
            }
        }
        
        internal static string _020020_468 {
            get {
                return ResourceManager.GetString("020020-468", resourceCulture);
            }
        }
        
        internal static string _020020_469 {
            get {
                return ResourceManager.GetString("020020-469", resourceCulture);
            }
        }
        
        internal static string _020020_470 {
            get {
                return ResourceManager.GetString("020020-470", resourceCulture);
            }
        }
        
        internal static string _020020_471 {
            get {
                return ResourceManager.GetString("020020-471", resourceCulture);
            }
        }
        
        internal static string _020020_472 {
            get {
                return ResourceManager.GetString("020020-472", resourceCulture);
            }
        }
        
        internal static string _020020_473 {
            get {
                return ResourceManager.GetString("020020-473", resourceCulture);
            }
        }
        
        internal static string _020020_474 {
            get {
                return ResourceManager.GetString("020020-474", resourceCulture);
            }
        }
        
        internal static string _020020_475 {
            get {
                return ResourceManager.GetString("020020-475", resourceCulture);
            }
        }
        
        internal static string _020020_476 {
            get {
                return ResourceManager.GetString("020020-476", resourceCulture);
            }
        }
        
        internal static string _020020_477 {
            get {
                return ResourceManager.GetString("020020-477", resourceCulture);
            }
        }
        
        internal static string _020020_478 {
            get {
                return ResourceManager.GetString("020020-478", resourceCulture);
            }
        }
        
        internal static string _020020_479 {
            get {
                return ResourceManager.GetString("020020-479", resourceCulture);
            }
        }
        
        internal static string _020020_480 {
            get {
                return ResourceManager.GetString("020020-480", resourceCulture);
            }
        }
        
        internal static string _020020_481 {
            get {
                return ResourceManager.GetString("020020-481", resourceCulture);
            }
        }
        
        internal static string _020020_482 {
            get {
                return ResourceManager.GetString("020020-482", resourceCulture);
            }
        }
        
        internal static string _020020_483 {
            get {
                return ResourceManager.GetString("020020-483", resourceCulture);
            }
        }
        
        internal static string _020020_484 {
            get {
                return ResourceManager.GetString("020020-484", resourceCulture);
            }
        }
        
        internal static string _020020_485 {
            get {
                return ResourceManager.GetString("020020-485", resourceCulture);
            }
        }
        
        internal static string _020020_486 {
            get {
                return ResourceManager.GetString("020020-486", resourceCulture);
            }
        }
        
        internal static string _020020_487 {
            get {
                return ResourceManager.GetString("020020-487", resourceCulture);
            }
        }
        
        internal static string _020020_488 {
            get {
                return ResourceManager.GetString("020020-488", resourceCulture);
            }
        }
        
        internal static string _020020_489 {
            get {
                return ResourceManager.GetString("020020-489", resourceCulture);
            }
        }
        
        internal static string _020020_490 {
            get {
                return ResourceManager.GetString("020020-490", resourceCulture);
            }
        }
        
        internal static string _020020_491 {
            get {
                return ResourceManager.GetString("020020-491", resourceCulture);
            }
        }
        
        internal static string _020020_492 {
            get {
                return ResourceManager.GetString("020020-492", resourceCulture);
            }
        }
        
        internal static string _020020_493 {
            get {
                return ResourceManager.GetString("020020-493", resourceCulture);
            }
        }
        
        internal static string _020020_494 {
            get {
                return ResourceManager.GetString("020020-494", resourceCulture);
            }
        }
        
        internal static string _020020_495 {
            get {
                return ResourceManager.GetString("020020-495", resourceCulture);
            }
        }
        
        internal static string _020020_496 {
            get {
                return ResourceManager.GetString("020020-496", resourceCulture);
            }
        }
        
        internal static string _020020_497 {
            get {
                return ResourceManager.GetString("020020-497", resourceCulture);
            }
        }
        
        internal static string _020020_498 {
            get {
                return ResourceManager.GetString("020020-498", resourceCulture);
            }
        }
        
        internal static string _020020_499 {
            get {
                return ResourceManager.GetString("020020-499", resourceCulture);
            }
        }
        
        internal static string _020020_500 {
            get {
                return ResourceManager.GetString("020020-500", resourceCulture);
            }
        }
        
        internal static string _020020_501 {
            get {
                return ResourceManager.GetString("020020-501", resourceCulture);
            }
        }
        
        internal static string _020020_502 {
            get {
                return ResourceManager.GetString("020020-502", resourceCulture);
            }
        }
        
        internal static string _020020_503 {
            get {
                return ResourceManager.GetString("020020-503", resourceCulture);
            }
        }
        
        internal static string _020020_504 {
            get {
                return ResourceManager.GetString("020020-504", resourceCulture);
            }
        }
        
        internal static string _020020_800 {
            get {
                return ResourceManager.GetString("020020-800", resourceCulture);
            }
        }
        
        internal static string _020020_802 {
            get {
                return ResourceManager.GetString("020020-802", resourceCulture);
            }
        }
        
        internal static string _020020_803 {
            get {
                return ResourceManager.GetString("020020-803", resourceCulture);
            }
        }
        
        internal static string _020021_091 {
            get {
                return ResourceManager.GetString("020021-091", resourceCulture);
            }
        }
        
        internal static string _020021_092 {
            get {
                return ResourceManager.GetString("020021-092", resourceCulture);
            }
        }
        
        internal static string _020021_124 {
            get {
                return ResourceManager.GetString("020021-124", resourceCulture);
            }
        }
        
        internal static string _020021_238 {
            get {
                return ResourceManager.GetString("020021-238", resourceCulture);
            }
        }
        
        internal static string _020021_404 {
            get {
                return ResourceManager.GetString("020021-404", resourceCulture);
            }
        }
        
        internal static string _020021_440 {
            get {
                return ResourceManager.GetString("020021-440", resourceCulture);
            }
        }
        
        internal static string _020021_442 {
            get {
                return ResourceManager.GetString("020021-442", resourceCulture);
            }
        }
        
        internal static string _020021_443 {
            get {
                return ResourceManager.GetString("020021-443", resourceCulture);
            }
        }
        
        internal static string _020021_455 {
            get {
                return ResourceManager.GetString("020021-455", resourceCulture);
            }
        }
        
        internal static string _020021_500 {
            get {
                return ResourceManager.GetString("020021-500", resourceCulture);
            }
        }
        
        internal static string _020021_802 {
            get {
                return ResourceManager.GetString("020021-802", resourceCulture);
            }
        }
        
        internal static string _020022_091 {
            get {
                return ResourceManager.GetString("020022-091", resourceCulture);
            }
        }
        
        internal static string _020022_092 {
            get {
                return ResourceManager.GetString("020022-092", resourceCulture);
            }
        }
        
        internal static string _020022_093 {
            get {
                return ResourceManager.GetString("020022-093", resourceCulture);
            }
        }
    }
}
