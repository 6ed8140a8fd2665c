#pragma warning disable 1591

namespace Belrelio.Core {
	
	
	/// <summary>
	///  Resource ids of this library: the library form of the class that the build makes (fields, not constants),
	///  so that the app copies its own values in at start (UpdateIdValues). Values as in the apps' Resource classes.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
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
		
		public partial class Drawable {
			
			static Drawable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
			
			// aapt resource value: 0x7f020007
			public static int CheckMark = 2130837511;
			
			// aapt resource value: 0x7f020008
			public static int Close = 2130837512;
			
			// aapt resource value: 0x7f020009
			public static int ContextMenuPanel = 2130837513;
			
			// aapt resource value: 0x7f020010
			public static int File = 2130837520;
			
			// aapt resource value: 0x7f020011
			public static int Folder = 2130837521;
			
			// aapt resource value: 0x7f02001b
			public static int MenuButtonStates = 2130837531;
			
			// aapt resource value: 0x7f020028
			public static int Save = 2130837544;
		}
		
		public partial class Id {
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
			
			// aapt resource value: 0x7f090002
			public static int ActionBarContent = 2131296258;
			
			// aapt resource value: 0x7f090001
			public static int ActionBarHome = 2131296257;
			
			// aapt resource value: 0x7f090000
			public static int ActionBarUp = 2131296256;
			
			// aapt resource value: 0x7f090054
			public static int EditText = 2131296340;
			
			// aapt resource value: 0x7f090023
			public static int FileList = 2131296291;
			
			// aapt resource value: 0x7f090024
			public static int FormContent = 2131296292;
			
			// aapt resource value: 0x7f090025
			public static int FormProgressBar = 2131296293;
			
			// aapt resource value: 0x7f090003
			public static int ImageButton = 2131296259;
			
			// aapt resource value: 0x7f090010
			public static int ImageView = 2131296272;
			
			// aapt resource value: 0x7f09002b
			public static int ItemImageView = 2131296299;
			
			// aapt resource value: 0x7f09002c
			public static int ItemTextIcon = 2131296300;
			
			// aapt resource value: 0x7f09002d
			public static int ItemTextView = 2131296301;
			
			// aapt resource value: 0x7f09004f
			public static int ProgressBar = 2131296335;
			
			// aapt resource value: 0x7f090004
			public static int TextButton = 2131296260;
			
			// aapt resource value: 0x7f090011
			public static int TextView = 2131296273;
		}
		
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
			
			// aapt resource value: 0x7f030013
			public static int FileItem = 2130903059;
			
			// aapt resource value: 0x7f030014
			public static int FilePickerActionBar = 2130903060;
			
			// aapt resource value: 0x7f030015
			public static int FilePickerForm = 2130903061;
			
			// aapt resource value: 0x7f030017
			public static int Form = 2130903063;
			
			// aapt resource value: 0x7f03001b
			public static int HActionBarButton = 2130903067;
			
			// aapt resource value: 0x7f03001e
			public static int MenuItem = 2130903070;
			
			// aapt resource value: 0x7f030028
			public static int Progress = 2130903080;
			
			// aapt resource value: 0x7f030031
			public static int TextDialog = 2130903089;
		}
		
		public partial class String {
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
			
			// aapt resource value: 0x7f040000
			public static int library_name = 2130968576;
		}
		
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
