using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Belrelio.Drawing.Connections
{
	/// <summary>
	/// Provides functionality for matching ports
	/// </summary>
	public class ConnectTargetsManager
	{
		/// <summary>
		/// Hit point radius
		/// </summary>
		private const double HitPointRadius = 8.0;

		/// <summary>
		/// Nearest point radius
		/// </summary>
		private const double NearestPointRadius = 10.0;

		/// <summary>
		/// Adorners layer
		/// </summary>
		private Canvas adornersLayer;

		/// <summary>
		/// Source port adorner
		/// </summary>
		private object source;

		/// <summary>
		/// Target adorners
		/// </summary>
		private List<AdornerControl> adorners;

		/// <summary>
		/// Currently hit element
		/// </summary>
		private IConnectable hitElement;

		/// <summary>
		/// Currently hit adorner
		/// </summary>
		private AdornerControl hitAdorner;

		/// <summary>
		/// Contains internal value for member aimAdorner
		/// </summary>
		private AimAdorner aimAdorner;

		/// <summary>
		/// Aim point adorner
		/// </summary>
		private AdornerControl aimAdornerControl;

		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectTargetsManager"/> class.
		/// </summary>
		/// <param name="container">Base container</param>
		/// <param name="source">Source port</param>
		public ConnectTargetsManager(IContainer container, object source)
		{
			Container = container;

			View = Container.Resolve<IViewService>().View;

			adornersLayer = Container.
				Resolve<IViewService>().ViewSurface.
				AdornersLayer;

			this.source = source;
		}

		/// <summary>
		/// Gets or sets value for Container
		/// </summary>
		private IContainer Container { get; set; }

		/// <summary>
		/// Gets or sets value for View
		/// </summary>
		private View View { get; set; }

		/// <summary>
		/// Updates adorners
		/// </summary>
		/// <param name="element">Nearest element</param>
		private void CreateConnectAdorners(IConnectable element)
		{
			// Existing target adorners and the aim point are always cleared first, so at most one
			// element's adorners are on the layer at any time, and a null element simply leaves
			// the layer empty.
			RemoveConnectAdorners();

			if (element != null)
			{
				adorners = new List<AdornerControl>();

				CreateConnectTargetsAdorners(element);

				foreach (AdornerControl adorner in adorners)
				{
					// Adorners must not take hit tests, or the next HitTestAll around the cursor
					// could return them instead of the shapes beneath.
					adorner.IsHitTestVisible = false;

					adornersLayer.Children.Add(adorner);
				}
			}
		}

		private void CreateConnectTargetsAdorners(IConnectable element)
		{
			ConnectionPortAdornerBuilder builder = new ConnectionPortAdornerBuilder(Container, element);

			// We need only output and bi-directional ports
			foreach (ConnectionPort port in element.GetKnownPorts())
			{
				// Only Output and Bi ports get adorners; this must match the port filter in
				// HasCompatiblePorts and GetNearestConnectionPort, or a marked point could have no
				// highlight to find.
				if (port.PortType == ConnectionPortType.Output || port.PortType == ConnectionPortType.Bi)
				{
					Adorner adorner = builder.GetAdorner(port);

					if (adorner != null)
					{
						// A created element that is not an AdornerControl is added to the list as
						// null.
						AdornerControl control = adorner.CreateUIElement() as AdornerControl;

						adorners.Add(control);
					}
				}
			}
		}

		/// <summary>
		/// Removes adorners
		/// </summary>
		public void RemoveConnectAdorners()
		{
			if (adorners != null)
			{
				foreach (AdornerControl adorner in adorners)
				{
					adornersLayer.Children.Remove(adorner);
				}

				adorners = null;
			}

			RemoveAimPoint();
		}

		/// <summary>
		/// Updates adorners
		/// </summary>
		/// <param name="viewPoint">Mouse cursor position</param>
		public void UpdateAdorners(Vector2D viewPoint, Predicate<ConnectionPort> validPort = null)
		{
			if (validPort == null)
				validPort = port => true;

			// The hit rectangle stays in view units so its size on screen is fixed, while the aim
			// point is worked out in model units.
			Vector2D drawingPoint = Container.Resolve<IViewService>().View.ToModel(viewPoint);

			// Define hit rectangle
			Rectangle2D rectangle = new Rectangle2D(viewPoint - new Vector2D(HitPointRadius, HitPointRadius), new Vector2D(2 * HitPointRadius, 2 * HitPointRadius));

			// Hit test all
			List<object> elements = Container.Resolve<IViewService>().View.HitTestAll(rectangle).ToList();

			// Find first hit connectable element
			IConnectable element = elements.Where(
				el => el is IConnectable && el != source && HasCompatiblePorts(el)).Select(
				el => el as IConnectable).FirstOrDefault();

			if (element != hitElement)
			{
				// An element with no port passing validPort keeps the previous hitElement and its
				// adorners; moving off all elements (null) always clears them.
				if (element == null || element.GetKnownPorts().Count(port => validPort(port)) > 0)
				{
					// Update adorners if element has changed
					hitElement = element;
					CreateConnectAdorners(hitElement);
				}
			}

			// Runs on every move, even when the element is unchanged, so the aim point follows the
			// cursor.
			UpdateAimPoint(drawingPoint, validPort);
		}

		/// <summary>
		/// Updates aim point
		/// </summary>
		/// <param name="drawingPoint">Point</param>
		private void UpdateAimPoint(Vector2D drawingPoint, Predicate<ConnectionPort> validPort)
		{
			ConnectionPoint nearestPoint = GetNearestConnectionPoint(drawingPoint, validPort);

			if (nearestPoint != null)
			{
				// Create aim point
				if (aimAdorner == null)
				{
					// The aim adorner is tied to the owner of the first matched port and only its
					// AimPoint changes on later moves; a port on another owner reuses it until it
					// is removed.
					aimAdorner = new AimAdorner(Container, nearestPoint.Port.Owner);
					aimAdornerControl = (aimAdorner.CreateUIElement() as AdornerControl);
					adornersLayer.Children.Add(aimAdornerControl);
					aimAdornerControl.IsHighlighted = true;
				}

				// Update aim point data
				aimAdorner.AimPoint = nearestPoint.GetPoint();

				// Update hit point
				AdornerControl newHitAdorner = FindAdornerControl(nearestPoint.Port);

				UpdateHitAdorner(newHitAdorner);
			}
			else
			{
				RemoveAimPoint();
			}
		}

		/// <summary>
		/// Updates hit adorner
		/// </summary>
		/// <param name="newHitAdorner">New hit adorner</param>
		private void UpdateHitAdorner(AdornerControl newHitAdorner)
		{
			if (hitAdorner != null)
			{
				hitAdorner.IsHighlighted = false;
			}

			hitAdorner = newHitAdorner;

			if (hitAdorner != null)
			{
				hitAdorner.IsHighlighted = true;
			}
		}

		/// <summary>
		/// Finds adorner control for the specified port
		/// </summary>
		/// <param name="port">Port</param>
		/// <returns>Adorner control</returns>
		private AdornerControl FindAdornerControl(ConnectionPort port)
		{
			return adorners.FirstOrDefault(delegate(AdornerControl adorner)
			{
				// Matches by reference on Tag, which the adorner's CreateUIElement sets to its
				// port, as in LineConnectTargetAdorner.
				return adorner.Tag == (object)port;
			});
		}

		/// <summary>
		/// Removes aim point
		/// </summary>
		private void RemoveAimPoint()
		{
			// Also resets the highlighted target, so after removal no port adorner stays lit.
			if (aimAdorner != null)
			{
				adornersLayer.Children.Remove(aimAdornerControl);

				aimAdornerControl = null;
				aimAdorner = null;
			}

			if (hitAdorner != null)
			{
				hitAdorner.IsHighlighted = false;
				hitAdorner = null;
			}
		}

		/// <summary>
		/// Checks if element has compatible ports
		/// </summary>
		/// <param name="el">Element</param>
		/// <returns>True or false</returns>
		private bool HasCompatiblePorts(object el)
		{
			IConnectable connectable = el as IConnectable;

			if (connectable != null)
			{
				return connectable.GetKnownPorts().Any(
					p => p.PortType == ConnectionPortType.Output || p.PortType == ConnectionPortType.Bi);
			}

			return false;
		}

		/// <summary>
		/// Gets nearest connection port
		/// </summary>
		/// <param name="point">Point</param>
		/// <param name="validPort">Port filter</param>
		/// <returns>Nearest connection port</returns>
		public ConnectionPort GetNearestConnectionPort(Vector2D point, Predicate<ConnectionPort> validPort = null)
		{
			if (validPort == null)
				validPort = port => true;
			
			// The fixed 10-unit screen radius is turned into model units so the snap distance
			// stays the same on screen at any zoom; with a scale of 2 view units per model unit it
			// becomes 5.
			double radius = View.SizeToModel(new Vector2D(NearestPointRadius, NearestPointRadius)).X;

			// Get ports
			if (hitElement != null)
			{
				// Ports are tried in reverse of GetKnownPorts, so when hit areas overlap the later
				// port wins.
				foreach (ConnectionPort port in hitElement.GetKnownPorts().Reverse())
				{
					if (port.PortType == ConnectionPortType.Output || port.PortType == ConnectionPortType.Bi)
					{
						if (port.HitTest(point, radius) && validPort(port))
							return port;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Gets nearest connection point
		/// </summary>
		/// <param name="point">Point</param>
		/// <param name="validPort">Port filter</param>
		/// <returns>Connection</returns>
		public ConnectionPoint GetNearestConnectionPoint(Vector2D point, Predicate<ConnectionPort> validPort = null)
		{
			ConnectionPort port = GetNearestConnectionPort(point, validPort);

			if (port != null)
			{
				// The exact position on the port is taken from the cursor point, not a fixed point
				// of the port.
				ConnectionParameter parameter = port.GetParameter(point);

				return new ConnectionPoint(port, parameter);
			}

			return null;
		}

		/// <summary>
		/// Connects ports
		/// </summary>
		/// <param name="port">Port to be connected</param>
		/// <param name="point">Point of connection</param>
		public void TryConnect(ConnectionPort port, Vector2D point, Predicate<ConnectionPort> validPort = null)
		{
			// The dragged end is always detached from its current master first, so a release away
			// from any port leaves it unconnected.
			ConnectionHelper.DisconnectFromMaster(port);

			ConnectionPoint nearestPoint = GetNearestConnectionPoint(point, validPort);

			// Try connecting
			if (nearestPoint != null)
			{
				// The dragged end gets a null parameter, which lets the connection helper settle
				// where it attaches on that side.
				ConnectionHelper.Connect(nearestPoint, new ConnectionPoint(port, (ConnectionParameter)null));
			}
		}
	}
}
