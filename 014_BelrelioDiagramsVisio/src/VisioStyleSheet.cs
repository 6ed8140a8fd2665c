using System.Text;
using System.Diagnostics;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет таблицу форматирования в XML документе Visio.
    /// </summary>
    [DebuggerDisplay("StyleSheet #{Id} ({Name})")]
    public class VisioStyleSheet : VisioElement, IStyleSheetAcceptable
    {
        #region Свойства

        /// <summary>
        /// Получает ID StyleSheet.
        /// </summary>
        public int? Id { get { return this.GetInt("ID"); } }
        /// <summary>
        /// Получает имя StyleSheet.
        /// </summary>
        public string Name { get { return this.GetString("Name"); } }

        /// <summary>
        /// Получает индекс другого StyleSheet с параметрами заливки.
        /// </summary>
        public int? FillStyle { get { return this.GetInt("FillStyle"); } }
        /// <summary>
        /// Получает индекс другого StyleSheet с параметрами линии.
        /// </summary>
        public int? LineStyle { get { return this.GetInt("LineStyle"); } }
        /// <summary>
        /// Получает индекс другого StyleSheet с параметрами текста.
        /// </summary>
        public int? TextStyle { get { return this.GetInt("TextStyle"); } }

        #endregion

        /// <summary>
        /// Применяет правила заливки к фигуре.
        /// </summary>
        public void ApplyFill(VisioElement element)
        {
            // Only the fill cells listed here are carried over to the element; the "soft"
            // application is expected to leave values the element already has. EnableFillProps
            // travels with them so the target knows whether the style's fill applies.
            SoftFilterApplyTo(element,
                new string[] {
                    "EnableFillProps", // Should the fill properties of shapes based on this style be invoked?
                    "FillForegnd", 
                    "FillBkgnd",
                    "FillPattern",
                    "FillForegndTrans",
                    "FillBkgndTrans",
                    "QuickStyleFillColor",
                    "QuickStyleFillMatrix",
                    "FillGradientDir",
                    "FillGradientAngle",
                    "FillGradientEnabled"
                });
        }

        /// <summary>
        /// Применяет правила линии к фигуре.
        /// </summary>
        public void ApplyLine(VisioElement element)
        {
            // Line cells include connector routing, jump settings and both arrow ends, so applying
            // a line style also changes connector behaviour and arrowheads, not just the stroke.
            SoftFilterApplyTo(element,
                new string[] {
                    "EnableLineProps", // Should the line properties of shapes based on this style be invoked?
                    "LineWeight", 
                    "LineColor",
                    "LinePattern",
                    "LineCap",
                    "LineColorTrans",
                    "ConLineJumpCode",
                    "ConLineJumpStyle",
                    "ConLineJumpDirX",
                    "ConLineJumpDirY",
                    "ConLineRouteExt",
                    "LineJumpCode",
                    "LineJumpStyle",
                    "PageLineJumpDirX",
                    "PageLineJumpDirY",
                    "LineToNodeX",
                    "LineToNodeY",
                    "LineToLineX",
                    "LineToLineY",
                    "LineJumpFactorX",
                    "LineJumpFactorY",
                    "LineAdjustFrom",
                    "LineAdjustTo",
                    "LineRouteExt",
                    "QuickStyleLineColor",
                    "QuickStyleLineMatrix",
                    "LineGradientDir",
                    "LineGradientAngle",
                    "LineGradientEnabled",
                    "SketchLineWeight",
                    "SketchLineChange",
                    "BeginArrow",
                    "EndArrow"
                });
        }

        /// <summary>
        /// Применяет правила текста к фигуре.
        /// </summary>
        public void ApplyText(VisioElement element)
        {
            // Only shape-level text cells are copied here; Character and Paragraph sections are
            // not touched by this method.
            SoftFilterApplyTo(element,
                new string[] {
                    "EnableTextProps", // Should the text properties of shapes based on this style be invoked?
                    "TextBkgnd",
                    "TextDirection",
                    "TextBkgndTrans",
                    "LockTextEdit",
                    "HideText",
                    "IsTextEditTarget",
                    "KeepTextFlat",
                    "ReplaceLockText",
                    "QuickStyleFontColor",
                    "QuickStyleFontMatrix",
                    "FontSchemeIndex"
                });
        }
    }
}
