using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams.Visio
{
    /// <summary>
    /// Представляет секцию Geometry из XML-документа Visio.
    /// </summary>
    public class VisioGeometry : VisioElement
    {
        #region Свойства

        /// <summary>
        /// Получает порядковый номер секции Geometry.
        /// </summary>
        public int? Ix { get { return this.GetInt("IX"); } }
        /// <summary>
        /// Получает список строк геометрии.
        /// </summary>
        public List<VisioRow> Rows { get { return this.ChildrenOfType<VisioRow>(); } }
        /// <summary>
        /// Получает значение, указывающее, имеет ли значение свойство FillStyle, используемый при отображении фигуры.
        /// </summary>
        public bool NoFill { get { return this.GetBool("NoFill") ?? false; } }
        /// <summary>
        /// Получает значение, указывающее, имеет ли значение свойство LineStyle, используемый при отображении фигуры.
        /// </summary>
        public bool NoLine { get { return this.GetBool("NoLine") ?? false; } }
        /// <summary>
        /// Получает значение, указывающее, должна ли секция Geometry отображать фигуру.
        /// </summary>
        public bool NoShow { get { return this.GetBool("NoShow") ?? false; } }
        /// <summary>
        /// Получает значение, указывающее, повлияет ли геометрия фигуры на способ ее прикрепления к другим фигурам.
        /// </summary>
        public bool NoSnap { get { return this.GetBool("NoSnap") ?? false; } }

        /// <summary>
        /// Получает список сегментов геометрии.
        /// </summary>
        public List<IVisioSegment> Segments
        {
            // A new list is built on every read, so callers should keep the result instead of
            // reading the property in a loop.
            get
            {
                var segments = new List<IVisioSegment>();
                var cache = new Dictionary<int?, VisioElement>();
                foreach (var row in this.Rows)
                {
                    // A row whose IX has already been seen does not add a segment; it is merged
                    // into the first one, so later rows with the same IX act as overrides of
                    // earlier ones.
                    if (!cache.ContainsKey(row.Ix))
                    {
                        VisioElement element = null;
                        // Rows with an unknown or missing T produce no element and are not cached,
                        // so a later row with the same IX can still create the segment.
                        switch (row.T)
                        {
                            case "MoveTo": element = row.CastTo<VisioMoveTo>(); break;
                            case "LineTo": element = row.CastTo<VisioLineTo>(); break;
                            case "ArcTo": element = row.CastTo<VisioArcTo>(); break;
                            case "Ellipse": element = row.CastTo<VisioEllipse>(); break;
                            case "EllipticalArcTo": element = row.CastTo<VisioEllipticalArcTo>(); break;
                            case "NURBSTo": element = row.CastTo<VisioNurbsTo>(); break;
                            case "RelMoveTo": element = row.CastTo<VisioRelMoveTo>(); break;
                            case "RelLineTo": element = row.CastTo<VisioRelLineTo>(); break;
                            case "RelQuadBezTo": element = row.CastTo<VisioRelQuadBezTo>(); break;
                            case "RelCubBezTo": element = row.CastTo<VisioRelCubBezTo>(); break;
                            case "RelEllipticalArcTo": element = row.CastTo<VisioRelEllipticalArcTo>(); break;
                        }
                        if (element != null)
                        {
                            // Each cast type implements IVisioSegment, so the as-cast does not
                            // give null here.
                            segments.Add(element as IVisioSegment);
                            cache[row.Ix] = element;
                        }
                    }
                    else
                    {
                        // Merging goes into the cached object, which is also the one in the list,
                        // so overrides show up in the returned segment.
                        row.SoftApplyTo(cache[row.Ix]);
                    }
                }
                // Segments are ordered by IX, not by document order; ties keep no guaranteed
                // order, since List.Sort is not stable.
                segments.Sort(delegate(IVisioSegment a, IVisioSegment b)
                {
                    // Subtraction is used as the comparison; with very large IX values of opposite
                    // sign it could overflow.
                    return a.Ix - b.Ix;
                });
                return segments;
            }
        }
        /// <summary>
        /// Возвращает список объявлений, индекс, которых является уникальным по всему списку.
        /// </summary>
        /// <param name="geometries">Список геометрии.</param>
        /// <returns></returns>
        public static List<VisioGeometry> Union(List<VisioGeometry> geometries)
        {
            // Sections are grouped by IX; null IX forms its own group and sorts first, since null
            // compares below any value.
            var ixDef = geometries.Select(g => g.Ix).Distinct().ToList();
            ixDef.Sort();
            var list = new List<VisioGeometry>();
            foreach (var ix in ixDef)
            {
                var indexIx = ix;
                var items = geometries.Where(g => g.Ix == indexIx).ToList();
                // A unique IX, or sections without IX, are passed through unchanged; sections
                // without IX are never merged with each other.
                if (items.Count == 1 || !ix.HasValue)
                {
                    list.AddRange(items);
                }
                else
                {
                    // Duplicates are merged into a new empty geometry in list order, so for a cell
                    // present in several sections the soft application decides which value
                    // remains.
                    var geometry = new VisioGeometry();
                    foreach (var item in items)
                    {
                        item.SoftApplyTo(geometry);
                    }
                    list.Add(geometry);
                }
            }
            return list;
        }

        #endregion
    }
}
