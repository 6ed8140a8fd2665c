/*
 * Declares how callers add, remove or clear adorners on a layer, and release it.
 */
namespace Belrelio.Drawing
    {
    public interface IAdornersLayer
        {
        void AddAdorner( Adorner adorner );

        void RemoveAdorner( Adorner adorner );

        void Clear();

		void Dispose();
		}
	}
