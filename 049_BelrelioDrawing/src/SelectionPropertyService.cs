/*
 * Keeps one shared property object per owner type and property name for the current selection, and
 * refreshes all of them when the selection is replaced or Update is called. Each is created on
 * first request, refreshed once right away and cached, so later requests with the same key get the
 * same instance. GetProperty derives name, getter and setter from a lambda; GetCalculatedProperty
 * takes them directly.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using Belrelio;

namespace Belrelio.Drawing
{
	public class SelectionPropertyService
	{
		internal List<object> selectedObjects = new List<object>();
		Dictionary<Tuple<Type, string>, ISelectionProperty> properties = new Dictionary<Tuple<Type, string>, ISelectionProperty>();
	
		public ChangeTracker ChangeTracker { get; set; }
	
		public void Select(IEnumerable<object> objects)
		{
			// Copies the input, so later changes to the caller's collection do not change the
			// selection.
			selectedObjects = new List<object>(objects);
			UpdateProperties();
		}
	
		public void Update()
		{
			UpdateProperties();
		}
	
		void UpdateProperties()
		{
			foreach(ISelectionProperty property in properties.Values)
				property.Update();
		}
		
		public SelectionProperty<TPropertyType> GetProperty<TPropertyType, TOwnerType>(Expression<Func<TOwnerType, TPropertyType>> propertySelector)
		{
			string propertyName = LambdaHelper.GetPropertyName(propertySelector);
			// The key pairs owner type and name; the as cast returns null if the cached entry was
			// built for another property type.
			return properties.GetOrCreate(new Tuple<Type, string>(typeof(TOwnerType), propertyName),
			                              key => {
			                              	ISelectionProperty property = new SelectionPropertyImp<TPropertyType, TOwnerType>(this, LambdaHelper.CreateGetter(propertySelector), LambdaHelper.CreateSetter(propertySelector), new[] { propertyName });
			                              	property.Update();
			                              	return property;
			                              }) as SelectionProperty<TPropertyType>;				
		}
	
		public SelectionProperty<TPropertyType> GetCalculatedProperty<TPropertyType, TOwnerType>(string propertyName, Func<TOwnerType, TPropertyType> getProperty, Action<TOwnerType, TPropertyType> setProperty, params string[] changeOn)
		{
			// An existing entry is returned as is, ignoring the delegates passed here.
			return properties.GetOrCreate(new Tuple<Type, string>(typeof(TOwnerType), propertyName),
			                              key => {
			                              	ISelectionProperty property = new SelectionPropertyImp<TPropertyType, TOwnerType>(this, getProperty, setProperty, changeOn);
			                              	property.Update();
			                              	return property;
			                              }) as SelectionProperty<TPropertyType>;
		}
	}
}
