/*
 * Extension methods find a property or method by name on an object's runtime type. They keep each
 * result in static dictionaries, keyed first by type and then by name, so a later lookup for the
 * same pair skips reflection. GetPropertyValue uses GetProperty to find the property, then reads
 * its value from the same object.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace Belrelio.Core
{
	public static class ReflectionHelper
	{
		/// <summary>
		/// A name that matches no property is stored as null, so a miss is cached just like a hit.
		/// </summary>
		static Dictionary<Type, Dictionary<string, PropertyInfo>> propInfos = new Dictionary<Type, Dictionary<string, PropertyInfo>>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> methodInfos = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		public static PropertyInfo GetProperty(this object obj, string propertyName)
		{
			var objType = obj.GetType();
			if (propInfos.ContainsKey(objType))
			{
				var info = propInfos[objType];
				if (info.ContainsKey(propertyName))
					return info[propertyName];
				else
				{
					// FirstOrDefault yields null when no runtime property has this name.
					var pi = objType.GetRuntimeProperties().Where(w => w.Name == propertyName).FirstOrDefault();
					info[propertyName] = pi;
					return pi;
				}
			}

			// First lookup for this type: its name cache is registered before searching, so the
			// next call takes the branch above.
			var properties = new Dictionary<string, PropertyInfo>();
			propInfos[objType] = properties;

			var property = objType.GetRuntimeProperties().Where(w => w.Name == propertyName).FirstOrDefault();
			properties[propertyName] = property;

			return property;
		}

		public static MethodInfo GetMethod(this object obj, string methodName)
		{
			var objType = obj.GetType();
			if (methodInfos.ContainsKey(objType))
			{
				var info = methodInfos[objType];
				if (info.ContainsKey(methodName))
					return info[methodName];
				else
				{
					// First() throws InvalidOperationException when no method has this name. With
					// overloads, the one GetRuntimeMethods lists first is cached and returned for
					// every later call.
					var mi = objType.GetRuntimeMethods().Where(mm => mm.Name == methodName).First();
					info[methodName] = mi;
					return mi;
				}
			}

			var methods = new Dictionary<string, MethodInfo>();
			methodInfos[objType] = methods;

			var method = objType.GetRuntimeMethods().Where(mm => mm.Name == methodName).First();
			methods[methodName] = method;

			return method;
		}

		public static object GetPropertyValue(this object obj, string propertyName)
		{
			var pi = obj.GetProperty(propertyName);
			return pi.GetValue(obj);
		}

	}	
}
