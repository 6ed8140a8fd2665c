/*
 * Makes a Group's property sources the group itself followed by those of its members. Each member
 * contributes its own behaviour's custom sources when it provides any, and otherwise contributes
 * the member itself.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
	[DesignTimeBehaviour(typeof(Group))]
	public class GroupDesignTimeBehaviour : DesignTimeBehaviour<Group>
	{
		public override bool GetProvidesCustomPropertySources(Group element)
		{
			return true;
		}

		public override System.Collections.Generic.IEnumerable<object> GetCustomPropertySources(Group element)
		{
			// The iterator is lazy: members and their behaviours are resolved only as the caller
			// enumerates.
			yield return element;
			foreach (Element subElement in element.Elements)
			{
				IDesignTimeBehaviour designTimeBehaviour = Container.Resolve<IDesignTimeBehaviour>(subElement);
				if (designTimeBehaviour.ProvidesCustomPropertySources)
				{
					foreach (object s in designTimeBehaviour.GetCustomPropertySources())
					{
						yield return s;
					}
				}
				else
				{
					yield return subElement;
				}
			}
		}
	}
}
