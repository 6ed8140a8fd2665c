/*
 * Groups selected drawing elements into a new complex block, or splits one complex block back into
 * its parts. Each operation runs as one change-tracker transaction and ends by selecting the
 * result. Grouping sorts the shapes by global tree index, shifts them so the selection's top-left
 * becomes their origin, and cuts their connections. It then reparents them under the new block,
 * placed at the first shape's old slot. Splitting puts the children back into the block's parent
 * at the block's index, then maps them out of the block's coordinate space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	public static class ComplexBlockUtilities
	{
		public static void CreateComplexBlock(IContainer container)
		{
			var selectionService = container.Resolve<SelectionService>();
			var selectionBehaviourService = container.Resolve<SelectionBehaviourService>();
			var transaction = container.Resolve<ChangeTracker>();
			var viewModel = container.Resolve<IViewService>().ViewModel;

			// Nothing happens, and no transaction is opened, unless something is selected and the
			// selection is assignable to IDrawingElement.
			if (selectionService.Selection.Count > 0 && selectionService.IsAssignable(typeof(IDrawingElement)))
			{
				transaction.BeginTransaction();
				var node = CreateComplexBlock(container, viewModel.GetRootElement(), selectionBehaviourService.SelectionMoveBehaviour.GetLogicalBounds(),
					selectionService.Selection.Cast<Element>());
				selectionService.Select(node, SelectionMode.PreserveTransformation);

				transaction.CommitTransaction();
			}
		}

		static ComplexBlock CreateComplexBlock(IContainer container, IRootDrawingElement root, LogicalBounds bounds, IEnumerable<Element> shapes)
		{

			// Sorting by global index keeps the children in their drawing order, and list[0] is
			// the lowest, so its parent and index decide where the block is inserted.
			var list = shapes.OrderBy(shape => DrawingTreeUtilities.GetGlobalIndex(root, shape)).ToList();

			var parent = list[0].Parent;
			int index = parent.Elements.IndexOf(list[0]);

			var newLocation = bounds.GetBoundingBox().TopLeft;

			// Child coordinates become relative to the block: a shape at (120,80) with a selection
			// top-left of (100,50) ends up at (20,30).
			foreach (var element in list)
				container.Resolve<ITransformer>(element).Move(-newLocation);

			foreach (var shape in list.OfType<IConnectable>())
				ConnectionHelper.DisconnectAll(shape);

			// The index was read before removal, and no selected shape comes before list[0], so
			// that index still marks the first shape's slot.
			foreach (var shape in list)
				shape.Parent.Elements.Remove(shape);


			var node = new ComplexBlock()
			{
				ContentSize = bounds.GetBoundingBox().Size,
				Location = bounds.GetBoundingBox().TopLeft,
				Size = bounds.GetBoundingBox().Size,
				StyleName = "Normal",
				Name = "Complex Node"
			};
			// The element that is inserted, filled and returned is what CreateStandardPorts gives
			// back, not node itself.
			var port = node.CreateStandardPorts();
			parent.Elements.Insert(index, port);

			foreach (var el in list)
				port.Elements.Add(el);


			return port;
		}

		public static void TakeToPieces(IContainer container)
		{
			var selectionService = container.Resolve<SelectionService>();
			var selectionBehaviourService = container.Resolve<SelectionBehaviourService>();
			var transaction = container.Resolve<ChangeTracker>();
			var viewModel = container.Resolve<IViewService>().ViewModel;

			// Splitting applies only when exactly one element is selected and the selection is
			// assignable to ComplexBlock.
			if (selectionService.Selection.Count == 1 && selectionService.IsAssignable(typeof(ComplexBlock)))
			{
				transaction.BeginTransaction();
				var node = TakeToPieces(container, selectionService.PrimarySelection as ComplexBlock);
				selectionService.Select(node, SelectionMode.PreserveTransformation);

				transaction.CommitTransaction();
			}
		}

		static IEnumerable<IDrawingElement> TakeToPieces(IContainer container, ComplexBlock block)
		{
			var newList = block.Elements.ToList();

			var parent = block.Parent;
			var index = parent.Elements.IndexOf(block);

			// Connections to the block are cut before the block leaves the tree.
			ConnectionHelper.DisconnectAll(block);

			foreach (var element in newList)
				block.Elements.Remove(element);

			parent.Elements.Remove(block);

			// Incrementing index keeps the children in their old order, starting at the block's
			// former slot.
			foreach (var element in newList)
				parent.Elements.Insert(index++, element);

			// Composes a scale by Size divided component-wise by ContentSize, a rotation by the
			// block's Rotation in degrees, and a translation to its Location. For example, Size
			// (200,100) over ContentSize (100,100) doubles x.
			var matrix =
				AffineTransform.CreateScaleTransform(block.Size.DivideComponents(block.ContentSize)) *
				AffineTransform.CreateRotateTransform(GeometryUtilities.ConvertToRadians(block.Rotation)) *
				AffineTransform.CreateTranslateTransform(block.Location);

			foreach (var element in newList)
			{
				// Path shapes take the matrix into their own Transform and add the block's
				// rotation to their Rotation; every other element goes through its resolved
				// transformer.
				var pathShape = element as PathShapeBlock;
				if (pathShape != null)
				{
					pathShape.Transform *= matrix;
					pathShape.Rotation += block.Rotation;
				}
				else
					container.Resolve<ITransformer>(element).ApplyAffineTransform(matrix);
			}

			return newList;
		}
	}
}
