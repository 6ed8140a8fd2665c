/*
 * Gives each pair of object and postfix a unique identifier that is cached and returned unchanged
 * on later calls. The base name comes from the suggested name, the object's INamed name, or its
 * lowercased type name, and is cleaned so it contains only letters, digits and underscores. A name
 * that is already used or reserved gets a "__n" suffix.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Belrelio.Animations.Render
{
	public class IDGenerator
	{
		private static Regex idRegex;

		Dictionary<Tuple<object, string>, string> idMap = new Dictionary<Tuple<object, string>, string>();

		HashSet<string> reserved = new HashSet<string>();
		HashSet<string> usedIds = new HashSet<string>();

		string ReplaceNonIdSymbols(string id)
		{
			if (idRegex == null)
			{
				idRegex = new Regex("[^0-9a-zA-Z]+");
			}

			if (idRegex.Match(id) != null)
			{
				return idRegex.Replace(id, "_");
			}

			return id;
		}

		string GenerateFreeId(string suggestedId)
		{
			var generatedName = suggestedId;
			int postfix = 0;
			// The counter starts at 0. If "box" is taken, the loop tries "box__0", then "box__1",
			// and so on.
			while (usedIds.Contains(generatedName) || reserved.Contains(generatedName))
			{
				generatedName = suggestedId + "__" + postfix;
				postfix++;
			}

			return generatedName;
		}

		/// <summary>
		/// Dictionary.Add throws on a duplicate key; GetId avoids this by returning cached entries
		/// first.
		/// </summary>
		void RegisterId(object obj, string postfix, string id)
		{
			idMap.Add(Tuple.Create(obj, postfix), id);
			usedIds.Add(id);
		}

		public void Reserve(string id)
		{
			reserved.Add(id);
		}

		public string GetId(object obj, string suggestedName = "", string postfix = "")
		{
			if (idMap.TryGetValue(Tuple.Create(obj, postfix), out string id))
			{
				return id;
			}

			if (string.IsNullOrWhiteSpace(suggestedName))
			{
				if (obj is INamed named)
				{
					suggestedName = named.Name;
				}
			}

			if (suggestedName != null)
			{
				suggestedName = suggestedName.Trim();
			}

			if (!string.IsNullOrWhiteSpace(postfix))
			{
				// A postfixed ID is built from the object's base ID, which is created first if
				// needed. For example, base "rect" with postfix "AnimatedFill" gives
				// "rect_AnimatedFill". The postfix itself is not cleaned.
				suggestedName = GetId(obj, suggestedName, "") + "_" + postfix;
			}
			else if (string.IsNullOrWhiteSpace(suggestedName))
			{
				suggestedName = obj.GetType().Name.ToLower();
			}
			else
			{
				suggestedName = suggestedName.Replace(' ', '_');
				// A leading non-letter gets an underscore in front: "3d box" becomes "3d_box",
				// then "_3d_box", and runs of other symbols then collapse to a single "_".
				if (!char.IsLetter(suggestedName[0]))
				{
					suggestedName = "_" + suggestedName;
				}
				suggestedName = ReplaceNonIdSymbols(suggestedName);
			}

			suggestedName = GenerateFreeId(suggestedName);
			RegisterId(obj, postfix, suggestedName);

			return suggestedName;
		}
	}
}
