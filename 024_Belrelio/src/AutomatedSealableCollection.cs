/*
 * Seals each element added or put in place by a replacement before the base class sends the owner
 * notifications.
 */
namespace Belrelio
{
	using System;
	using System.Collections.Specialized;

	public class AutomatedSealableCollection<T> : AutomatedCollection<T>
		where T:Sealable 
	{
		public AutomatedSealableCollection(Automated owner)
			: base(owner)
		{

		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:					
				case NotifyCollectionChangedAction.Replace:
					// Because sealing runs before the base call, receivers only see sealed
					// elements.
					foreach (var item in e.NewItems)
						((Sealable)item).Seal();

					break;

			}
			base.OnCollectionChanged(e);
		}
	}




}
