/*
 * The default Register passes the scope on to the inherited Base implementation when one is
 * defined, so overriding registrations can chain through base.Register.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	public abstract class ContextRegister : InheritableStatelessImplementation<IContextRegister>, IContextRegister
	{
		public virtual void Register(IDispatchScope scope)
		{
			if (IsBaseDefined)
				Base.Register(scope);
		}

		void Belrelio.Drawing.IContextRegister.Register(IDispatchScope scope)
		{
			Register(scope);
		}
	}
}
