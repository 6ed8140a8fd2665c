/*
 * Builds the toolbox tree from registered builder types. ToolboxService collects concrete
 * IToolboxBuilder classes, and Create instantiates each, runs them in Priority order into a new
 * ToolboxSet, then marks enabled groups visible. ToolboxObject carries the stored name and
 * caption. ToolboxCompositeObject passes its Theme to each child, both when the theme changes and
 * when items are added or replaced, so a theme set on the root reaches the whole tree. GetGroup
 * and GetCategory find or create nodes by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ToolBoxItemAttribute : Attribute 
	{
		public string Caption {get;set;}
		public string Category {get;set;}
	}

	public abstract class ToolboxObject : Observable
	{
		public ToolboxObject()
		{
		}

		public ToolboxObject(string name, string caption)
		{
			this.Name=name;
			this.Caption=caption;
		}

		private string caption;

		[StoredProperty]
		public string Caption
		{
			get { return caption; }
			set { 
				if(caption!=value)
				{
					caption = value;
					RaisePropertyChanged("Caption");
				}
			}
		}

		private string name;

		[StoredProperty]
		public string Name
		{
			get { return name; }
			set { 
				if(name!=value)
				{
					name = value;
					RaisePropertyChanged("Name");
				}
			}
		}

		/// <summary>
		/// Not a stored property and raises no PropertyChanged; it only triggers OnThemeChanged.
		/// </summary>
		private IStyleProvider theme;
		public IStyleProvider Theme
		{
			get { return theme; }
			set { 
				if(theme!=value)
				{
					theme=value;
					OnThemeChanged();
				} 
			}
		}

		protected virtual void OnThemeChanged() 
		{ 
		}
	}

	public abstract class ToolboxCompositeObject<T>:ToolboxObject where T:ToolboxObject
	{
		public ToolboxCompositeObject()
		{
			items.CollectionChanged+=items_CollectionChanged;
		}

		public ToolboxCompositeObject(string name, string caption):base(name,caption)
		{
			items.CollectionChanged+=items_CollectionChanged;
		}

		private void items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Removals are not handled; items receive the parent's current theme only when added
			// or replaced.
			if(e.Action==System.Collections.Specialized.NotifyCollectionChangedAction.Add
				||e.Action==System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
			{
				foreach(var a in e.NewItems)
				{
					((T)a).Theme=this.Theme;
				}
			}
		}
		private ObservableCollection<T> items=new ObservableCollection<T>();

		[StoredProperty]
		public ObservableCollection<T> Items
		{
			get { return items; }
		}

		protected override void OnThemeChanged() 
		{ 
			base.OnThemeChanged();
			foreach(var a in Items)
			{
				a.Theme=Theme;
			}
		}
	}

	public class ToolboxService:ITypeRegister
	{
		private List<Type> types=new List<Type>();

		public void Register(Assembly assembly)
		{
			foreach(var a in assembly.DefinedTypes)
			{
				Register(a.AsType());
			}
		}

		public void Register(Type type)
		{
			var info=type.GetTypeInfo();

			// Duplicates throw only for types that were accepted; registering a non-builder type
			// twice is ignored both times.
			if(Types.Contains(type))
				throw new Exception();

			if(info.IsClass&&!info.IsAbstract&&typeof(IToolboxBuilder).GetTypeInfo().IsAssignableFrom(info))
			{
				Types.Add(type);
			}
		}

		protected List<Type> Types
		{
			get { return types; }
		}

		public static ToolboxGroup GetGroup(IList<ToolboxGroup> groups,string name, string caption)
		{
			foreach(var a in groups)
			{
				// Matching is by Name only; the caption is used only when a new entry is created
				// and appended.
				if(a.Name==name)
				{
					return a;
				}
			}
						
			ToolboxGroup group=new ToolboxGroup(name,caption);
			groups.Add(group);
			return group;
		}

		public static ToolboxCategory GetCategory(IList<ToolboxGroup> groups,string groupName,string groupCaption, string categoryName,string categoryCaption)
		{
			return GetCategory(GetGroup(groups,groupName,groupCaption).Items,categoryName,categoryCaption);
		}

		public static ToolboxCategory GetCategory(IList<ToolboxCategory> categories, string name, string caption)
		{
			foreach(var a in categories)
			{
				if(a.Name==name)
				{
					return a;
				}
			}
						
			ToolboxCategory category=new ToolboxCategory(name,caption);
			categories.Add(category);
			return category;
		}

		public IStyleProvider DefaultTheme { get; set; }

		public ToolboxSet Create(IContainer container)
		{
			ToolboxSet set = new ToolboxSet();

			// Each builder is created through its parameterless constructor, and OrderBy runs them
			// by ascending Priority, keeping registration order for ties.
			var builders=Types.Select(type=>new{type=type, builder=Activator.CreateInstance(type) as IToolboxBuilder}).
				OrderBy(a=>a.builder.Priority).Select(a=>a.builder);

			foreach(var builder in builders)
			{
				builder.BuildToolbox(set.Items);
			}

			// Enabled names are matched against each group's Caption, not its Name; unlisted
			// groups keep whatever visibility the builders set.
			foreach(var a in set.Items)
			{
				if(enabledGroups.Contains(a.Caption))
					a.IsVisible=true;
			}

			return set;
		}

		private List<string> enabledGroups=new List<string>();

		public void EnableGroups(IEnumerable<string> groups)
		{
			// Accumulates across calls without duplicates, and affects only toolboxes created
			// afterwards.
			foreach(var a in groups)
			{
				if(!enabledGroups.Contains(a))
					enabledGroups.Add(a);
			}
		}
	}

	public class ToolboxSet:ToolboxCompositeObject<ToolboxGroup>
	{
		public ToolboxSet():base("Toolbox","Toolbox")
		{
		}
	}
}
