namespace Belrelio
{
    /// <summary>
    /// Describes notification which can be received by change receiver
    /// </summary>
    public abstract class ChangesNotification : AutomatedNotification<IChangesReceiver>
    {
        /// <summary>
        /// A protected constructor limits creation to derived notification types.
        /// </summary>
        protected ChangesNotification()
        {

        }
    }
}
