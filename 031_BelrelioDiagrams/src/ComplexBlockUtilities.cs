/*
 * Groups selected elements into a new complex block and splits a complex block back into its
 * children. Each runs as one change-tracker transaction that ends by selecting the result.
 * Grouping shifts the children into the block's local coordinates and disconnects them. Splitting
 * maps the children back to the parent's coordinates with the block's scale, rotation and
 * translation. Both place the pieces at the index the first piece or the block held in the parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents the utility class for the complex blocks.
    /// </summary>
    public static class ComplexBlockUtilities
    {
        /// <summary>
        /// Creates the complex block.
        /// </summary>
        public static void CreateComplexBlock(IContainer container)
        {
            var selService = container.Resolve<SelectionService>();
            var selBehService = container.Resolve<SelectionBehaviourService>();
            var change = container.Resolve<ChangeTracker>();
            var vm = container.Resolve<IViewService>().ViewModel;
            // Runs only when something is selected and the selection is assignable to drawing
            // elements; otherwise no transaction is opened and nothing changes.
            if (selService.Selection.Count > 0 && selService.IsAssignable(typeof(IDrawingElement)))
            {
                change.BeginTransaction();
                var res = CreateComplexBlock(container, vm.GetRootElement(), selBehService.SelectionMoveBehaviour.GetLogicalBounds(),
                    selService.Selection.Cast<Element>());
                selService.Select(res, SelectionMode.New);
                change.CommitTransaction();
            }
        }


        private static ComplexBlock CreateComplexBlock(IContainer container, IRootDrawingElement root, LogicalBounds bounds, IEnumerable<Element> shapes)
        {
            // Sorting by global index in the drawing tree keeps the elements' stacking order and
            // makes lst[0] the first one in tree order, whose parent and index decide where the
            // block is inserted.
            var lst = shapes.OrderBy(shape => DrawingTreeUtilities.GetGlobalIndex(root, shape)).ToList();
            var parent = lst[0].Parent;
            // Read before any element is removed, so it is the position the block takes in that
            // parent.
            int startIndex = parent.Elements.IndexOf(lst[0]);
            var p = bounds.GetBoundingBox().TopLeft;
            foreach (Element element in lst)
            {
                var transformer = container.Resolve<ITransformer>(element);
                // Shifting by the negative top-left puts each child into the block's content
                // coordinates; e.g. with bounds at (100, 50), a child at (120, 70) ends at (20,
                // 20).
                transformer.Move(-p);
            }
            foreach (IConnectable con in lst.OfType<IConnectable>())
            {
                // Every connectable element loses all its connections before it is moved into the
                // block.
                ConnectionHelper.DisconnectAll(con);
            }
            foreach (var element in lst)
            {
                element.Parent.Elements.Remove(element);
            }
            var block = new ComplexBlock();
            // ContentSize starts equal to Size, so the scale TakeToPieces derives from Size
            // divided by ContentSize is 1 until the block is resized.
            block.ContentSize = bounds.GetBoundingBox().Size;
            block.Location = bounds.GetBoundingBox().TopLeft;
            block.Size = bounds.GetBoundingBox().Size;
            block.StyleName = "Normal";
            block.Name = "Complex Node";
            // The object returned by CreateStandardPorts, not block itself, is inserted, receives
            // the children and is returned.
            var res = CustomConnectionPoint.CreateStandardPorts(block);
            parent.Elements.Insert(startIndex, res);
            foreach (var element in lst)
            {
                res.Elements.Add(element);
            }
            return res;
        }


        /// <summary>
        /// Takes the complex block to the pieces.
        /// </summary>
        public static void TakeToPieces(IContainer container)
        {
            var selService = container.Resolve<SelectionService>();
            var selBehService = container.Resolve<SelectionBehaviourService>();
            var change = container.Resolve<ChangeTracker>();
            var vm = container.Resolve<IViewService>().ViewModel;
            // Requires exactly one selected element, assignable to ComplexBlock.
            if (selService.Selection.Count == 1 && selService.IsAssignable(typeof(ComplexBlock)))
            {
                change.BeginTransaction();
                selService.Select(TakeToPieces(container, selService.PrimarySelection as ComplexBlock), SelectionMode.New);
                change.CommitTransaction();
            }
        }

        private static IEnumerable<IDrawingElement> TakeToPieces(IContainer container, ComplexBlock block)
        {
            var lst = block.Elements.ToList<Element>();
            var parent = block.Parent;
            int startIndex = parent.Elements.IndexOf(block);
            // The block's own connections are removed before it leaves the tree.
            ConnectionHelper.DisconnectAll(block);
            foreach (Element element in lst)
            {
                block.Elements.Remove(element);
            }
            parent.Elements.Remove(block);
            foreach (Element element in lst)
            {
                // Post-incrementing keeps the children in order in the slot the block held; e.g. a
                // block at index 3 with two children puts them at 3 and 4.
                parent.Elements.Insert(startIndex++, element);
            }
            // Children live in content coordinates, so the matrix combines a scale by Size divided
            // component-wise by ContentSize, the block's rotation in radians and a translation to
            // Location; e.g. Size 200x100 over ContentSize 100x100 scales by (2, 1).
            var m = AffineTransform.CreateScaleTransform(block.Size.DivideComponents(block.ContentSize)) * AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(block.Rotation)) * AffineTransform.CreateTranslateTransform(block.Location);
            foreach (Element element in lst)
            {
                // Path shape blocks get the matrix appended to their own Transform and the block's
                // rotation added to theirs; other elements go through their resolved transformer.
                if (element is PathShapeBlock pp)
                {
                    pp.Transform = pp.Transform * m;
                    pp.Rotation = pp.Rotation + block.Rotation;
                }
                else
                {
                    var trans = container.Resolve<ITransformer>(element);
                    trans.ApplyAffineTransform(m);

                }
            }
            return lst;
        }
    }
}
