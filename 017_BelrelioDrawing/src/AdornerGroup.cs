using System.Collections.Generic;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Объектный класс, содержащий набор адорнеров.
	/// </summary>
	public class AdornerGroup : CompositeAdorner
	{
		/// <summary>
		/// Starts with no children. Callers fill the group through Adorners.
		/// </summary>
		public AdornerGroup(IContainer container) : base(container)
		{
		}

		private List<Adorner> adorners = new List<Adorner>();

		/// <summary>
		/// Список всех адорнов, вошедших в группу.
		/// </summary>
		public List<Adorner> Adorners
		{
			// Returns the live list, not a copy. Adding to or removing from it changes what the
			// group draws and hit-tests right away.
			get { return adorners; }
		}


		/// <summary>
		/// This is the same list instance as Adorners, so the public list and the routing base
		/// class always agree.
		/// </summary>
		protected override IList<Adorner> Children
		{
			get { return adorners; }
		}
	}
}
