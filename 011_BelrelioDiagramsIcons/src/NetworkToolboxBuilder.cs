/*
 * Defines a "Networks" toolbox group at priority 6050 that holds network and device elements.
 * CreateElements names each device with three strings: the element name, the caption and the image
 * file name. Both private AddNetworkItem overloads end in the sequence overload, which builds a 32
 * by 32 NetworkElement. That element gets named connection points and the image path "Network/"
 * plus the image name. The double-array overload only converts eight numbers into four points, or
 * falls back to the defaults.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts;
namespace Belrelio.Diagrams.Icons {
	public class NetworkToolboxBuilder : ToolboxBuilderBase {
		protected override string GetGroupCaption()
		{
			return this.LocalizeGroup("Networks", "Networks");
		}

		protected override string GetGroupName()
		{
			return "Networks";
		}

		protected override string GetCategoryCaption()
		{
			return Localize("Networks");
		}

		protected override string GetCategoryName()
		{
			return "Networks";
		}

		protected override string GetLocalizeSectionName()
		{
			return "Belrelio.Diagrams.FlowCharts.Networks";
		}

		public override int Priority {
			get {
				return 6050;
			}
		}

		/// <summary>
		/// A null points argument gives four default points named top, bottom, left and right, at
		/// (0.5, 0), (0.5, 1), (0, 0.5) and (1, 0.5).
		/// </summary>
		private void AddNetworkItem(string name, string caption, string imageName, IEnumerable<CustomConnectionPoint> points = null) {
			var e = new NetworkElement();
			e.ElementName = name;

			if (points == null) {
				e.CustomConnectionPoints.Add(new CustomConnectionPoint() { Id = "top", Position = new Vector2D(0.5, 0) });
				e.CustomConnectionPoints.Add(new CustomConnectionPoint() { Id = "bottom", Position = new Vector2D(0.5, 1) });
				e.CustomConnectionPoints.Add(new CustomConnectionPoint() { Id = "left", Position = new Vector2D(0, 0.5) });
				e.CustomConnectionPoints.Add(new CustomConnectionPoint() { Id = "right", Position = new Vector2D(1, 0.5) });
			} else {
				// Supplied points are added as given, with no check on their count or ids, and an
				// empty sequence adds none.
				foreach (var p in points) e.CustomConnectionPoints.Add(p);
			}

			e.Size = new Vector2D(32, 32);

			// The element name is the localization key and the caption its fallback. The image
			// path uses imageName, which can differ from the name: "Monitor" loads
			// "Network/BigMonitor", and "Database" loads "Network/DataBase".
			base.AddItem(Localize(name, caption), e, "Network/" + imageName);
		}

		/// <summary>
		/// Exactly eight numbers are read as x, y pairs for top, bottom, left and right, in that
		/// order. For example, 0.5, 0.1, 0.5, 0.9, 0.1, 0.5, 0.9, 0.5 puts top at (0.5, 0.1) and
		/// right at (0.9, 0.5). Any other count, including zero or six, silently gives the default
		/// points.
		/// </summary>
		private void AddNetworkItem(string name, string caption, string imageName, params double[] points) {
			if (points.Length != 8) {
				// The cast selects the sequence overload for the null argument and keeps this call
				// from landing back in the double-array overload.
				AddNetworkItem(name, caption, imageName, (IEnumerable<CustomConnectionPoint>)null);
				return;
			}

			var p = new CustomConnectionPoint[4];
			p[0] = new CustomConnectionPoint() { Id = "top", Position = new Vector2D(points[0], points[1]) };
			p[1] = new CustomConnectionPoint() { Id = "bottom", Position = new Vector2D(points[2], points[3]) };
			p[2] = new CustomConnectionPoint() { Id = "left", Position = new Vector2D(points[4], points[5]) };
			p[3] = new CustomConnectionPoint() { Id = "right", Position = new Vector2D(points[6], points[7]) };

			this.AddNetworkItem(name, caption, imageName, p);
		}

		/// <summary>
		/// None of these calls passes coordinates, so every network element gets the four default
		/// points. The call order is the order items are added.
		/// </summary>
		protected override void CreateElements() {
			this.AddNetworkItem("Computer", "Computer", "Computer");
			this.AddNetworkItem("Laptop", "Laptop", "Laptop");
			this.AddNetworkItem("Monitor", "Monitor", "BigMonitor");
			this.AddNetworkItem("LCDMonitor", "LCD Monitor", "LCDMonitor");
			this.AddNetworkItem("SystemBlock", "System Block", "SystemBlock");
			this.AddNetworkItem("Monoblock", "Monoblock", "Monoblock");
			this.AddNetworkItem("Server", "Server", "Server");
			this.AddNetworkItem("SuperComputer", "Super Computer", "SuperComputer");
			this.AddNetworkItem("Database", "Database", "DataBase");
			this.AddNetworkItem("Firewall", "Firewall", "Firewall");
			this.AddNetworkItem("Cloud", "Cloud", "Cloud");
			this.AddNetworkItem("User", "User", "User");
			
			this.AddNetworkItem("Modem", "Modem", "Modem");
			this.AddNetworkItem("Satellite", "Satellite", "SatelliteDish");
			this.AddNetworkItem("Router", "Router", "Router");
			this.AddNetworkItem("Switch", "Switch", "Switch");

			this.AddNetworkItem("Ipad", "IPad", "Ipad");
			this.AddNetworkItem("Mobile", "Mobile", "MobilPhone");
			this.AddNetworkItem("PhotoCamera", "Photo Camera", "PhotoCamera");
			this.AddNetworkItem("Player", "Player", "Player");
			this.AddNetworkItem("PocketPC", "PocketPC", "PocketPC");
			this.AddNetworkItem("Slate", "Slate", "Slate");
			this.AddNetworkItem("SmartPhone", "Smart Phone", "SmartPhone");
			this.AddNetworkItem("VideoCamera", "Video Camera", "VideoCamera");
			this.AddNetworkItem("USBFlashDrive", "USB Flash Drive", "USBFlashDrive");
			
			this.AddNetworkItem("Printer", "Printer", "Printer");
			this.AddNetworkItem("MFU", "MFU", "MFU");
			this.AddNetworkItem("Mouse", "Mouse", "Mouse");
			this.AddNetworkItem("Keyboard", "Keyboard", "Keyboard");
			this.AddNetworkItem("Phone", "Phone", "Phone");
			this.AddNetworkItem("BarCodeScanner", "BarCode Scanner", "BarcodeScanner");
			this.AddNetworkItem("BiometricScanner", "Biometric Scanner", "Biometric");
			this.AddNetworkItem("Digitizer", "Digitizer", "DigitizerTablet");
			this.AddNetworkItem("ExternalDrive", "External Drive", "ExternalDrive");
			this.AddNetworkItem("Fax", "Fax", "Fax");
			this.AddNetworkItem("Scanner", "Scanner", "Scanner");
			this.AddNetworkItem("Screen", "Screen", "ScreenForProjector");
			
			this.AddNetworkItem("Gamepad", "GamePad", "Gamepads");
			this.AddNetworkItem("HeadPhones", "Head Phones", "HeadPhones");
			this.AddNetworkItem("WebCamera", "Web Camera", "WebCamera");
			this.AddNetworkItem("Joystick", "Joystick", "Joystick");
			this.AddNetworkItem("Speakers", "Speakers", "Speakers");
			this.AddNetworkItem("Microphone", "Microphone", "Microphone");
			
			this.AddNetworkItem("Projector", "Projector", "Projector");
			this.AddNetworkItem("Plotter", "Plotter", "Plotter");
		}
	}
}
