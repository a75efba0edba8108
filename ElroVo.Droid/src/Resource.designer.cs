namespace ElroVo.Droid {
    public partial class Resource {
        
        public partial class Styleable {
            
            static Styleable() {
                global::ElroVo.Droid.Resource.Styleable.ActionBar = new int[] {
                        2130903104,
                        2130903111,
                        2130903112,
                        2130903241,
                        2130903242,
                        2130903243,
                        2130903244,
                        2130903245,
                        2130903246,
                        2130903272,
                        2130903281,
                        2130903282,
                        2130903303,
                        2130903363,
                        2130903369,
                        2130903375,
                        2130903376,
                        2130903378,
                        2130903390,
                        2130903403,
                        2130903453,
                        2130903518,
                        2130903538,
                        2130903542,
                        2130903543,
                        2130903612,
                        2130903615,
                        2130903688,
                        2130903698};
                global::ElroVo.Droid.Resource.Styleable.ActionBarLayout = new int[] {
                        16842931};
                global::ElroVo.Droid.Resource.Styleable.ActionMenuItemView = new int[] {
                        16843071};
                global::ElroVo.Droid.Resource.Styleable.ActionMenuView = new int[] {
                        -1};
                global::ElroVo.Droid.Resource.Styleable.ActionMode = new int[] {
                        2130903104,
                        2130903111,
                        2130903210,
                        2130903363,
                        2130903615,
                        2130903698};
                global::ElroVo.Droid.Resource.Styleable.ActivityChooserView = new int[] {
                        2130903321,
                        2130903391};
                global::ElroVo.Droid.Resource.Styleable.AlertDialog = new int[] {
                        16842994,
                        2130903153,
                        2130903154,
                        2130903442,
                        2130903443,
                        2130903515,
                        2130903574,
                        2130903582};
                global::ElroVo.Droid.Resource.Styleable.AnimatedStateListDrawableCompat = new int[] {
                        16843036,
                        16843156,
                        16843157,
                        16843158,
                        16843532,
                        16843533};
                global::ElroVo.Droid.Resource.Styleable.AnimatedStateListDrawableItem = new int[] {
                        16842960,
                        16843161};
                global::ElroVo.Droid.Resource.Styleable.AnimatedStateListDrawableTransition = new int[] {
                        16843161,
                        16843849,
                        16843850,
                        16843851};
                global::ElroVo.Droid.Resource.Styleable.AppBarLayout = new int[] {
                        16842964,
                        16843919,
                        16844096,
                        2130903303,
                        2130903322,
                        2130903434,
                        2130903435,
                        2130903606};
                global::ElroVo.Droid.Resource.Styleable.AppBarLayoutStates = new int[] {
                        2130903600,
                        2130903601,
                        2130903603,
                        2130903604};
                global::ElroVo.Droid.Resource.Styleable.AppBarLayout_Layout = new int[] {
                        2130903432,
                        2130903433};
                global::ElroVo.Droid.Resource.Styleable.AppCompatImageView = new int[] {
                        16843033,
                        2130903592,
                        2130903686,
                        2130903687};
                global::ElroVo.Droid.Resource.Styleable.AppCompatSeekBar = new int[] {
                        16843074,
                        2130903683,
                        2130903684,
                        2130903685};
                global::ElroVo.Droid.Resource.Styleable.AppCompatTextHelper = new int[] {
                        16842804,
                        16843117,
                        16843118,
                        16843119,
                        16843120,
                        16843666,
                        16843667};
                global::ElroVo.Droid.Resource.Styleable.AppCompatTextView = new int[] {
                        16842804,
                        2130903099,
                        2130903100,
                        2130903101,
                        2130903102,
                        2130903103,
                        2130903287,
                        2130903288,
                        2130903289,
                        2130903290,
                        2130903292,
                        2130903293,
                        2130903294,
                        2130903295,
                        2130903346,
                        2130903349,
                        2130903357,
                        2130903421,
                        2130903436,
                        2130903648,
                        2130903675};
                global::ElroVo.Droid.Resource.Styleable.AppCompatTheme = new int[] {
                        16842839,
                        16842926,
                        2130903040,
                        2130903041,
                        2130903042,
                        2130903043,
                        2130903044,
                        2130903045,
                        2130903046,
                        2130903047,
                        2130903048,
                        2130903049,
                        2130903050,
                        2130903051,
                        2130903052,
                        2130903054,
                        2130903055,
                        2130903056,
                        2130903057,
                        2130903058,
                        2130903059,
                        2130903060,
                        2130903061,
                        2130903062,
                        2130903063,
                        2130903064,
                        2130903065,
                        2130903066,
                        2130903067,
                        2130903068,
                        2130903069,
                        2130903070,
                        2130903074,
                        2130903087,
                        2130903088,
                        2130903089,
                        2130903090,
                        2130903098,
                        2130903131,
                        2130903146,
                        2130903147,
                        2130903148,
                        2130903149,
                        2130903150,
                        2130903156,
                        2130903157,
                        2130903171,
                        2130903178,
                        2130903217,
                        2130903218,
                        2130903219,
                        2130903220,
                        2130903221,
                        2130903222,
                        2130903223,
                        2130903230,
                        2130903231,
                        2130903238,
                        2130903253,
                        2130903278,
                        2130903279,
                        2130903280,
                        2130903283,
                        2130903285,
                        2130903298,
                        2130903299,
                        2130903300,
                        2130903301,
                        2130903302,
                        2130903375,
                        2130903389,
                        2130903438,
                        2130903439,
                        2130903440,
                        2130903441,
                        2130903444,
                        2130903445,
                        2130903446,
                        2130903447,
                        2130903448,
                        2130903449,
                        2130903450,
                        2130903451,
                        2130903452,
                        2130903528,
                        2130903529,
                        2130903530,
                        2130903537,
                        2130903539,
                        2130903546,
                        2130903548,
                        2130903549,
                        2130903550,
                        2130903561,
                        2130903562,
                        2130903563,
                        2130903564,
                        2130903589,
                        2130903590,
                        2130903620,
                        2130903659,
                        2130903661,
                        2130903662,
                        2130903663,
                        2130903665,
                        2130903666,
                        2130903667,
                        2130903668,
                        2130903671,
                        2130903672,
                        2130903700,
                        2130903701,
                        2130903702,
                        2130903703,
                        2130903711,
                        2130903713,
                        2130903714,
                        2130903715,
                        2130903716,
                        2130903717,
                        2130903718,
                        2130903719,
                        2130903720,
                        2130903721,
                        2130903722};
                global::ElroVo.Droid.Resource.Styleable.Badge = new int[] {
                        2130903105,
                        2130903115,
                        2130903117,
                        2130903494,
                        2130903520};
                global::ElroVo.Droid.Resource.Styleable.BlurringView = new int[] {
                        2130903129,
                        2130903286,
                        2130903523};
                global::ElroVo.Droid.Resource.Styleable.BottomAppBar = new int[] {
                        2130903113,
                        2130903303,
                        2130903334,
                        2130903335,
                        2130903336,
                        2130903337,
                        2130903338,
                        2130903370};
                global::ElroVo.Droid.Resource.Styleable.BottomNavigationView = new int[] {
                        2130903113,
                        2130903303,
                        2130903395,
                        2130903398,
                        2130903400,
                        2130903401,
                        2130903404,
                        2130903416,
                        2130903417,
                        2130903418,
                        2130903420,
                        2130903513};
                global::ElroVo.Droid.Resource.Styleable.BottomSheetBehavior_Layout = new int[] {
                        16843840,
                        2130903113,
                        2130903121,
                        2130903122,
                        2130903123,
                        2130903124,
                        2130903126,
                        2130903127,
                        2130903128,
                        2130903565,
                        2130903568};
                global::ElroVo.Droid.Resource.Styleable.ButtonBarLayout = new int[] {
                        2130903091};
                global::ElroVo.Droid.Resource.Styleable.CardView = new int[] {
                        16843071,
                        16843072,
                        2130903163,
                        2130903164,
                        2130903165,
                        2130903167,
                        2130903168,
                        2130903169,
                        2130903247,
                        2130903248,
                        2130903249,
                        2130903250,
                        2130903251};
                global::ElroVo.Droid.Resource.Styleable.Chip = new int[] {
                        16842804,
                        16842904,
                        16842923,
                        16843039,
                        16843087,
                        16843237,
                        2130903174,
                        2130903175,
                        2130903177,
                        2130903179,
                        2130903180,
                        2130903181,
                        2130903183,
                        2130903184,
                        2130903185,
                        2130903186,
                        2130903187,
                        2130903188,
                        2130903189,
                        2130903194,
                        2130903195,
                        2130903196,
                        2130903198,
                        2130903203,
                        2130903204,
                        2130903205,
                        2130903206,
                        2130903207,
                        2130903208,
                        2130903209,
                        2130903314,
                        2130903368,
                        2130903379,
                        2130903383,
                        2130903553,
                        2130903565,
                        2130903568,
                        2130903572,
                        2130903673,
                        2130903676};
                global::ElroVo.Droid.Resource.Styleable.ChipGroup = new int[] {
                        2130903173,
                        2130903190,
                        2130903191,
                        2130903192,
                        2130903583,
                        2130903584};
                global::ElroVo.Droid.Resource.Styleable.CollapsingToolbarLayout = new int[] {
                        2130903213,
                        2130903214,
                        2130903252,
                        2130903323,
                        2130903324,
                        2130903325,
                        2130903326,
                        2130903327,
                        2130903328,
                        2130903329,
                        2130903555,
                        2130903557,
                        2130903607,
                        2130903688,
                        2130903689,
                        2130903699};
                global::ElroVo.Droid.Resource.Styleable.CollapsingToolbarLayout_Layout = new int[] {
                        2130903427,
                        2130903428};
                global::ElroVo.Droid.Resource.Styleable.ColorStateListItem = new int[] {
                        16843173,
                        16843551,
                        2130903092};
                global::ElroVo.Droid.Resource.Styleable.CompoundButton = new int[] {
                        16843015,
                        2130903151,
                        2130903158,
                        2130903159};
                global::ElroVo.Droid.Resource.Styleable.CoordinatorLayout = new int[] {
                        2130903419,
                        2130903605};
                global::ElroVo.Droid.Resource.Styleable.CoordinatorLayout_Layout = new int[] {
                        16842931,
                        2130903424,
                        2130903425,
                        2130903426,
                        2130903429,
                        2130903430,
                        2130903431};
                global::ElroVo.Droid.Resource.Styleable.DrawerArrowToggle = new int[] {
                        2130903096,
                        2130903097,
                        2130903118,
                        2130903216,
                        2130903291,
                        2130903360,
                        2130903588,
                        2130903679};
                global::ElroVo.Droid.Resource.Styleable.DrawerLayout = new int[] {
                        2130903303};
                global::ElroVo.Droid.Resource.Styleable.ExtendedFloatingActionButton = new int[] {
                        2130903303,
                        2130903330,
                        2130903368,
                        2130903572,
                        2130903575};
                global::ElroVo.Droid.Resource.Styleable.ExtendedFloatingActionButton_Behavior_Layout = new int[] {
                        2130903119,
                        2130903120};
                global::ElroVo.Droid.Resource.Styleable.FloatingActionButton = new int[] {
                        2130903113,
                        2130903114,
                        2130903130,
                        2130903303,
                        2130903314,
                        2130903339,
                        2130903340,
                        2130903368,
                        2130903377,
                        2130903495,
                        2130903541,
                        2130903553,
                        2130903565,
                        2130903568,
                        2130903572,
                        2130903709};
                global::ElroVo.Droid.Resource.Styleable.FloatingActionButton_Behavior_Layout = new int[] {
                        2130903119};
                global::ElroVo.Droid.Resource.Styleable.FlowLayout = new int[] {
                        2130903412,
                        2130903437};
                global::ElroVo.Droid.Resource.Styleable.FontFamily = new int[] {
                        2130903350,
                        2130903351,
                        2130903352,
                        2130903353,
                        2130903354,
                        2130903355};
                global::ElroVo.Droid.Resource.Styleable.FontFamilyFont = new int[] {
                        16844082,
                        16844083,
                        16844095,
                        16844143,
                        16844144,
                        2130903348,
                        2130903356,
                        2130903357,
                        2130903358,
                        2130903708};
                global::ElroVo.Droid.Resource.Styleable.ForegroundLinearLayout = new int[] {
                        16843017,
                        16843264,
                        2130903359};
                global::ElroVo.Droid.Resource.Styleable.Fragment = new int[] {
                        16842755,
                        16842960,
                        16842961};
                global::ElroVo.Droid.Resource.Styleable.FragmentContainerView = new int[] {
                        16842755,
                        16842961};
                global::ElroVo.Droid.Resource.Styleable.GradientColor = new int[] {
                        16843165,
                        16843166,
                        16843169,
                        16843170,
                        16843171,
                        16843172,
                        16843265,
                        16843275,
                        16844048,
                        16844049,
                        16844050,
                        16844051};
                global::ElroVo.Droid.Resource.Styleable.GradientColorItem = new int[] {
                        16843173,
                        16844052};
                global::ElroVo.Droid.Resource.Styleable.ItemsViewRendererTheme = new int[] {
                        2130903215};
                global::ElroVo.Droid.Resource.Styleable.LinearLayoutCompat = new int[] {
                        16842927,
                        16842948,
                        16843046,
                        16843047,
                        16843048,
                        2130903282,
                        2130903284,
                        2130903496,
                        2130903571};
                global::ElroVo.Droid.Resource.Styleable.LinearLayoutCompat_Layout = new int[] {
                        16842931,
                        16842996,
                        16842997,
                        16843137};
                global::ElroVo.Droid.Resource.Styleable.ListPopupWindow = new int[] {
                        16843436,
                        16843437};
                global::ElroVo.Droid.Resource.Styleable.LoadingImageView = new int[] {
                        2130903199,
                        2130903387,
                        2130903388};
                global::ElroVo.Droid.Resource.Styleable.LottieAnimationView = new int[] {
                        2130903456,
                        2130903457,
                        2130903458,
                        2130903459,
                        2130903460,
                        2130903461,
                        2130903462,
                        2130903463,
                        2130903464,
                        2130903465,
                        2130903466,
                        2130903467,
                        2130903468,
                        2130903469,
                        2130903470,
                        2130903471};
                global::ElroVo.Droid.Resource.Styleable.MaterialAlertDialog = new int[] {
                        2130903106,
                        2130903107,
                        2130903108,
                        2130903109};
                global::ElroVo.Droid.Resource.Styleable.MaterialAlertDialogTheme = new int[] {
                        2130903472,
                        2130903473,
                        2130903474,
                        2130903475,
                        2130903476};
                global::ElroVo.Droid.Resource.Styleable.MaterialButton = new int[] {
                        16843191,
                        16843192,
                        16843193,
                        16843194,
                        16843237,
                        2130903113,
                        2130903114,
                        2130903260,
                        2130903303,
                        2130903378,
                        2130903380,
                        2130903381,
                        2130903382,
                        2130903384,
                        2130903385,
                        2130903553,
                        2130903565,
                        2130903568,
                        2130903608,
                        2130903609};
                global::ElroVo.Droid.Resource.Styleable.MaterialButtonToggleGroup = new int[] {
                        2130903172,
                        2130903584};
                global::ElroVo.Droid.Resource.Styleable.MaterialCalendar = new int[] {
                        16843277,
                        2130903273,
                        2130903274,
                        2130903275,
                        2130903276,
                        2130903547,
                        2130903723,
                        2130903724,
                        2130903725};
                global::ElroVo.Droid.Resource.Styleable.MaterialCalendarItem = new int[] {
                        16843191,
                        16843192,
                        16843193,
                        16843194,
                        2130903396,
                        2130903405,
                        2130903406,
                        2130903413,
                        2130903414,
                        2130903418};
                global::ElroVo.Droid.Resource.Styleable.MaterialCardView = new int[] {
                        16843237,
                        2130903166,
                        2130903174,
                        2130903176,
                        2130903553,
                        2130903565,
                        2130903568,
                        2130903602,
                        2130903608,
                        2130903609};
                global::ElroVo.Droid.Resource.Styleable.MaterialCheckBox = new int[] {
                        2130903158,
                        2130903710};
                global::ElroVo.Droid.Resource.Styleable.MaterialRadioButton = new int[] {
                        2130903710};
                global::ElroVo.Droid.Resource.Styleable.MaterialShape = new int[] {
                        2130903565,
                        2130903568};
                global::ElroVo.Droid.Resource.Styleable.MaterialTextAppearance = new int[] {
                        16844159,
                        2130903436};
                global::ElroVo.Droid.Resource.Styleable.MaterialTextView = new int[] {
                        16842804,
                        16844159,
                        2130903436};
                global::ElroVo.Droid.Resource.Styleable.MediaRouteButton = new int[] {
                        16843071,
                        16843072,
                        2130903332,
                        2130903333,
                        2130903500};
                global::ElroVo.Droid.Resource.Styleable.MenuGroup = new int[] {
                        16842766,
                        16842960,
                        16843156,
                        16843230,
                        16843231,
                        16843232};
                global::ElroVo.Droid.Resource.Styleable.MenuItem = new int[] {
                        16842754,
                        16842766,
                        16842960,
                        16843014,
                        16843156,
                        16843230,
                        16843231,
                        16843233,
                        16843234,
                        16843235,
                        16843236,
                        16843237,
                        16843375,
                        2130903053,
                        2130903071,
                        2130903073,
                        2130903093,
                        2130903240,
                        2130903384,
                        2130903385,
                        2130903521,
                        2130903570,
                        2130903704};
                global::ElroVo.Droid.Resource.Styleable.MenuView = new int[] {
                        16842926,
                        16843052,
                        16843053,
                        16843054,
                        16843055,
                        16843056,
                        16843057,
                        2130903540,
                        2130903610};
                global::ElroVo.Droid.Resource.Styleable.NavigationView = new int[] {
                        16842964,
                        16842973,
                        16843039,
                        2130903303,
                        2130903362,
                        2130903395,
                        2130903397,
                        2130903399,
                        2130903400,
                        2130903401,
                        2130903402,
                        2130903405,
                        2130903406,
                        2130903407,
                        2130903408,
                        2130903409,
                        2130903410,
                        2130903411,
                        2130903415,
                        2130903418,
                        2130903513};
                global::ElroVo.Droid.Resource.Styleable.PopupWindow = new int[] {
                        16843126,
                        16843465,
                        2130903522};
                global::ElroVo.Droid.Resource.Styleable.PopupWindowBackgroundState = new int[] {
                        2130903599};
                global::ElroVo.Droid.Resource.Styleable.ProgressWheel = new int[] {
                        2130903075,
                        2130903076,
                        2130903077,
                        2130903078,
                        2130903079,
                        2130903080,
                        2130903081,
                        2130903082,
                        2130903083,
                        2130903084,
                        2130903085,
                        2130903086};
                global::ElroVo.Droid.Resource.Styleable.RecycleListView = new int[] {
                        2130903524,
                        2130903527};
                global::ElroVo.Droid.Resource.Styleable.RecyclerView = new int[] {
                        16842948,
                        16842987,
                        16842993,
                        2130903341,
                        2130903342,
                        2130903343,
                        2130903344,
                        2130903345,
                        2130903423,
                        2130903552,
                        2130903587,
                        2130903593};
                global::ElroVo.Droid.Resource.Styleable.ScrimInsetsFrameLayout = new int[] {
                        2130903392};
                global::ElroVo.Droid.Resource.Styleable.ScrollingViewBehavior_Layout = new int[] {
                        2130903125};
                global::ElroVo.Droid.Resource.Styleable.ScrollViewRendererTheme = new int[] {
                        2130903558};
                global::ElroVo.Droid.Resource.Styleable.SearchView = new int[] {
                        16842970,
                        16843039,
                        16843296,
                        16843364,
                        2130903203,
                        2130903239,
                        2130903277,
                        2130903361,
                        2130903386,
                        2130903422,
                        2130903544,
                        2130903545,
                        2130903559,
                        2130903560,
                        2130903611,
                        2130903616,
                        2130903712};
                global::ElroVo.Droid.Resource.Styleable.ShapeAppearance = new int[] {
                        2130903255,
                        2130903256,
                        2130903257,
                        2130903258,
                        2130903259,
                        2130903261,
                        2130903262,
                        2130903263,
                        2130903264,
                        2130903265};
                global::ElroVo.Droid.Resource.Styleable.SignaturePadView = new int[] {
                        2130903160,
                        2130903161,
                        2130903162,
                        2130903200,
                        2130903201,
                        2130903202,
                        2130903576,
                        2130903577,
                        2130903578,
                        2130903579,
                        2130903580,
                        2130903581,
                        2130903608,
                        2130903609};
                global::ElroVo.Droid.Resource.Styleable.SignInButton = new int[] {
                        2130903155,
                        2130903234,
                        2130903554};
                global::ElroVo.Droid.Resource.Styleable.Snackbar = new int[] {
                        2130903585,
                        2130903586};
                global::ElroVo.Droid.Resource.Styleable.SnackbarLayout = new int[] {
                        16843039,
                        2130903072,
                        2130903094,
                        2130903110,
                        2130903303,
                        2130903492};
                global::ElroVo.Droid.Resource.Styleable.Spinner = new int[] {
                        16842930,
                        16843126,
                        16843131,
                        16843362,
                        2130903538};
                global::ElroVo.Droid.Resource.Styleable.StateListDrawable = new int[] {
                        16843036,
                        16843156,
                        16843157,
                        16843158,
                        16843532,
                        16843533};
                global::ElroVo.Droid.Resource.Styleable.StateListDrawableItem = new int[] {
                        16843161};
                global::ElroVo.Droid.Resource.Styleable.SwipeRefreshLayout = new int[] {
                        2130903617};
                global::ElroVo.Droid.Resource.Styleable.SwitchCompat = new int[] {
                        16843044,
                        16843045,
                        16843074,
                        2130903573,
                        2130903591,
                        2130903618,
                        2130903619,
                        2130903621,
                        2130903680,
                        2130903681,
                        2130903682,
                        2130903705,
                        2130903706,
                        2130903707};
                global::ElroVo.Droid.Resource.Styleable.SwitchMaterial = new int[] {
                        2130903710};
                global::ElroVo.Droid.Resource.Styleable.TabItem = new int[] {
                        16842754,
                        16842994,
                        16843087};
                global::ElroVo.Droid.Resource.Styleable.TabLayout = new int[] {
                        2130903622,
                        2130903623,
                        2130903624,
                        2130903625,
                        2130903626,
                        2130903627,
                        2130903628,
                        2130903629,
                        2130903630,
                        2130903631,
                        2130903632,
                        2130903633,
                        2130903634,
                        2130903635,
                        2130903636,
                        2130903637,
                        2130903638,
                        2130903639,
                        2130903640,
                        2130903641,
                        2130903642,
                        2130903643,
                        2130903645,
                        2130903646,
                        2130903647};
                global::ElroVo.Droid.Resource.Styleable.TextAppearance = new int[] {
                        16842901,
                        16842902,
                        16842903,
                        16842904,
                        16842906,
                        16842907,
                        16843105,
                        16843106,
                        16843107,
                        16843108,
                        16843692,
                        16844165,
                        2130903349,
                        2130903357,
                        2130903648,
                        2130903675};
                global::ElroVo.Droid.Resource.Styleable.TextInputLayout = new int[] {
                        16842906,
                        16843088,
                        2130903136,
                        2130903137,
                        2130903138,
                        2130903139,
                        2130903140,
                        2130903141,
                        2130903142,
                        2130903143,
                        2130903144,
                        2130903145,
                        2130903266,
                        2130903267,
                        2130903268,
                        2130903269,
                        2130903270,
                        2130903271,
                        2130903306,
                        2130903307,
                        2130903308,
                        2130903309,
                        2130903310,
                        2130903311,
                        2130903315,
                        2130903316,
                        2130903317,
                        2130903318,
                        2130903319,
                        2130903320,
                        2130903364,
                        2130903365,
                        2130903366,
                        2130903367,
                        2130903371,
                        2130903372,
                        2130903373,
                        2130903374,
                        2130903531,
                        2130903532,
                        2130903533,
                        2130903534,
                        2130903535,
                        2130903565,
                        2130903568,
                        2130903594,
                        2130903595,
                        2130903596,
                        2130903597,
                        2130903598};
                global::ElroVo.Droid.Resource.Styleable.ThemeEnforcement = new int[] {
                        16842804,
                        2130903312,
                        2130903313};
                global::ElroVo.Droid.Resource.Styleable.Toolbar = new int[] {
                        16842927,
                        16843072,
                        2130903152,
                        2130903211,
                        2130903212,
                        2130903241,
                        2130903242,
                        2130903243,
                        2130903244,
                        2130903245,
                        2130903246,
                        2130903453,
                        2130903454,
                        2130903493,
                        2130903513,
                        2130903516,
                        2130903517,
                        2130903538,
                        2130903612,
                        2130903613,
                        2130903614,
                        2130903688,
                        2130903690,
                        2130903691,
                        2130903692,
                        2130903693,
                        2130903694,
                        2130903695,
                        2130903696,
                        2130903697};
                global::ElroVo.Droid.Resource.Styleable.View = new int[] {
                        16842752,
                        16842970,
                        2130903525,
                        2130903526,
                        2130903677};
                global::ElroVo.Droid.Resource.Styleable.ViewBackgroundHelper = new int[] {
                        16842964,
                        2130903113,
                        2130903114};
                global::ElroVo.Droid.Resource.Styleable.ViewPager2 = new int[] {
                        16842948};
                global::ElroVo.Droid.Resource.Styleable.ViewStubCompat = new int[] {
                        16842960,
                        16842994,
                        16842995};
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
        }
        
        public class Xml {
            
            // aapt resource value: 0x7F100000
            public const int file_paths = 2131755008;

            // aapt resource value: 0x7F100001
            public const int image_share_filepaths = 2131755009;

            // aapt resource value: 0x7F100002
            public const int standalone_badge = 2131755010;

            // aapt resource value: 0x7F100003
            public const int standalone_badge_gravity_bottom_end = 2131755011;

            // aapt resource value: 0x7F100004
            public const int standalone_badge_gravity_bottom_start = 2131755012;

            // aapt resource value: 0x7F100005
            public const int standalone_badge_gravity_top_start = 2131755013;

            // aapt resource value: 0x7F100006
            public const int xamarin_essentials_fileprovider_file_paths = 2131755014;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
