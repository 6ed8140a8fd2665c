/*
 * Declares an empty class with just a public parameterless constructor.
 */
namespace Belrelio.Diagrams
{
    public class IInvalidateLayoutReceiver
	{
        public IInvalidateLayoutReceiver()
		{
        }
    }
}
