/*
 * Registers default design-time behaviour. Moving an Element suspends the layout service for the
 * whole transform. Snap lines come from the element's bounding box. The smart-tags,
 * context-register and ribbon providers add nothing to their base classes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Belrelio;
using Belrelio.Collections;
using Belrelio.Drawing;
using Belrelio.Drawing.History;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	[MoveBehaviour(typeof(Element))]
	public class ElementMoveBehaviour : DefaultMoveBehaviour<Element>
	{
		public override void StartTransform()
		{
			base.StartTransform();
			Container.Resolve<ILayoutService>().Suspend();
		}

		public override void EndTransform()
		{
			// Resume runs before base.EndTransform, mirroring StartTransform, so the suspension
			// wraps the base transform calls.
			Container.Resolve<ILayoutService>().Resume();
			base.EndTransform();
		}
	}

	[SmartTagsProvider(typeof(Element))]
	public class DefaultSmartTagsProvider : SmartTagsProvider<Element>
	{
	}

	[SnapLinesProvider(typeof(Element))]
	public class DefaultSnapLinesProvider : SnapLinesProvider<Element>
	{
		public override IEnumerable<SnapLine> GetSnapLines()
		{
			var boundingBox = Element.GetBoundingBox();
			return SnapLine.GetStandartSnapLines(boundingBox);
		}
	}

	[ContextRegister(typeof(DocumentType))]
	public class DocumentTypeContextRegister : ContextRegister
	{
	}

	[ContextToolsProvider(typeof(DocumentType))]
	public class DefaultDocumentTypeRibbonProvider : ContextToolsProvider<DocumentType>
	{
	}
}
