/*
 * Adds organization-chart editing behaviour to nodes. A registration step binds the adorner, move
 * and rectangle auto-connect implementations for the org chart document type. A round expand
 * button toggles a node's expanded state inside a transaction. During a drag, the move behaviour
 * creates a connection-targets manager at StartTransform, refreshes its candidate node on each
 * Move, and highlights that node's port in DrawOverlay. At EndTransform the manager tries to
 * connect and is then discarded, and if the page has automatic layout every node is laid out
 * again.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Обработчик добавления или удаления расширения элементов диаграммы организационной структуры
    /// </summary>
    [ContextRegister( typeof( OrganizationalChartDocumentType ) )]
    public class OrganizationalChartDocumentTypeContextRegister : ContextRegister
    {
        /// <summary>
        /// All three implementations are registered in the scope before the base registrations run.
        /// </summary>
        public override void Register( IDispatchScope scope )
        {
            scope.RegisterImplementation( typeof( INode ), typeof( IAdornersProvider ), typeof( OrgChartElementAdornersProvider ) );
            scope.RegisterImplementation( typeof( INode ), typeof( IMoveBehaviour ), typeof( OrgChartElementMoveBehaviour ) );
            scope.RegisterImplementation( typeof( RectangleBase ), typeof( IAutoConnectable ),
                typeof( MindMapElementAutoConnectable ) );
            base.Register( scope );
        }
    }

    #region Adorners

    /// <summary>
    /// Holds no expand state of its own; every read goes through OrgChartHelper, so the button
    /// always reflects the node's current state.
    /// </summary>
    public class ExpandAdorner : PointAdornerBase
    {
        private ITransformer transformer;

        public ExpandAdorner( IContainer container, IDrawingElement element ) : base( container, element )
        {
            transformer = Container.Resolve<ITransformer>( element );
        }

        /// <summary>
        /// Состояние открытости
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return OrgChartHelper.IsExpanded(Container, Element);
            }
            set
            {
                // Assigning the value the node already has does nothing, so ChangeExpand runs only
                // on a real change.
                if (IsExpanded != value)
                {
                    OrgChartExpandManager.ChangeExpand(Container, Element as INode, value);
                }
            }
        }

        public override Vector2D Point
        {
            get
            {
                // The point is recomputed from the element's logical bounds on every read; the
                // setter discards assignments.
                return transformer.GetLogicalBounds().GetPoint( Vector2D.Empty, new Vector2D( 20, 20 ) );
            }
            set
            {
            }
        }

        protected override void OnClick( MouseData data )
        {
            // The toggle and everything ChangeExpand alters are committed as a single transaction.
            ChangeTracker.BeginTransaction();
            IsExpanded = !IsExpanded;
            ChangeTracker.CommitTransaction();
        }

        protected override Color GetColor()
        {
            return Color.White;
        }

        protected override double GetRadius()
        {
            return 10;
        }

        public override void Draw( IDrawingContext context )
        {
            Vector2D center = ViewPoint;

            // The radius of 10 is multiplied by the adorner scale; at scale 1.5 the circle has
            // radius 15 and a 30 by 30 box starting 15 left of and above the center.
            double radius = GetRadius() * ViewModel.DrawingView.AdornerScale;

            context.DrawEllipse( center - new Vector2D( radius, radius ), new Vector2D( radius * 2, radius * 2 ), FillPattern.White, Pen.Black );

            // The bar is inset 3 units from the rim, unscaled, so at radius 15 it spans center
            // ±12. A collapsed node also gets the vertical bar, turning the minus into a plus.
            context.DrawLine( center - new Vector2D( radius - 3, 0 ), center + new Vector2D( radius - 3, 0 ), Pen.Black );

            if (!IsExpanded)
            {
                context.DrawLine( center - new Vector2D( 0, radius - 3 ), center + new Vector2D( 0, radius - 3 ), Pen.Black );
            }
        }


        public override void DrawOverlay( IDrawingContext context )
        {
        }
    }

    

    #endregion

    #region Adorners provider

    /// <summary>
    /// AdornersProvider для элемента видов диаграмм.
    /// </summary>
    public class OrgChartElementAdornersProvider : AdornersProvider<Element>
    {
        /// <summary>
        /// Создание кнопок для конкретного элемента
        /// </summary>
        /// <param name="element">Элемент на котором будет отображаться кнопка</param>
        /// <param name="adorners">Список кнопок куда необходимо добавить необходимые кнопки</param>
        public override void GetAdorners( Element element, IList<Adorner> adorners )
        {
            base.GetAdorners( element, adorners );
            // Every element gets the expand button; the connect adorner is added only when the
            // node exposes a FigurePort.
            adorners.Add( new ExpandAdorner( Container, element ) );

            var port = (element as INode).FigurePort;
            if (port != null)
            {
                adorners.Add( new OrgChartConnectAdorner( Container, element, port ) );
            }
        }
    }

    #endregion

    #region Move behaviour

    public class OrgChartElementMoveBehaviour : MoveBehaviour<Element>
    {
        /// <summary>
        /// Non-null only between StartTransform and EndTransform, and only if auto-connect mode was
        /// on when the drag started.
        /// </summary>
        private OrgChartConnectionTargetsManager manager;

        public override void Move( Vector2D delta )
        {
            base.Move( delta );

            if(manager != null)
            {
                manager.Update( Element.GetBoundingBox() );
            }
        }

        public override void StartTransform()
        {
            base.StartTransform();
            if(OrgChartHelper.IsFigureAutoConnectMode)
            {
                manager = new OrgChartConnectionTargetsManager( Container, Element as INode );
            }
        }

        public override void EndTransform()
        {
            base.EndTransform();

            if(manager != null)
            {
                // The connection attempt uses the last candidate found by Update; clearing the
                // field afterwards also stops DrawOverlay from drawing it.
                manager.TryConnectToHitElement();
                manager = null;
            }

            var page = Container.Resolve<IViewService>().ViewModel.GetRootElement() as Page;
            if (page != null && page.LayoutAutoUpdate)
            {
                // One transaction covers the layout of every node in the page tree, each laid out
                // with a null third argument.
                using (Container.Resolve<ChangeTracker>().BeginTransaction())
                {
                    foreach (var node in page.Elements.GetItemsInTree().OfType<INode>())
                    {
                        OrgChartLayoutEngine.Instance.Layout( Container, node, null );
                    }
                }
            }
        }

        public override void DrawOverlay( IDrawingContext context )
        {
            if(manager != null)
            {
                manager.DrawOverlay( context );
            }
        }


        public override IEnumerable<IDrawingElement> GetRelatedElements()
        {
            // A node sitting in an image group is reported through its parent group instead of
            // itself.
            foreach(var node in (Element as INode).GetSubtree())
            {
                if (node.Parent is IOrgChartImageGroup)
                {
                    yield return node.Parent;
                }
                else
                {
                    yield return node;
                }
            }
        }
    }

    #endregion

    #region Managers

    public class OrgChartConnectAdorner : OutsideConnectAdorner
    {
        public OrgChartConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port ) : base( container, element, port )
        {
        }
    }

    public class OrgChartConnectionTargetsManager
    {
        private IContainer Container { get; set; }

        private DrawingViewModel ViewModel { get; set; }

        private INode Element { get; set; }

        public OrgChartConnectionTargetsManager( IContainer container, INode element )
        {
            Container = container;
            Element = element;
            ViewModel = container.Resolve<IViewService>().ViewModel;
        }

        private void CreateAdorner( INode element)
        {

        }

        /// <summary>
        /// The candidate target from the latest Update, or null when nothing valid lies under the
        /// drag.
        /// </summary>
        private INode hitNode;

        /// <summary>
        /// Rejects non-nodes, the dragged node itself, and pairs where either directly contains the
        /// other. It also rejects a dragged node that is a non-main member of an image group. A
        /// target inside an image group is accepted only if it is that group's main element, which
        /// skips the port check. Any other target needs both nodes to have a FigurePort.
        /// </summary>
        private bool ValidHitNode( object testObject )
        {
            if (testObject is not INode node || node == Element)
            {
                return false;
            }

            if (Element is ICompositeDrawingElement compositeDrawingElement && compositeDrawingElement.Elements.Contains( node ))
            {
                return false;
            }

            if (node is ICompositeDrawingElement compositeDrawingElement2 && compositeDrawingElement2.Elements.Contains( Element ))
            {
                return false;
            }

            // При расширенном представлении к фигурам в OrgChartImaegeGroup также могут подключаться Figures. Учитываем это при проверке на валидность целевой фигуры
            if (Element.Parent is OrgChartImageGroup group && !OrgChartImageGroup.IsMainElement(group, Element))
            {
                return false;
            }

            if (node.Parent is OrgChartImageGroup imageGroup)
            {
                return OrgChartImageGroup.IsMainElement( imageGroup, node );
            }

            if(Element.FigurePort == null || node.FigurePort == null)
            {
                return false;
            }

            return true;
        }

        public void Update( Rectangle2D drawingRect )
        {
            // Hit-testing uses only the center of the dragged box with a tolerance of 6. The first
            // valid node in HitTestAll's order wins.
            var drawingElements = ViewModel.HitTestAll( drawingRect.Center, 6 );

            hitNode = drawingElements.OfType<INode>()
                .Where( el => ValidHitNode( el ) )
                .Select( el => el ).FirstOrDefault();
        }

        private Connection CreateConnection()
        {
            // Each connection gets a localized name and the style "Connection 2". Default values
            // are applied only if an IDefaultValuesService is registered.
            var connection = new Connection()
            {
                Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"),
                StyleName = "Connection 2"
            };

            var service = Container.ResolveOptional<IDefaultValuesService>();
            service?.SetDefaultValuesTo( connection );

            return connection;
        }

        /// <summary>
        /// Соединяет фигуру при отпускании с фигурой, на которую указывали с помощью AutoConnection
        /// </summary>
        public void TryConnectToHitElement()
        {
            if(hitNode != null)
            {
                var connection = CreateConnection();
                // The connection is inserted into the root element only when TryConnect succeeds;
                // otherwise it is dropped. After a successful connect, a collapsed target is
                // expanded and its tree is laid out.
                if (OrgChartHelper.TryConnect( hitNode, Element, connection ))
                {
                    ViewModel.GetRootElement().InsertElement( connection );
                    if(!OrgChartHelper.IsExpanded(Container, hitNode))
                    {
                        OrgChartExpandManager.ChangeExpand( Container, hitNode, true );
                    }
                    OrgChartLayoutEngine.Instance.LayoutTree( Container, hitNode );
                }
            }
        }

        public void DrawOverlay( IDrawingContext context )
        {
            // Draws the candidate's port through a painter visitor; nothing is drawn without a
            // candidate or port.
            if (hitNode != null)
            {
                var port = hitNode.FigurePort;
                if (port != null)
                {
                    var connectionPortPainter = new ConnectionPortPainter( ViewModel, context, port );
                    port.Visit( connectionPortPainter );
                }
            }
        }
    }

    #endregion
}
