#pragma warning disable 1591

namespace Belrelio.Drawing {
	
	
	/// <summary>
	///  Fake Resources
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		/// <summary>
		///  "Fake resource" for Android Library Projects
		/// </summary>
		public partial class Attribute {
			
			static Attribute() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
			
			// aapt resource value: 0x7f010004
			public static int Action = 2130771972;
			
			// aapt resource value: 0x7f010005
			public static int Action1 = 2130771973;
			
			// aapt resource value: 0x7f010006
			public static int Action2 = 2130771974;
			
			// aapt resource value: 0x7f010007
			public static int Action3 = 2130771975;
			
			// aapt resource value: 0x7f010003
			public static int Bind = 2130771971;
			
			// aapt resource value: 0x7f010008
			public static int Bind1 = 2130771976;
			
			// aapt resource value: 0x7f010009
			public static int Bind2 = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public static int Bind3 = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public static int Bind4 = 2130771979;
			
			// aapt resource value: 0x7f010014
			public static int Checkable = 2130771988;
			
			// aapt resource value: 0x7f010013
			public static int Checked = 2130771987;
			
			// aapt resource value: 0x7f010015
			public static int Click = 2130771989;
			
			// aapt resource value: 0x7f010011
			public static int Command = 2130771985;
			
			// aapt resource value: 0x7f010016
			public static int CustomView = 2130771990;
			
			// aapt resource value: 0x7f010012
			public static int Enabled = 2130771986;
			
			// aapt resource value: 0x7f010000
			public static int ImageName = 2130771968;
			
			// aapt resource value: 0x7f01000f
			public static int TabInit = 2130771983;
			
			// aapt resource value: 0x7f010010
			public static int TabPage = 2130771984;
			
			// aapt resource value: 0x7f01000c
			public static int Value = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public static int Value1 = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public static int Value2 = 2130771982;
			
			// aapt resource value: 0x7f010001
			public static int font = 2130771969;
			
			// aapt resource value: 0x7f010002
			public static int radio = 2130771970;
		}
		
		/// <summary>
		///  "Fake resource" for Android Library Projects
		/// </summary>
		public partial class Color {
			
			static Color() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
			
			// aapt resource value: 0x7f050001
			public static int BackgroundColor = 2131034113;
			
			// aapt resource value: 0x7f050000
			public static int BackgroundColorLight = 2131034112;
			
			// aapt resource value: 0x7f050002
			public static int SplashBackgroundColor = 2131034114;
		}
		
		/// <summary>
		///  "Fake resource" for Android Library Projects
		/// </summary>
		public partial class Drawable {
			
			static Drawable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
			
			// aapt resource value: 0x7f020000
			public static int CheckMark = 2130837504;
			
			// aapt resource value: 0x7f020001
			public static int Close = 2130837505;
			
			// aapt resource value: 0x7f020002
			public static int ContextMenuPanel = 2130837506;
			
			// aapt resource value: 0x7f020003
			public static int File = 2130837507;
			
			// aapt resource value: 0x7f020004
			public static int Folder = 2130837508;
			
			// aapt resource value: 0x7f020005
			public static int MenuButtonStates = 2130837509;
			
			// aapt resource value: 0x7f020006
			public static int Save = 2130837510;
		}
		
		/// <summary>
		///  "Fake resource" for Android Library Projects
		/// </summary>
		public partial class Id {
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
			
			// aapt resource value: 0x7f060002
			public static int ActionBarContent = 2131099650;
			
			// aapt resource value: 0x7f060001
			public static int ActionBarHome = 2131099649;
			
			// aapt resource value: 0x7f060000
			public static int ActionBarUp = 2131099648;
			
			// aapt resource value: 0x7f060010
			public static int EditText = 2131099664;
			
			// aapt resource value: 0x7f060009
			public static int FileList = 2131099657;
			
			// aapt resource value: 0x7f060006
			public static int FillGridView = 2131099654;
			
			// aapt resource value: 0x7f06000a
			public static int FormContent = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public static int FormProgressBar = 2131099659;
			
			// aapt resource value: 0x7f060003
			public static int ImageButton = 2131099651;
			
			// aapt resource value: 0x7f060007
			public static int ImageView = 2131099655;
			
			// aapt resource value: 0x7f06000c
			public static int ItemImageView = 2131099660;
			
			// aapt resource value: 0x7f06000d
			public static int ItemTextIcon = 2131099661;
			
			// aapt resource value: 0x7f06000e
			public static int ItemTextView = 2131099662;
			
			// aapt resource value: 0x7f06000f
			public static int ProgressBar = 2131099663;
			
			// aapt resource value: 0x7f060005
			public static int ScrollView = 2131099653;
			
			// aapt resource value: 0x7f060004
			public static int TextButton = 2131099652;
			
			// aapt resource value: 0x7f060008
			public static int TextView = 2131099656;
		}
		
		/// <summary>
		///  "Fake resource" for Android Library Projects
		/// </summary>
		public partial class Layout {
			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
			
			// aapt resource value: 0x7f030000
			public static int ActionBar = 2130903040;
			
			// aapt resource value: 0x7f030001
			public static int ActionBarButton = 2130903041;
			
			// aapt resource value: 0x7f030002
			public static int ColorPickerView = 2130903042;
			
			// aapt resource value: 0x7f030003
			public static int FileItem = 2130903043;
			
			// aapt resource value: 0x7f030004
			public static int FilePickerActionBar = 2130903044;
			
			// aapt resource value: 0x7f030005
			public static int FilePickerForm = 2130903045;
			
			// aapt resource value: 0x7f030006
			public static int Form = 2130903046;
			
			// aapt resource value: 0x7f030007
			public static int HActionBarButton = 2130903047;
			
			// aapt resource value: 0x7f030008
			public static int MenuItem = 2130903048;
			
			// aapt resource value: 0x7f030009
			public static int Progress = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public static int TextDialog = 2130903050;
		}
		
		/// <summary>
		///  "Fake resource" for Android Library Projects
		/// </summary>
		public partial class String {
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
			
			// aapt resource value: 0x7f040000
			public static int library_name = 2130968576;
		}
		
		/// <summary>
		///  "Fake resource" for Android Library Projects
		/// </summary>
		public partial class Styleable {
			
			static Styleable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
			
			// aapt resource value: [16843033, 16843087, 2130771968]
			public static int[] ActionBarButtonAttributes = new int[] { 16843033, 16843087, 2130771968 };
			
			// aapt resource value: 2
			public static int ActionBarButtonAttributes_ImageName = 2;
			
			// aapt resource value: 0
			public static int ActionBarButtonAttributes_android_src = 0;
			
			// aapt resource value: 1
			public static int ActionBarButtonAttributes_android_text = 1;
			
			// aapt resource value: [16843014, 16843237, 2130771969, 2130771970]
			public static int[] BButtonAttributes = new int[] { 16843014, 16843237, 2130771969, 2130771970 };
			
			// aapt resource value: 1
			public static int BButtonAttributes_android_checkable = 1;
			
			// aapt resource value: 0
			public static int BButtonAttributes_android_checked = 0;
			
			// aapt resource value: 2
			public static int BButtonAttributes_font = 2;
			
			// aapt resource value: 3
			public static int BButtonAttributes_radio = 3;
			
			// aapt resource value: [2130771971, 2130771972, 2130771973, 2130771974, 2130771975, 2130771976, 2130771977, 2130771978, 2130771979, 2130771980, 2130771981, 2130771982, 2130771983, 2130771984, 2130771985]
			public static int[] BindingAttributes = new int[] { 2130771971, 2130771972, 2130771973, 2130771974, 2130771975, 2130771976, 2130771977, 2130771978, 2130771979, 2130771980, 2130771981, 2130771982, 2130771983, 2130771984, 2130771985 };
			
			// aapt resource value: 1
			public static int BindingAttributes_Action = 1;
			
			// aapt resource value: 2
			public static int BindingAttributes_Action1 = 2;
			
			// aapt resource value: 3
			public static int BindingAttributes_Action2 = 3;
			
			// aapt resource value: 4
			public static int BindingAttributes_Action3 = 4;
			
			// aapt resource value: 0
			public static int BindingAttributes_Bind = 0;
			
			// aapt resource value: 5
			public static int BindingAttributes_Bind1 = 5;
			
			// aapt resource value: 6
			public static int BindingAttributes_Bind2 = 6;
			
			// aapt resource value: 7
			public static int BindingAttributes_Bind3 = 7;
			
			// aapt resource value: 8
			public static int BindingAttributes_Bind4 = 8;
			
			// aapt resource value: 14
			public static int BindingAttributes_Command = 14;
			
			// aapt resource value: 12
			public static int BindingAttributes_TabInit = 12;
			
			// aapt resource value: 13
			public static int BindingAttributes_TabPage = 13;
			
			// aapt resource value: 9
			public static int BindingAttributes_Value = 9;
			
			// aapt resource value: 10
			public static int BindingAttributes_Value1 = 10;
			
			// aapt resource value: 11
			public static int BindingAttributes_Value2 = 11;
			
			// aapt resource value: [16843233, 16843481, 2130771986, 2130771987, 2130771988, 2130771989, 2130771990]
			public static int[] MenuAttributes = new int[] { 16843233, 16843481, 2130771986, 2130771987, 2130771988, 2130771989, 2130771990 };
			
			// aapt resource value: 4
			public static int MenuAttributes_Checkable = 4;
			
			// aapt resource value: 3
			public static int MenuAttributes_Checked = 3;
			
			// aapt resource value: 5
			public static int MenuAttributes_Click = 5;
			
			// aapt resource value: 6
			public static int MenuAttributes_CustomView = 6;
			
			// aapt resource value: 2
			public static int MenuAttributes_Enabled = 2;
			
			// aapt resource value: 1
			public static int MenuAttributes_android_showAsAction = 1;
			
			// aapt resource value: 0
			public static int MenuAttributes_android_title = 0;
		}
	}
}
#pragma warning restore 1591
