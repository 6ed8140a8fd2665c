using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams
{
	///<summary>
	///Behaviour of moving of the Group diagrams element.
	///</summary>
	[MoveBehaviour(typeof(Group))]
	public class GroupMoveBehaviour : ContainerMoveBehaviour<Group>
	{
		///<summary>
		///Returns elements related to the moving element.
		///</summary>
		public override IEnumerable<IDrawingElement> GetRelatedElements()
		{
			// Only related elements that are themselves members of this group are returned.
			foreach (Element element in Element.Elements)
			{
				foreach (IDrawingElement relatedElement in Container.Resolve<IMoveBehaviour>(element).GetRelatedElements())
				{
					if ((relatedElement is Element) && (Element.Elements.Contains((Element)relatedElement)))
					{
                        yield return relatedElement;
					}
				}
			}
		}
	}
}
