using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Belrelio
{
    /// <summary>
    /// Keeps a group of binds so they can be subscribed and unsubscribed together. Binds added
    /// while inactive are created but not applied.
    /// </summary>
    public class BindManager
    {
        public BindManager(bool isActive)
        {
            IsActive = isActive;
        }

        public bool IsActive { get; private set; }

        List<Bind> bindings = new List<Bind>();

        /// <summary>
        /// Bind expression that sets <c>Children.Left.Left = Children.Left.Right</c> and manages it's binding.
        /// </summary>
        /// 
        /// <param name="expression">An expression in the form of Children.Left.Left == Children.Left.Right</param>
        /// <param name="twoWay">Indicates whether the expression should be one-time set or two-way.</param>
        /// <param name="trigger">Used to trigger expression changes.</param>
        public Bind Set(Expression<Func<bool>> expression, bool twoWay = false, BindTrigger trigger = null,
            Action<object> bindBack = null)
        {
            // Binds are applied at creation only if the manager is already active.
            Bind result = Bind.Set(expression, twoWay, trigger, IsActive, bindBack);
            bindings.Add(result);
            return result;
        }

        /// <summary>
        /// Bind expression that sets evaluates <paramref name="expression"/>. Changed event raises when expression
        /// changes and manages it's binding.
        /// </summary>
        /// 
        /// <param name="expression">The expression to evaluate.</param>
        /// <param name="changed">An action to invoake when the result of <c>expression</c> changes.</param>
        public Bind Observe<T>(Expression<Func<T>> expression, Action changed)
        {
            Bind result = Bind.Observe(expression, changed, IsActive);
            bindings.Add(result);
            return result;
        }

        /// <summary>
        /// Subscribe to bindings and activate the BindManager.
        /// </summary>
        public void ApplyAndSubscribe()
        {
            IsActive = true;
            foreach (Bind e in bindings)
            {
                // Each bind is applied again, so a PropertyBind copies right to left once more.
                e.ApplyAndSubscribe();
            }
        }

        /// <summary>
        /// Unsubscribe from bindings and deactivate the BindManager.
        /// </summary>
        public void Unsubscribe()
        {
            // The bind list is kept, so ApplyAndSubscribe can bring every bind back.
            IsActive = false;
            foreach (Bind e in bindings)
            {
                e.Unsubscribe();
            }
        }
    }
}
