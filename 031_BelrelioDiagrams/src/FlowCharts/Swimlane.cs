using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a swimlane in a flowchart diagram.
    /// </summary>
    [StoredClass("FlowCharts.Swimlane")]
    public class Swimlane : SwimlaneBase
    {
        /// <summary>
        /// Key for the HeaderSizeProperty.
        /// </summary>
        public static readonly AutomatedPropertyKey HeaderSizePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Gets or sets the size of the header for the swimlane.
        /// </summary>
        [UpdatesVisuals]
        [AutomatedProperty(DefaultValue = 40.0d, IsNotNull = true)]
        public double HeaderSize
        {
            // HeaderSize holds the raw stored value. It is not clamped here and can exceed the
            // current size.
            get => (double)GetValue(HeaderSizePropertyKey);
            set => SetValue(HeaderSizePropertyKey, value);
        }

        /// <summary>
        /// Gets or sets the absolute header size of the element.
        /// </summary>
        public double AbsoluteHeaderSize
        {
            get
            {
                // The header lies across the width unless the lane is vertical. The value is
                // clamped again on every read, because a resize can shrink Size below the stored
                // HeaderSize. With HeaderSize 40 and width 30, horizontal gives 30.
                if (Orientation != SwimlaneOrientation.Vertical)
                    return MathUtilities.Clamp(HeaderSize, 0.0, Size.X);
                else
                    return MathUtilities.Clamp(HeaderSize, 0.0, Size.Y);
            }
            set
            {
                // The setter clamps against the size at the moment it is called. A later resize is
                // covered by the clamp in the getter.
                if (Orientation == SwimlaneOrientation.Vertical)
                    HeaderSize = MathUtilities.Clamp(value, 0.0, Size.Y);
                else
                    HeaderSize = MathUtilities.Clamp(value, 0.0, Size.X);
            }
        }

        /// <summary>
        /// Gets the bounding rectangle of the text in the swimlane.
        /// </summary>
        public override Rectangle2D TextBounds
        {
            get
            {
                // In a vertical lane the header is a top strip of full width; otherwise it is a
                // left strip of full height. The strip size is always AbsoluteHeaderSize.
                if (Orientation == SwimlaneOrientation.Vertical)
                    return new Rectangle2D(Vector2D.Empty, new Vector2D(Size.X, AbsoluteHeaderSize));
                else
                    return new Rectangle2D(Vector2D.Empty, new Vector2D(AbsoluteHeaderSize, Size.Y));
            }
        }

        /// <summary>
        /// Gets the layout element ignore kind for this swimlane.
        /// </summary>
        public override LayoutElementIgnoreKind LayoutElementIgnoreKind => LayoutElementIgnoreKind.NewPath;

        /// <summary>
        /// Draws the content of the swimlane.
        /// </summary>
        /// <param name="context">The drawing context.</param>
        protected override void DrawContent(IDrawingContext context)
        {
            // Only the header area is filled; the body is left unfilled. The pen is transparent,
            // so the outline and the divider are drawn next.
            context.DrawRectangle(TextBounds.Location, TextBounds.Size, 0.0, Fill, Pen.Transparent);
            this.DrawClosedPolyLine(context, new Vector2D[]
            {
                Vector2D.Empty, Size.MultiplyComponents(0.0, 1.0), Size, Size.MultiplyComponents(1.0, 0.0)
            });

            // The divider sits at AbsoluteHeaderSize, so it always matches the text bounds.
            if (Orientation == SwimlaneOrientation.Horizontal)
                this.DrawLine(context, new Vector2D(AbsoluteHeaderSize, 0.0), new Vector2D(AbsoluteHeaderSize, Size.Y));
            else
                this.DrawLine(context, new Vector2D(0.0, AbsoluteHeaderSize), new Vector2D(Size.X, AbsoluteHeaderSize));
        }
    }

    #region Adorners provider

    [AdornersProvider( typeof( Swimlane ) )]
    public class SwimlaneAdornersProvider : AdornersProvider<Swimlane>
    {
        /// <summary>
        /// Создает массив кнопок, разработанных для конкретного контрола Swimlane
        /// </summary>
        /// <param name="element">Контрол, на котором отображаем кнопки</param>
        /// <param name="adorners">Коллекция, в которой находится перечень кнопок управления для элемента</param>
        public override void GetAdorners( Swimlane element, IList<Adorner> adorners )
        {
            base.GetAdorners( element, adorners );
            adorners.Add( new DelegatePointAdorner( Container, element, () => GetHeaderControlPoint( element ), value => SetHeaderControlPoint( element, value ) ) );
        }

        /// <summary>
        /// Получает актуальную точку управления
        /// </summary>
        /// <param name="element">Владельцев её контрол</param>
        /// <returns>Вовзращает точку в глобальных координатах</returns>
        public Vector2D GetHeaderControlPoint( Swimlane element )
        {
            if (element.Orientation == SwimlaneOrientation.Vertical)
            {
                // Vertical lanes put the handle at mid-width on the header edge; horizontal lanes
                // put it at mid-height.
                return element.ToExternalCoords( new Vector2D( element.Size.X / 2, element.AbsoluteHeaderSize ) );
            }
            return element.ToExternalCoords( new Vector2D( element.AbsoluteHeaderSize, element.Size.Y / 2 ) );
        }

        /// <summary>
        /// Устанавливает актуальную точку управления размером заголовка
        /// </summary>
        /// <param name="element">Контрол владелец</param>
        /// <param name="value">Новая точка управления</param>
        public void SetHeaderControlPoint( Swimlane element, Vector2D value )
        {
            var localPoint = element.ToInternalCoords( value );
            // Only the coordinate along the header axis is kept; the other one from the drag is
            // dropped.
            element.AbsoluteHeaderSize = element.Orientation == SwimlaneOrientation.Vertical ? localPoint.Y : localPoint.X;
        }
    }

    #endregion

    #region Initializer

    [Initializer( typeof( Swimlane ) )]
    public class SwimlaneInitializer : Initializer<Swimlane>
    {
        public override void Drop( Swimlane element, Vector2D point )
        {
            // Base is not called: the default size is scaled tenfold and centred on the drop
            // point, with a header of 60.
            element.Size *= 10 ;
            element.Location = point - element.Size / 2;
            element.HeaderSize = 60d;
        }
    }

    [MoveBehaviour( typeof( Swimlane ) )]
    public class SwimlaneMoveBehaviour : MoveBehaviour<Swimlane>
    {
        private List<IDrawingElement> relatedElements = new List<IDrawingElement>();

        /// <summary>
        /// Начало жеста: захват всех элементов устройства
        /// </summary>
        public override void StartTransform()
        {
            base.StartTransform();
            // The list is rebuilt each gesture so elements from an earlier drag never come along.
            relatedElements = new List<IDrawingElement>();
            var page = Element.GetAncestor<Page>();

            // Получение всех элементов страницы, которые попадают в указанный контрол
            if (page != null)
            {
                var drawRect = Element.GetBoundingBox();

                foreach (var el in page.Elements.GetAllButLayers())
                {
                    var elRect = el.GetBoundingBox();
                    // Если текущий элемент содержится в элементе, то получаем его в список на перемещения
                    if (drawRect.Contains( elRect ))
                    {
                        relatedElements.Add( el );
                    }
                }
            }
        }

        /// <summary>
        /// Конец жеста: удаление всех элементов из ковои контрола
        /// </summary>
        public override void EndTransform()
        {
            base.EndTransform();

            // Очищаем весь захват элементов страницы
            relatedElements = new List<IDrawingElement>();
        }

        public override IEnumerable<IDrawingElement> GetRelatedElements()
        {
            return relatedElements;
        }
    }

    #endregion

    #region Design-time behaviours

    /// <summary>
    /// Design-time поведение для дорожек Swimlane
    /// </summary>
    [DesignTimeBehaviour( typeof( Swimlane ) )]
    public class SwimlaneDesignTimeBehaviour : DesignTimeBehaviour<Swimlane>
    {
        /// <summary>
        /// Swimlanes can never be replaced with another shape type.
        /// </summary>
        public override bool CanBeReplacedWith( Swimlane element, Type type )
        {
            return false;
        }
    }

    /// <summary>
    /// Design-time поведение для заголовков дорожек Swimlane
    /// </summary>
    [DesignTimeBehaviour( typeof( SwimlaneBase ) )]
    public class SwimlaneBaseDesignTimeBehaviour : DesignTimeBehaviour<SwimlaneBase>
    {
        /// <summary>
        /// Показывает редактор текста
        /// </summary>
        /// <param name="element">Изменяемый элемент</param>
        /// <param name="startText">Стартовое значение вводимые редактором текста</param>
        public async override void ShowEditor( SwimlaneBase element, string startText )
        {
            var location = element.Location;
            var angle = element.Rotation;
            var textRect = element.TextBounds;

            // Horizontal lanes have vertical header text: the editor origin moves to the
            // bottom-left corner, turns −90°, and the bounds swap width and height.
            if (element.Orientation == SwimlaneOrientation.Horizontal)
            {
                location += new Vector2D( 0, element.Size.Y ).Rotate( element.Rotation );
                angle -= 90;
                textRect = new Rectangle2D( Vector2D.Empty, new Vector2D( textRect.Size.Y, textRect.Size.X ) );
            }

            await Container.EditText( element,
                new BoundedRichTextEditorParameters
                {
                    Translate = location,
                    Angle = angle,
                    Font = element.GetFont(),
                    Bounds = textRect,
                    VerticalAlignment = element.VerticalAlignment,
                    TextAlign = element.TextAlignment
                },
                startText );
        }
    }

    #endregion
}
