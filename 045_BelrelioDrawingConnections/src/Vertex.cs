/*
 * Wraps a drawing element as a graph node for layout algorithms. It caches the element's
 * bounding-box size and center, a bounding radius, an index and adjacency lists. Edge coordinates
 * such as Left and Top are recomputed from the center on each read, so changing Point moves the
 * whole box.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Every graph node could be represented by coordinatess, width and height, which
    /// easyly arrived from IDrawingElement BoundingBox. 
    /// This class will be a good substitute for nodes in layout builder algorithms   
    /// </summary>
    internal class Vertex
    {
        // node center coordinations
        public Vector2D Point { get; set; }
        // radius
        public double R { get; set; }

        public IDrawingElement Owner { get; set; }

        public double Width
        {
            get { return Size.X; }
        }

        public double Height
        {
            get { return Size.Y; }
        }

        /// <summary>
        /// Center minus half the width: a center X of 10 and a width of 4 give Left 8 and Right 12.
        /// Top and Bottom work the same way with Y and Height.
        /// </summary>
        public double Left
        {
            get { return Point.X - Width / 2; }
        }

        public double Right
        {
            get { return Point.X + Width / 2; }
        }

        public double Top
        {
            get { return Point.Y - Height / 2; }
        }

        public double Bottom
        {
            get { return Point.Y + Height / 2; }
        }

        public double CenterX
        {
            get { return Point.X; }
        }

        public double CenterY
        {
            get { return Point.Y; }
        }

        public Vector2D Size { get; set; }

        public List<Vertex> Edges { get; set; }

        public List<Vertex> IncomingEdges { get; set; }

        public List<Vertex> OutgoingEdges { get; set; }

        public int Num { get; set; }

        public Vertex(IDrawingElement owner, int num)
        {
            Owner = owner;
            Num = num;
            var bb = owner.GetBoundingBox();

            Size = bb.Size;
            Point = bb.Center;

            // Half the box diagonal, which is the radius of a circle enclosing the box: a 6 by 8
            // box gives a diagonal of 10 and R of 5.
            R = Math.Sqrt(Size.X * Size.X + Size.Y * Size.Y) / 2;

            Edges = new List<Vertex>();
            IncomingEdges = new List<Vertex>();
            OutgoingEdges = new List<Vertex>();
        }

        /// <summary>
        /// Checks Edges only, not IncomingEdges or OutgoingEdges, and matches neighbours by Num.
        /// </summary>
        public bool HasEdge(int vertexNumber)
        {
            return Edges.Count(v => v.Num == vertexNumber) > 0;
        }
    }
}
