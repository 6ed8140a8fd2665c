/*
 * Draws a stack of three documents: two back sheets and a front sheet with a wavy bottom. Each
 * back sheet shows only a strip above and to the right of the sheet in front of it. All three
 * sheets share a size reduced by two Clearance steps and are offset by one step each. Displacement
 * is taken from the whole shape's Size, not the sheet size, and sets the wave height, the bottom
 * text margin and the port.
 */
using System;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Несколько документов
    /// </summary>
    [StoredClass("FlowCharts.MultiDocument")]
    public class FlowChartMultiDocument : TextBlockBase
    {
        /// <summary>
        /// Величина смещения волны документа
        /// </summary>
        protected double Displacement
        {
            get
            {
                // A quarter of the smaller side of the whole shape; 108x88 gives 22.
                return Math.Min(Size.Y / 4, Size.X / 4);
            }
        }
        /// <summary>
        /// Величина смещения позади расположенного документа
        /// </summary>
        protected double Clearance
        {
            get
            {
                // A fixed step of 4 between stacked sheets.
                return 4;
            }
        }
        /// <summary>
        /// Перекрытый отступ для текста
        /// </summary>
        public override Margins TextMargins
        {
            get
            {
                // The third margin adds the two sheet offsets: 4 + 2·4 = 12.
                return new Margins(4, 4, 4 + 2 * Clearance, Displacement);
            }
        }

        /// <summary>
        /// Рисует документ
        /// </summary>
        /// <param name="context">контекст рисования</param>
        /// <param name="start">начало прямоугольника, в котором рисуется волна</param>
        /// <param name="size">размер прямоугольника, в котором рисуется документ</param>
        public void DrawDocumentGeometry(IDrawingContext context, Vector2D start, Vector2D size)
        {
            // The wave points are built relative to the box and then shifted by start, but the
            // displacement still comes from the whole shape.
            double displacement = Displacement;
            var width = size.X;
            var height = size.Y;
            // This is the same wave as a single document: the ends and middle sit at height -
            // displacement/2, with control points one displacement below and above.
            Vector2D[] wave = new Vector2D[]
            {
                new Vector2D(width*0,0),
                new Vector2D(width*0,height - displacement / 2),
                new Vector2D(width*0.25,height - displacement / 2+displacement),
                new Vector2D(width*0.5,height - displacement / 2),
                new Vector2D(width*0.75,height - displacement * 3/2),
                new Vector2D(width*1,height - displacement / 2),
                new Vector2D(width*1,height*0),
            };
            for (int i = 0; i < wave.Length; i++)
            {
                wave[i] += start;
            }
            var geometry = new DrawingPathGeometry(wave[0]);
            geometry.AddLine(wave[1]);
            geometry.AddQuadraticBezier(wave[2], wave[3]);
            geometry.AddQuadraticBezier(wave[4], wave[5]);
            // Unlike the single document, this path is closed back to wave[0] along the top edge.
            geometry.AddPolyLine(wave[6], wave[0]);
            DrawingExtensions.DrawGeometry(this, context, geometry);
        }
        /// <summary>
        /// Draws one back sheet as an L-shaped polygon: a Clearance-wide strip along the top and
        /// right of a box placed at start with the given size. The area covered by the next sheet
        /// is left undrawn.
        /// </summary>
        public void DrawBackDocumentGeometry(IDrawingContext context, Vector2D start, Vector2D size)
        {
            double clearance = Clearance;
            var displacement = Displacement;
            var width = size.X;
            var height = size.Y;
            // Start is shifted by (-c, +c) first, so that the points below, which carry +c in x
            // and -c in y, land relative to the original start.
            start += new Vector2D(-clearance, clearance);
            // With start (8, 0), c = 4, size 100x80 and displacement 22, the corners are (8,4),
            // (8,0), (108,0), (108,69), (104,69) and (104,4).
            Vector2D[] wave = new Vector2D[]
            {
                new Vector2D(clearance,0),
                new Vector2D(clearance,-clearance),
                new Vector2D(clearance+width,-clearance),
                new Vector2D(clearance+width,-clearance+height - displacement / 2),
                new Vector2D(width,-clearance+height - displacement / 2),
                new Vector2D(width,0),
            };
            for (int i = 0; i < wave.Length; i++)
            {
                wave[i] += start;
            }
            DrawingExtensions.DrawPolygon(this, context, wave);
        }
        /// <summary>
        /// Рисует шейп
        /// </summary>
        /// <param name="context">Контекст рисования</param>
        protected override void DrawContent(IDrawingContext context)
        {
           
            double clearance = Clearance;
            // For a 108x88 shape each sheet is 100x80.
            Vector2D initialSize = new Vector2D(Size.X - 2 * clearance, Size.Y - 2 * clearance);
            // The sheets are drawn back to front so each later sheet overlaps the previous one;
            // they start at (8,0), (4,4) and (0,8).
            DrawBackDocumentGeometry(context, new Vector2D(2 * clearance, 0), initialSize);
            DrawBackDocumentGeometry(context, new Vector2D(1 * clearance, 1 * clearance), initialSize);
            DrawDocumentGeometry(context, new Vector2D(0, 2 * clearance), initialSize);
		}
		#region copyable
		/// <summary>
		/// Регистрирует порты
		/// </summary>
        protected override void RegisterPorts()
		{
            base.RegisterPorts();
            // For 108x88 this port is at (54, 77); 77 is the height where the front sheet's two
            // wave curves join.
            RegisterPort("bottom", () => new Vector2D(Size.X / 2, Size.Y - Displacement/2), 90);
		}
        #endregion
        #region конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
		public FlowChartMultiDocument()
		{
		}
        #endregion
	}
}
