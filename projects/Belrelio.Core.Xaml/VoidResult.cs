namespace Belrelio
{
    /// <summary>
    /// The result of an operation that returns nothing.
    /// </summary>
    public sealed class VoidResult
    {
        public static readonly VoidResult Instance = new VoidResult();

        VoidResult()
        {
        }
    }
}
