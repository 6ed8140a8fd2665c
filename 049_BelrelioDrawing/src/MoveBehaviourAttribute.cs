using Belrelio;
using Belrelio.Dispatch;
using System;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Atribut pro oznaceni tridy, ktera implementuje IMoveBehaviour
    /// </summary>
    public class MoveBehaviourAttribute : TypeDispatchAttribute
    {
        /// <summary>
        /// Vytvori novou instanci atributu MoveBehaviourAttribute
        /// </summary>
        /// <param name="dispatchType">Typ</param>
        public MoveBehaviourAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        /// <summary>
        /// Binds the marked class to IMoveBehaviour dispatch.
        /// </summary>
        public override Type InterfaceType
        {
            get { return typeof(IMoveBehaviour); }
        }
    }
}
