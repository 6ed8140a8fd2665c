/*
 * Arranges nodes in layers along a flow direction. Init collects connected nodes and their
 * connection matrix, and FindLayout splits them into layers by topological order. Apply, which
 * needs FindLayout to have run, reattaches connections and then places each layer. Layers follow
 * each other along the main direction, and nodes in a layer are stacked across it, centred against
 * the widest layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    public class FlowLayout : FlowLayoutBase
    {
        public FlowLayoutDirection FlowDirection { get; set; }
        /// <summary>
        /// Used both between nodes inside a layer and between consecutive layers.
        /// </summary>
        public double Spacing { get; set; } 

        private List<List<INode>> layers;

        public void Init(IEnumerable<IDrawingElement> elements)
        {
            CollectNodes(elements);
            BuildConnectionMatrix();
        }

        public void FindLayout()
        {
            layers = TopologicSort();
        }

        public void Apply(IContainer container)
        {
            // Connections are moved to figure ports and their custom routes reset before any node
            // moves.
            NormalizeConnections();

            // Bounds of all nodes before they move; their top-left or bottom-right corner anchors
            // the new layout.
            var fullBounds = GetFullBounds(container);
            

            Direction mainDirection = Direction.Horizontal;
            // If FlowDirection matches no case, the sign stays 0 and every node lands on the same
            // point.
            int mainDirectionSign = 0;
            Vector2D start = Vector2D.Empty;
            switch (FlowDirection)
            {
                case FlowLayoutDirection.LeftToRight:
                    start = fullBounds.TopLeft;
                    mainDirection = Direction.Horizontal;
                    mainDirectionSign = 1;
                    break;
                case FlowLayoutDirection.TopToBottom:
                    start = fullBounds.TopLeft;
                    mainDirection = Direction.Vertical;
                    mainDirectionSign = 1;
                    break;
                case FlowLayoutDirection.RightToLeft:
                    start = fullBounds.BottomRight;
                    mainDirection = Direction.Horizontal;
                    mainDirectionSign = -1;
                    break;
                case FlowLayoutDirection.BottomToTop:
                    start = fullBounds.BottomRight;
                    mainDirection = Direction.Vertical;
                    mainDirectionSign = -1;
                    break;
            }
            
            Direction subDirection = Vector2D.PerpendicularDirection(mainDirection);

            double maxSize = 0;

            double[] layerMainSize = new double[layers.Count];
            double[] layerSubSize = new double[layers.Count];

            for (int i = 0; i < layers.Count; i++)
            {
                var layer = layers[i];

                foreach(var node in layer)
                {
                    var b = container.Resolve<ITransformer>(node);
                    var nodeBB = b.GetLogicalBounds().GetBoundingBox();    
                    // A layer's main size is its deepest node along the flow. Its sub size is the
                    // sum of node extents across the flow plus Spacing between each neighbouring
                    // pair.
                    layerMainSize[i] = Math.Max(layerMainSize[i], nodeBB.Size[mainDirection]);
                    layerSubSize[i] += nodeBB.Size[subDirection];
                }

                layerSubSize[i] += Spacing * (layer.Count - 1);

                maxSize = Math.Max(maxSize, layerSubSize[i]);
            }

            Vector2D curLayerPos = start;

            for (int i = 0; i < layers.Count; i++)
            {
                var layer = layers[i];

                // Centres the layer across the flow against the widest one: maxSize 200 and a
                // layer of 120 give an offset of 40, applied in the flow's sign.
                curLayerPos[subDirection] = start[subDirection] + (maxSize - layerSubSize[i]) / 2 * mainDirectionSign;

                foreach (var node in layer)
                {
                    var transformer = container.Resolve<ITransformer>(node);
                    var logicalBounds = transformer.GetLogicalBounds().GetBoundingBox();

                    var origin = curLayerPos;
                    if (mainDirectionSign < 0)
                    {
                        origin[mainDirection] -= logicalBounds.Size[mainDirection];
                        origin[subDirection] -= logicalBounds.Size[subDirection];
                    }

                    // Each node gets the current point as its new origin with zero rotation,
                    // keeping its size; in a reversed flow the point is its far corner instead.
                    transformer
                        .SetLogicalBounds(new LogicalBounds(origin, 
                        logicalBounds.Size, 0));

                    // Moves the cursor across the flow, past this node and one spacing.
                    curLayerPos[subDirection] += (logicalBounds.Size[subDirection] + Spacing) * mainDirectionSign;
                }

                // After each layer, the cursor advances along the flow by that layer's deepest
                // node plus Spacing, so layers never overlap.
                curLayerPos[mainDirection] += (layerMainSize[i] + Spacing) * mainDirectionSign;
            }


        }

    }
}
