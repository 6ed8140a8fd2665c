/*
 * Builds a toolbox group of Cisco network symbols for diagrams. The overridden getters give the
 * base builder fixed group, category and localization names. CreateElements sends a long list of
 * entries through AddNetworkItem. Each entry becomes a new 32 by 32 NetworkElement with four
 * connection points named top, bottom, left and right. That element is passed to the base AddItem
 * with a localized caption and an image path under "Cisco/". When CreateElements and the getters
 * run, and in what order, is decided by ToolboxBuilderBase, not here.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts;

namespace Belrelio.Diagrams.Icons
{
    /// <summary>
    /// Holds only data and element construction. Item registration, localization lookup and the use
    /// of Priority all come from ToolboxBuilderBase through AddItem, Localize and LocalizeGroup.
    /// </summary>
    public class CiscoToolboxBuilder : ToolboxBuilderBase
    {
        /// <summary>
        /// Unlike the item captions, the group caption goes through LocalizeGroup. It uses the key
        /// "CiscoNetworks", which is also the last segment of the section name returned by
        /// GetLocalizeSectionName.
        /// </summary>
        protected override string GetGroupCaption()
        {
            // The second argument is the readable caption "Cisco Networks". The key and the
            // caption are separate literals, so renaming one does not rename the other.
            return LocalizeGroup("CiscoNetworks", "Cisco Networks");
        }

        /// <summary>
        /// Returns the same text as GetCategoryName and the folder prefix in AddNetworkItem. All
        /// three are independent literals, so changing one here leaves the category name and the
        /// image paths as they were.
        /// </summary>
        protected override string GetGroupName()
        {
            return "Cisco";
        }

        protected override string GetCategoryCaption()
        {
            // Calls the one-argument Localize. This differs from the two-argument form used for
            // every item caption in AddNetworkItem, where the element name and the caption are
            // passed separately.
            return Localize("Cisco Symbols");
        }

        protected override string GetCategoryName()
        {
            // Identical to the group name. Code that tells group from category by name alone
            // cannot do so for this builder.
            return "Cisco";
        }

        protected override string GetLocalizeSectionName()
        {
            // This section name is written out in full, not derived from the class. It starts with
            // Belrelio.Diagrams.FlowCharts even though the class lives in Belrelio.Diagrams.Icons,
            // so moving or renaming the class leaves the section unchanged.
            return "Belrelio.Diagrams.FlowCharts.CiscoNetworks";
        }

        /// <summary>
        /// Gives the same constant on every read. Nothing in this class reads it, and its effect
        /// depends only on how the base class and its users compare it.
        /// </summary>
        public override int Priority
        {
            get
            {
                return 6100;
            }
        }

        /// <summary>
        /// Builds one element and registers it. Every entry point in this class ends here, because
        /// the double[] overload also forwards to this method. A null points argument selects the
        /// four default points. Any non-null sequence replaces them entirely, even if it is empty.
        /// </summary>
        void AddNetworkItem(string name, string caption, string imageName, IEnumerable<CustomConnectionPoint> points = null)
        {
            // A new element is made for each call. No element or point list is shared between
            // toolbox entries, and each entry owns the points added below.
            var item = new NetworkElement();
            item.ElementName = name;
            // Only null triggers the defaults. An empty sequence takes the else branch and yields
            // an element with no connection points at all.
            if (points == null)
            {
                // The defaults use only the coordinates 0, 0.5 and 1. Each Id is paired with the
                // midpoint of the matching side of a unit square: top (0.5, 0), bottom (0.5, 1),
                // left (0, 0.5), right (1, 0.5).
                item.CustomConnectionPoints.Add(new CustomConnectionPoint(){ Id = "top", Position = new Vector2D(0.5, 0.0)});
                item.CustomConnectionPoints.Add(new CustomConnectionPoint() { Id = "bottom", Position = new Vector2D(0.5, 1.0) });
                item.CustomConnectionPoints.Add(new CustomConnectionPoint() { Id = "left", Position = new Vector2D(0.0, 0.5) });
                item.CustomConnectionPoints.Add(new CustomConnectionPoint() { Id = "right", Position = new Vector2D(1.0, 0.5) });
            }
            else
            {
                // Caller points are added in the order the sequence yields them, without checking
                // Ids, count, ranges or null entries. Duplicates or points outside 0 to 1 reach
                // the element just as given. The sequence is enumerated once here.
                foreach (var point in points)
                {
                    item.CustomConnectionPoints.Add(point);
                }
            }

            // The size is set after the points and does not depend on them or on the image. Every
            // entry in this toolbox gets the same 32 by 32 size.
            item.Size = new Vector2D(32.0, 32.0);

            // The image path is the "Cisco/" prefix followed by imageName verbatim. Spaces, case,
            // parentheses and underscores are kept, so "car (1)" becomes "Cisco/car (1)". The name
            // and the caption go to Localize as its two arguments.
            AddItem(Localize(name, caption), item, "Cisco/" + imageName);
        }
        /// <summary>
        /// Takes exactly eight numbers read as four x,y pairs in this fixed order: top, bottom,
        /// left, right. For example, 0.5, 0, 0.5, 1, 0, 0.5, 1, 0.5 reproduces the defaults. The
        /// array must not be null, because Length is read before anything else.
        /// </summary>
        void AddNetworkItem(string name, string caption, string imageName, params double[] points)
        {
            // Any other count, such as 0, 7 or 9, is dropped without error and the element gets
            // the four defaults. A three-argument call therefore ends with the same points
            // whichever overload it binds to.
            if (points.Length != 8)
            {
                // The cast makes this call bind to the sequence overload. An uncast null would
                // also convert to the double[] parameter of this method.
                AddNetworkItem(name, caption, imageName, (IEnumerable<CustomConnectionPoint>)null);
                return;
            }

            // The Ids match the default names, so only the positions differ from the null case.
            // Each position takes consecutive array slots: top uses points[0] and points[1],
            // through right, which uses points[6] and points[7].
            var pointCol = new CustomConnectionPoint[] 
            { 
                new CustomConnectionPoint(){ Id = "top", Position = new Vector2D(points[0], points[1])},
                new CustomConnectionPoint() { Id = "bottom", Position = new Vector2D(points[2], points[3])},
                new CustomConnectionPoint() { Id = "left", Position = new Vector2D(points[4], points[5])},
                new CustomConnectionPoint() { Id = "right", Position = new Vector2D(points[6], points[7])},
            };
            // A CustomConnectionPoint[] converts to IEnumerable<CustomConnectionPoint> but not to
            // double, so this forwards to the sequence overload. The four points then go through
            // its else branch unchanged.
            AddNetworkItem(name, caption, imageName, pointCol);
        }

        /// <summary>
        /// Every call below passes the same string three times, as element name, caption argument
        /// and image name. Changing an entry therefore changes the element name, the localization
        /// lookup and the image path together. No call passes points, so every element here gets
        /// the four default points.
        /// </summary>
        protected override void CreateElements()
        {
            // Entries are registered one by one in the order listed. Each call runs all of
            // AddNetworkItem, including a Localize lookup and an AddItem call.
            AddNetworkItem("100baset hub","100baset hub","100baset hub" );
            AddNetworkItem("10700","10700","10700" );
            AddNetworkItem("10GE_FCoE","10GE_FCoE","10GE_FCoE" );
            AddNetworkItem("15200","15200","15200" );
            AddNetworkItem("3174 (desktop)","3174 (desktop)","3174 (desktop)" );
            AddNetworkItem("3200 mobile access router","3200 mobile access router","3200 mobile access router" );
            AddNetworkItem("3x74 (floor)","3x74 (floor)","3x74 (floor)" );
            AddNetworkItem("6700 series","6700 series","6700 series" );
            AddNetworkItem("7500ars (7513)","7500ars (7513)","7500ars (7513)" );
            AddNetworkItem("access gateway","access gateway","access gateway" );
            AddNetworkItem("accesspoint","accesspoint","accesspoint" );
            AddNetworkItem("ace","ace","ace" );
            AddNetworkItem("ACS","ACS","ACS" );
            AddNetworkItem("adm","adm","adm" );
            // Entries are treated alike whatever they depict. This one becomes a NetworkElement
            // with the same size, default points and path scheme as the routers and switches
            // around it.
            AddNetworkItem("androgenous person","androgenous person","androgenous person" );
            AddNetworkItem("antenna","antenna","antenna" );
            AddNetworkItem("asic processor","asic processor","asic processor" );
            AddNetworkItem("ASR 1000 Series","ASR 1000 Series","ASR 1000 Series" );
            AddNetworkItem("ata","ata","ata" );
            AddNetworkItem("atm 3800","atm 3800","atm 3800" );
            AddNetworkItem("atm fast gigabit etherswitch","atm fast gigabit etherswitch","atm fast gigabit etherswitch" );
            AddNetworkItem("atm router","atm router","atm router" );
            AddNetworkItem("atm switch","atm switch","atm switch" );
            AddNetworkItem("atm tag switch router","atm tag switch router","atm tag switch router" );
            AddNetworkItem("avs","avs","avs" );
            AddNetworkItem("AXP","AXP","AXP" );
            AddNetworkItem("bbfw media","bbfw media","bbfw media" );
            AddNetworkItem("bbfw","bbfw","bbfw" );
            AddNetworkItem("bbsm","bbsm","bbsm" );
            AddNetworkItem("branch office","branch office","branch office" );
            AddNetworkItem("breakout box","breakout box","breakout box" );
            AddNetworkItem("bridge","bridge","bridge" );
            AddNetworkItem("broadband router","broadband router","broadband router" );
            AddNetworkItem("bts 10200","bts 10200","bts 10200" );
            AddNetworkItem("cable modem","cable modem","cable modem" );
            AddNetworkItem("callmanager","callmanager","callmanager" );
            // Names with spaces and parentheses are not escaped or normalized. The image name used
            // is exactly "car (1)", so the image under "Cisco/" must carry that exact name.
            AddNetworkItem("car (1)","car (1)","car (1)" );
            AddNetworkItem("carrier routing system","carrier routing system","carrier routing system" );
            AddNetworkItem("cddi-fddi","cddi-fddi","cddi-fddi" );
            AddNetworkItem("cdm","cdm","cdm" );
            AddNetworkItem("cellular phone","cellular phone","cellular phone" );
            AddNetworkItem("centri firewall","centri firewall","centri firewall" );
            AddNetworkItem("cisco 1000","cisco 1000","cisco 1000" );
            AddNetworkItem("cisco asa 5500","cisco asa 5500","cisco asa 5500" );
            AddNetworkItem("cisco ca","cisco ca","cisco ca" );
            AddNetworkItem("cisco file engine","cisco file engine","cisco file engine" );
            AddNetworkItem("cisco hub","cisco hub","cisco hub" );
            AddNetworkItem("cisco unified presence server","cisco unified presence server","cisco unified presence server" );
            AddNetworkItem("cisco unityexpress","cisco unityexpress","cisco unityexpress" );
            AddNetworkItem("ciscosecurity","ciscosecurity","ciscosecurity" );
            AddNetworkItem("ciscoworks","ciscoworks","ciscoworks" );
            AddNetworkItem("class 4_5 switch","class 4_5 switch","class 4_5 switch" );
            // The one-word entries work the same way as the longer ones. Here the element name,
            // the Localize arguments and the image path "Cisco/cloud" all use the single string
            // "cloud".
            AddNetworkItem("cloud","cloud","cloud" );
            AddNetworkItem("communications server","communications server","communications server" );
            AddNetworkItem("contact center","contact center","contact center" );
            AddNetworkItem("content engine (cache director)","content engine (cache director)","content engine (cache director)" );
            AddNetworkItem("content service router","content service router","content service router" );
            AddNetworkItem("content service switch 1100","content service switch 1100","content service switch 1100" );
            AddNetworkItem("content switch module","content switch module","content switch module" );
            AddNetworkItem("content switch","content switch","content switch" );
            AddNetworkItem("content transformation engine (cte)","content transformation engine (cte)","content transformation engine (cte)" );
            AddNetworkItem("cs-mars","cs-mars","cs-mars" );
            AddNetworkItem("csm-s","csm-s","csm-s" );
            AddNetworkItem("csu_dsu","csu_dsu","csu_dsu" );
            AddNetworkItem("CUBE","CUBE","CUBE" );
            AddNetworkItem("detector","detector","detector" );
            AddNetworkItem("director-class fibre channel director","director-class fibre channel director","director-class fibre channel director" );
            AddNetworkItem("directory server","directory server","directory server" );
            AddNetworkItem("diskette","diskette","diskette" );
            AddNetworkItem("distributed director","distributed director","distributed director" );
            AddNetworkItem("dot-dot","dot-dot","dot-dot" );
            AddNetworkItem("dpt","dpt","dpt" );
            AddNetworkItem("dslam","dslam","dslam" );
            AddNetworkItem("dual mode ap","dual mode ap","dual mode ap" );
            AddNetworkItem("dwdm filter","dwdm filter","dwdm filter" );
            AddNetworkItem("end office","end office","end office" );
            AddNetworkItem("fax","fax","fax" );
            AddNetworkItem("fc storage","fc storage","fc storage" );
            AddNetworkItem("fddi ring","fddi ring","fddi ring" );
            AddNetworkItem("fibre channel disk subsystem","fibre channel disk subsystem","fibre channel disk subsystem" );
            AddNetworkItem("fibre channel fabric switch","fibre channel fabric switch","fibre channel fabric switch" );
            AddNetworkItem("file cabinet","file cabinet","file cabinet" );
            AddNetworkItem("file server","file server","file server" );
            // This entry and "file server" just above are distinct strings, so they produce two
            // separate elements with separate images. This method does nothing to detect
            // near-duplicate or duplicate names.
            AddNetworkItem("fileserver","fileserver","fileserver" );
            AddNetworkItem("firewall service module (fwsm)","firewall service module (fwsm)","firewall service module (fwsm)" );
            AddNetworkItem("firewall","firewall","firewall" );
            AddNetworkItem("front end processor","front end processor","front end processor" );
            AddNetworkItem("gatekeeper","gatekeeper","gatekeeper" );
            AddNetworkItem("general applicance","general applicance","general applicance" );
            AddNetworkItem("generic building","generic building","generic building" );
            AddNetworkItem("generic gateway","generic gateway","generic gateway" );
            AddNetworkItem("generic processor","generic processor","generic processor" );
            AddNetworkItem("generic softswitch","generic softswitch","generic softswitch" );
            AddNetworkItem("gigabit switch atm tag router","gigabit switch atm tag router","gigabit switch atm tag router" );
            AddNetworkItem("government building","government building","government building" );
            // Mixed case is kept as written. The element name and the image path use "Ground
            // terminal" with its capital G, unlike most lowercase entries.
            AddNetworkItem("Ground terminal","Ground terminal","Ground terminal" );
            AddNetworkItem("guard","guard","guard" );
            AddNetworkItem("h.323","h.323","h.323" );
            AddNetworkItem("handheld","handheld","handheld" );
            AddNetworkItem("hootphone","hootphone","hootphone" );
            AddNetworkItem("host","host","host" );
            AddNetworkItem("hp mini","hp mini","hp mini" );
            AddNetworkItem("hub","hub","hub" );
            AddNetworkItem("iad router","iad router","iad router" );
            AddNetworkItem("ibm mainframe","ibm mainframe","ibm mainframe" );
            AddNetworkItem("ibm mini as400","ibm mini as400","ibm mini as400" );
            AddNetworkItem("ibm tower","ibm tower","ibm tower" );
            AddNetworkItem("icm","icm","icm" );
            AddNetworkItem("ics","ics","ics" );
            AddNetworkItem("intelliswitch stack","intelliswitch stack","intelliswitch stack" );
            AddNetworkItem("ios firewall","ios firewall","ios firewall" );
            AddNetworkItem("ios slb","ios slb","ios slb" );
            AddNetworkItem("ip communicator","ip communicator","ip communicator" );
            AddNetworkItem("ip dsl","ip dsl","ip dsl" );
            AddNetworkItem("ip phone","ip phone","ip phone" );
            AddNetworkItem("ip telephony router","ip telephony router","ip telephony router" );
            AddNetworkItem("ip","ip","ip" );
            AddNetworkItem("iptc","iptc","iptc" );
            AddNetworkItem("iptv content manager","iptv content manager","iptv content manager" );
            AddNetworkItem("iptv server","iptv server","iptv server" );
            AddNetworkItem("iscsi router","iscsi router","iscsi router" );
            AddNetworkItem("isdn switch","isdn switch","isdn switch" );
            AddNetworkItem("itp","itp","itp" );
            AddNetworkItem("jbod","jbod","jbod" );
            AddNetworkItem("key","key","key" );
            AddNetworkItem("keys","keys","keys" );
            AddNetworkItem("lan to lan","lan to lan","lan to lan" );
            AddNetworkItem("laptop","laptop","laptop" );
            AddNetworkItem("layer 2 remote switch","layer 2 remote switch","layer 2 remote switch" );
            AddNetworkItem("layer 3 switch","layer 3 switch","layer 3 switch" );
            AddNetworkItem("lightweight ap","lightweight ap","lightweight ap" );
            AddNetworkItem("localdirector","localdirector","localdirector" );
            AddNetworkItem("lock","lock","lock" );
            AddNetworkItem("longreach cpe","longreach cpe","longreach cpe" );
            AddNetworkItem("mac woman","mac woman","mac woman" );
            AddNetworkItem("macintosh","macintosh","macintosh" );
            AddNetworkItem("man_woman","man_woman","man_woman" );
            AddNetworkItem("mas gateway","mas gateway","mas gateway" );
            AddNetworkItem("mau","mau","mau" );
            AddNetworkItem("mcu","mcu","mcu" );
            AddNetworkItem("mdu","mdu","mdu" );
            AddNetworkItem("me 1100","me 1100","me 1100" );
            AddNetworkItem("Mediator","Mediator","Mediator" );
            AddNetworkItem("meetingplace","meetingplace","meetingplace" );
            AddNetworkItem("mesh ap","mesh ap","mesh ap" );
            AddNetworkItem("metro 1500","metro 1500","metro 1500" );
            AddNetworkItem("mgx 8000 multiservice switch","mgx 8000 multiservice switch","mgx 8000 multiservice switch" );
            AddNetworkItem("microphone","microphone","microphone" );
            AddNetworkItem("microwebserver","microwebserver","microwebserver" );
            AddNetworkItem("mini vax","mini vax","mini vax" );
            AddNetworkItem("mobile access ip phone","mobile access ip phone","mobile access ip phone" );
            AddNetworkItem("mobile access router","mobile access router","mobile access router" );
            AddNetworkItem("modem","modem","modem" );
            AddNetworkItem("moh server","moh server","moh server" );
            AddNetworkItem("MSE","MSE","MSE" );
            AddNetworkItem("mulitswitch device","mulitswitch device","mulitswitch device" );
            AddNetworkItem("multi-fabric server switch","multi-fabric server switch","multi-fabric server switch" );
            AddNetworkItem("multilayer remote switch","multilayer remote switch","multilayer remote switch" );
            AddNetworkItem("mux","mux","mux" );
            AddNetworkItem("MXE","MXE","MXE" );
            AddNetworkItem("nac appliance","nac appliance","nac appliance" );
            AddNetworkItem("NCE router","NCE router","NCE router" );
            AddNetworkItem("NCE","NCE","NCE" );
            AddNetworkItem("netflow router","netflow router","netflow router" );
            AddNetworkItem("netranger","netranger","netranger" );
            AddNetworkItem("netsonar","netsonar","netsonar" );
            AddNetworkItem("network management","network management","network management" );
            // The four Nexus entries differ only in their numbers, yet each is a separate call
            // with its own name and image "Cisco/Nexus 1000" and so on. All four get identical
            // default points and size.
            AddNetworkItem("Nexus 1000","Nexus 1000","Nexus 1000" );
            AddNetworkItem("Nexus 2000","Nexus 2000","Nexus 2000" );
            AddNetworkItem("Nexus 5000","Nexus 5000","Nexus 5000" );
            AddNetworkItem("Nexus 7000","Nexus 7000","Nexus 7000" );
            AddNetworkItem("octel","octel","octel" );
            AddNetworkItem("ons15500","ons15500","ons15500" );
            AddNetworkItem("optical amplifier","optical amplifier","optical amplifier" );
            AddNetworkItem("optical services router","optical services router","optical services router" );
            AddNetworkItem("optical transport","optical transport","optical transport" );
            AddNetworkItem("pad x.28","pad x.28","pad x.28" );
            AddNetworkItem("pad","pad","pad" );
            AddNetworkItem("page icon","page icon","page icon" );
            AddNetworkItem("pbx switch","pbx switch","pbx switch" );
            AddNetworkItem("pbx","pbx","pbx" );
            AddNetworkItem("pc adapter card","pc adapter card","pc adapter card" );
            AddNetworkItem("pc man","pc man","pc man" );
            AddNetworkItem("pc routercard","pc routercard","pc routercard" );
            AddNetworkItem("pc software","pc software","pc software" );
            AddNetworkItem("pc video","pc video","pc video" );
            AddNetworkItem("pc","pc","pc" );
            AddNetworkItem("pda","pda","pda" );
            AddNetworkItem("phone","phone","phone" );
            AddNetworkItem("phone_fax","phone_fax","phone_fax" );
            AddNetworkItem("pix firewall","pix firewall","pix firewall" );
            AddNetworkItem("pmc","pmc","pmc" );
            AddNetworkItem("printer","printer","printer" );
            AddNetworkItem("programmable switch","programmable switch","programmable switch" );
            AddNetworkItem("protocol translator","protocol translator","protocol translator" );
            AddNetworkItem("pxf","pxf","pxf" );
            AddNetworkItem("radio tower","radio tower","radio tower" );
            AddNetworkItem("ratemux","ratemux","ratemux" );
            AddNetworkItem("relational database","relational database","relational database" );
            AddNetworkItem("repeater","repeater","repeater" );
            AddNetworkItem("RF modem","RF modem","RF modem" );
            AddNetworkItem("route switch processor","route switch processor","route switch processor" );
            AddNetworkItem("router with silicon switch","router with silicon switch","router with silicon switch" );
            // Several router variants follow in a row. Each is a separate entry with no link
            // between them, and their shared word has no effect on how they are built.
            AddNetworkItem("router","router","router" );
            AddNetworkItem("routerin building","routerin building","routerin building" );
            AddNetworkItem("router_firewall","router_firewall","router_firewall" );
            AddNetworkItem("rpsrps","rpsrps","rpsrps" );
            AddNetworkItem("running man","running man","running man" );
            AddNetworkItem("sattelite dish","sattelite dish","sattelite dish" );
            AddNetworkItem("sattelite","sattelite","sattelite" );
            AddNetworkItem("scanner","scanner","scanner" );
            AddNetworkItem("server switch","server switch","server switch" );
            AddNetworkItem("server with router","server with router","server with router" );
            AddNetworkItem("service control","service control","service control" );
            AddNetworkItem("Service Module","Service Module","Service Module" );
            AddNetworkItem("Service router","Service router","Service router" );
            AddNetworkItem("Services","Services","Services" );
            AddNetworkItem("Set top box","Set top box","Set top box" );
            AddNetworkItem("simulitlayer switch","simulitlayer switch","simulitlayer switch" );
            AddNetworkItem("sip proxy werver","sip proxy werver","sip proxy werver" );
            AddNetworkItem("sitting woman","sitting woman","sitting woman" );
            AddNetworkItem("small business","small business","small business" );
            AddNetworkItem("small hub","small hub","small hub" );
            AddNetworkItem("softphone","softphone","softphone" );
            AddNetworkItem("softswitch pgw mgc","softswitch pgw mgc","softswitch pgw mgc" );
            AddNetworkItem("software based server","software based server","software based server" );
            AddNetworkItem("Space router","Space router","Space router" );
            AddNetworkItem("speaker","speaker","speaker" );
            AddNetworkItem("ssc","ssc","ssc" );
            AddNetworkItem("ssl terminator","ssl terminator","ssl terminator" );
            AddNetworkItem("standard host","standard host","standard host" );
            AddNetworkItem("standing man","standing man","standing man" );
            AddNetworkItem("standing woman","standing woman","standing woman" );
            AddNetworkItem("stb","stb","stb" );
            AddNetworkItem("storage router","storage router","storage router" );
            AddNetworkItem("storage server","storage server","storage server" );
            AddNetworkItem("stp","stp","stp" );
            AddNetworkItem("streamer","streamer","streamer" );
            AddNetworkItem("sun workstation","sun workstation","sun workstation" );
            AddNetworkItem("supercomputer","supercomputer","supercomputer" );
            AddNetworkItem("svx","svx","svx" );
            AddNetworkItem("system controller","system controller","system controller" );
            AddNetworkItem("tablet","tablet","tablet" );
            AddNetworkItem("tape array","tape array","tape array" );
            AddNetworkItem("tdm router","tdm router","tdm router" );
            AddNetworkItem("telecommuter house pc","telecommuter house pc","telecommuter house pc" );
            AddNetworkItem("telecommuter house","telecommuter house","telecommuter house" );
            AddNetworkItem("telecommuter icon","telecommuter icon","telecommuter icon" );
            AddNetworkItem("terminal","terminal","terminal" );
            AddNetworkItem("token","token","token" );
            // Uppercase abbreviations like this one pass through unchanged, so the image name must
            // match the case of the string written here.
            AddNetworkItem("TP MCU","TP MCU","TP MCU" );
            AddNetworkItem("transpath","transpath","transpath" );
            AddNetworkItem("truck","truck","truck" );
            AddNetworkItem("turret","turret","turret" );
            AddNetworkItem("tv","tv","tv" );
            AddNetworkItem("ubr910","ubr910","ubr910" );
            AddNetworkItem("umg series","umg series","umg series" );
            AddNetworkItem("unity server","unity server","unity server" );
            AddNetworkItem("universal gateway","universal gateway","universal gateway" );
            AddNetworkItem("university","university","university" );
            AddNetworkItem("upc","upc","upc" );
            AddNetworkItem("ups","ups","ups" );
            AddNetworkItem("vault","vault","vault" );
            AddNetworkItem("video camera","video camera","video camera" );
            AddNetworkItem("vip","vip","vip" );
            AddNetworkItem("virtual layer switch","virtual layer switch","virtual layer switch" );
            AddNetworkItem("virtual switch controller (vsc3000)","virtual switch controller (vsc3000)","virtual switch controller (vsc3000)" );
            AddNetworkItem("voice atm switch","voice atm switch","voice atm switch" );
            AddNetworkItem("voice commserver","voice commserver","voice commserver" );
            AddNetworkItem("voice router","voice router","voice router" );
            AddNetworkItem("voice switch","voice switch","voice switch" );
            AddNetworkItem("vpn concentrator","vpn concentrator","vpn concentrator" );
            AddNetworkItem("vpn gateway","vpn gateway","vpn gateway" );
            AddNetworkItem("VSD","VSD","VSD" );
            AddNetworkItem("VSS","VSS","VSS" );
            AddNetworkItem("wae","wae","wae" );
            AddNetworkItem("wavelength router","wavelength router","wavelength router" );
            AddNetworkItem("web browser","web browser","web browser" );
            AddNetworkItem("web cluster","web cluster","web cluster" );
            AddNetworkItem("wi-fi tag","wi-fi tag","wi-fi tag" );
            AddNetworkItem("wireless bridge","wireless bridge","wireless bridge" );
            AddNetworkItem("wireless location appliance","wireless location appliance","wireless location appliance" );
            AddNetworkItem("wireless router","wireless router","wireless router" );
            AddNetworkItem("wireless transport","wireless transport","wireless transport" );
            AddNetworkItem("wireless","wireless","wireless" );
            AddNetworkItem("wism","wism","wism" );
            AddNetworkItem("wlan controller","wlan controller","wlan controller" );
            AddNetworkItem("workgroup director","workgroup director","workgroup director" );
            AddNetworkItem("workgroup switch","workgroup switch","workgroup switch" );
            AddNetworkItem("workstation","workstation","workstation" );
            // New entries can go anywhere in this method. Using the three-string form keeps the
            // default points. Passing eight more numbers sets custom top, bottom, left and right
            // positions, and any other count falls back to the defaults.
            AddNetworkItem("www server","www server","www server" );
        }
    }
}
