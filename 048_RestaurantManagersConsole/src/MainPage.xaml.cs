/*
 * Hosts a diagram control that loads an embedded floor plan and swaps in a custom tool, so
 * clicking a plan element updates the view model's selected table. The Initialization handler
 * registers two assemblies, opens the embedded "RestaurantPlan.grl" stream, turns off multiple
 * pages, then installs TableSelectionTool with the view model taken from the page's DataContext.
 * TableSelectionTool keeps the base manipulation behaviour and passes the element under the mouse
 * to ChangeSelection. TableInfo is a read-only record of one table's reservation status, time and
 * reserver.
 */
using System.Windows;
using System.Windows.Controls;
using Belrelio.Diagrams.FloorPlans;
using Belrelio.Diagrams;
using Belrelio;
using Belrelio.Drawing;
using System.Reflection;
using System;
using System.IO;

namespace RestaurantManagersConsole
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private void restaurantPlanDiagram_Initialization(object Sender, EventArgs e)
        {
            restaurantPlanDiagram.RegisterAssembly(typeof(FloorPlanDocumentType).Assembly);
            restaurantPlanDiagram.RegisterAssembly(typeof(FloorPlanToolboxBuilderBase).Assembly);

            // The using block disposes the resource stream once OpenDiagram has returned.
            using (Stream stream = ResourceHelper.LoadStream(Assembly.GetExecutingAssembly(),
                                        "RestaurantPlan.grl"))
            {
                restaurantPlanDiagram.OpenDiagram(stream, "Restaurant Plan", true);
            }

            restaurantPlanDiagram.Model.DocumentModel.SupportsMultiplePages = false;

            // The `as` cast yields null when DataContext is not a RestaurantPlanViewModel; the
            // tool then still manipulates the diagram but never changes the selection.
            restaurantPlanDiagram.Model.DocumentModel.Tool = new TableSelectionTool
            (restaurantPlanDiagram.Model.DocumentModel.Container, DataContext as RestaurantPlanViewModel);            
        }
    }

    public class TableSelectionTool : ManipulationTool
    {
        private RestaurantPlanViewModel _viewModel;

        public TableSelectionTool(IContainer container, RestaurantPlanViewModel viewModel)
            : base(container)
        {
            _viewModel = viewModel;
        }

        public override void MouseDown(MouseData data)
        {
            // The base handler runs first, so ordinary manipulation happens even when the click
            // hits no element.
            base.MouseDown(data);                       
            // Only hits that are Element instances go on; an empty spot or any other hit result
            // ends handling here.
            Element tableElement = HitTest(data.Position, 2) as Element;
            if (tableElement == null)
                return;
            if (_viewModel == null)
                return;
            _viewModel.ChangeSelection(tableElement);
        }
    }


    public class TableInfo
    {
        public const string NO_RESERVATION = "Free";
        public const string RESERVED = "Reserved";
        public const string OCCUPED = "Occuped";
        private string _reservationStatus = "Free";
        private DateTime _reservationTime = new DateTime(0);
        public string _reservedBy;

        public string ReservationStatus
        {
            get
            {
                return _reservationStatus;
            }
        }

        public DateTime ReservationTime
        {
            get
            {
                return _reservationTime;
            }
        }

        public string ReservedTimeString
        {
            get
            {
                // Zero ticks stands for "no time", as set by the parameterless constructor, so a
                // free table shows an empty string rather than the minimum date.
                if (_reservationTime.Ticks == 0)
                    return "";
                return _reservationTime.ToShortDateString() + " at " + _reservationTime.ToShortTimeString();
            }
        }

        public string ReservedBy
        {
            get
            {
                return _reservedBy;
            }
        }

        /// <summary>
        /// Defaults to a free table with zero ticks and a null reserver, so ReservedTimeString is
        /// empty and ReservedBy is null.
        /// </summary>
        public TableInfo()
            :this(NO_RESERVATION, new DateTime(0), null)
        {           
        }

        public TableInfo(string reservationStatus, DateTime reservationTime, string reservedBy)
        {
            _reservationStatus = reservationStatus;
            _reservationTime = reservationTime;
            _reservedBy = reservedBy;
        }
    }
}
