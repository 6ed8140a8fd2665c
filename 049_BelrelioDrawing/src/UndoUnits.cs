/*
 * Undo records expose paired Undo and Redo actions. The property-set record keeps the target, the
 * property name and both values, and writes one value or the other back through reflection on the
 * target's runtime type at each call.
 */
using System.Reflection;

namespace Belrelio.Drawing
{
	public abstract class UndoUnit
	{
		public abstract void Undo();

		public abstract void Redo();
	}

	public class PropertySetUndoUnit : UndoUnit
	{
		object target, newValue, oldValue;
		string propertyName;
		
		
		public PropertySetUndoUnit(object target, string propertyName, object newValue, object oldValue)
		{
			this.target = target;
			this.newValue = newValue;
			this.oldValue = oldValue;
			this.propertyName = propertyName;
		}

		public override void Undo()
		{
			// GetProperty returns null for an unknown name, which makes SetValue throw
			// NullReferenceException. It throws AmbiguousMatchException when the name matches more
			// than one property.
			PropertyInfo p = target.GetType().GetProperty(propertyName);
			p.SetValue(target, oldValue, null);
		}

		public override void Redo()
		{
			PropertyInfo p = target.GetType().GetProperty(propertyName);
			p.SetValue(target, newValue, null);
		}
	}

}
