/*
 * Toolbox builders are collected here: registration keeps every concrete class that implements
 * IToolboxBuilder. Create then instantiates each registered type, runs the builders in Priority
 * order over one shared group list, and makes visible the groups whose Caption was enabled.
 * GetGroup and GetCategory are find-or-create helpers that builders can use so that several
 * builders add to the same group or category by Name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;

namespace Belrelio.Drawing
{
	///<summary>Реализация регистрации панели файла</summary>
	public class ToolboxService : ITypeRegister
	{
		///<summary>Создает экземпляр службы</summary>
		public ToolboxService()
		{
		}

		///<summary>Регистрирует класс/сборку</summary>
		public void Register(Assembly assembly)
		{
			// Assembly.GetTypes throws ReflectionTypeLoadException when some type cannot be
			// loaded, and then nothing from that assembly is registered.
			foreach (var type in assembly.GetTypes())
			{
				Register(type);
			}
		}


		///<summary>Регистрирует класс/сборку</summary>
		public void Register(Type type)
		{
			if (type.IsClass && (!type.IsAbstract) &&
				typeof(IToolboxBuilder).IsAssignableFrom(type))
			{
				// Duplicates are not checked, so a type registered twice runs its builder twice in
				// Create.
				Types.Add(type);
			}
		}

		List<Type> types = new List<Type>();
		///<summary>Список зарегистрированных типов</summary>
		protected List<Type> Types
		{
			get { return types; }
		}

		List<string> enabledGroups = new List<string>();

		///<summary>Включает группу панели</summary>
		public static ToolboxGroup GetGroup(IList<ToolboxGroup> groups, string name, string caption)
		{
			foreach (var group in groups)
			{
				if (group.Name == name)
				{
					// The first group with a matching Name is returned. The caption passed in is
					// used only when a new group is created.
					return group;
				}
			}
			var newGroup = new ToolboxGroup(name, caption);
			groups.Add(newGroup);
			return newGroup;
		}

		///<summary>Включает категорию панели</summary>
		public static ToolboxCategory GetCategory(IList<ToolboxGroup> groups,
			string groupName, string groupCaption, string categoryName, string categoryCaption)
		{
			var group = GetGroup(groups, groupName, groupCaption);
			return GetCategory(group.Items, categoryName, categoryCaption);
		}

		///<summary>Включает категорию панели</summary>
		public static ToolboxCategory GetCategory(IList<ToolboxCategory> categories, string name,
			string caption)
		{
			foreach (var category in categories)
			{
				if (category.Name == name)
				{
					return category;
				}
			}
			var newCategory = new ToolboxCategory(name, caption);
			categories.Add(newCategory);
			return newCategory;
		}

		public ToolboxSet Create(IContainer container)
		{
			ToolboxSet toolboxSet = new ToolboxSet();
			// Activator.CreateInstance needs a public parameterless constructor. OrderBy is
			// stable, so builders with equal Priority keep their registration order, and the query
			// is deferred until the loop runs.
			var builders = from type in Types
						   select new { type, builder = Activator.CreateInstance(type) as IToolboxBuilder } into a
								   orderby a.builder.Priority
								   select a.builder;
			foreach (var builder in builders)
			{
				builder.BuildToolbox(toolboxSet.Items);
			}
			foreach (var group in toolboxSet.Items)
			{
				// Groups are matched against enabled names by Caption, not by Name. Visibility is
				// only ever switched on here.
				if (enabledGroups.Contains(group.Caption))
				{
					group.IsVisible = true;
				}
			}
			return toolboxSet;
		}

		///<summary>Оформление по-умолчанию</summary>
		public IStyleProvider DefaultTheme { get; set; }

		public void EnableGroups(IEnumerable<string> groups)
		{
			foreach (var group in groups)
			{
				// Duplicates are skipped, so enabling a group repeatedly keeps one entry.
				if (!enabledGroups.Contains(group))
				{
					enabledGroups.Add(group);
				}
			}
		}
	}

}
