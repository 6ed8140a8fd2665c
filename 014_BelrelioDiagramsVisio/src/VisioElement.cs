/*
 * Generic node of a parsed Visio document tree that every typed wrapper derives from: an element
 * name, a list of name/value properties, child elements and a text value. Typed views are produced
 * by CastTo, which copies one node's properties and children into a new instance of the wanted
 * subclass, so wrappers share data but not identity. All name lookups compare lowercase, and a
 * named value is gathered from properties, then Cell children with that N, then children with that
 * element name; the typed getters parse those strings and return the first that parses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace Belrelio.Diagrams.Visio {
    [DebuggerDisplay("{ElementName}")]
    public class VisioElement {
        public VisioElement() {
            Properties = new VisioProperties();
            Children = new List<VisioElement>();
            // The element name is the type name without a leading "Visio", checked
            // case-insensitively: VisioCell becomes "Cell", so type names line up with element
            // names.
            var name = GetType().Name;
            if (name.ToLower().StartsWith("visio")) {
                name = name.Substring(5);
            }
            ElementName = name;
        }

        public string ElementName { get; set; }
        public VisioProperties Properties { get; set; }
        public List<VisioElement> Children { get; set; }
        public string Value { get; set; }
        public VisioRel Rel {
            get { return Get<VisioRel>("Rel"); }
        }

        /// <summary>
        /// Prepends, so the applied values come before the target's own and win in first-match
        /// lookups; SoftApplyTo appends, so the target's own values win.
        /// </summary>
        public void HardApplyTo(VisioElement element){
            element.Properties.InsertRange(0, Properties);
            element.Children.InsertRange(0, Children);
        }

        public void SoftApplyTo(VisioElement element){
            element.Properties.AddRange(Properties);
            element.Children.AddRange(Children);
        }

        /// <summary>
        /// Copies only properties whose names are listed, plus children that are Cells with a
        /// listed N or whose element name is listed; names compare lowercase, and entries are
        /// appended, so existing values win.
        /// </summary>
        public void SoftFilterApplyTo(VisioElement element, params string[] filter){
            filter = filter.Select(f => f.ToLower()).ToArray();
            element.Properties.AddRange(Properties.Where(p => filter.Contains(p.Name.ToLower())));
            foreach (var c in Children){
                if ((c.ElementName == "Cell" && filter.Contains(c.GetString("N").ToLower()))
                    || (filter.Contains(c.ElementName.ToLower()))){
                    element.Children.Add(c);
                }
            }
        }

        /// <summary>
        /// T is built through its parameterless constructor, so its ElementName comes from T, not
        /// the source; the new lists hold the same property and child objects as the source.
        /// </summary>
        public T CastTo<T>() where T : VisioElement {
            var obj = Activator.CreateInstance<T>();
            HardApplyTo(obj);
            obj.Value = Value;
            return obj;
        }

        /// <summary>
        /// Matches children by element name against T's name without the "Visio" prefix, ignoring
        /// case, and returns a new cast object for each.
        /// </summary>
        public List<T> ChildrenOfType<T>() where T : VisioElement {
            var name = typeof (T).Name;
            if (name.ToLower().StartsWith("visio")){
                name = name.Substring(5);
            }
            return Children.Where(c => c.ElementName.ToLower() == name.ToLower()).Select(c => c.CastTo<T>()).ToList();
        }


        /// <summary>
        /// First child whose element name matches, cast to T, or null when there is none.
        /// </summary>
        public T Get<T>(string name) where T : VisioElement {
            var entry = Children.FirstOrDefault(e => e.ElementName.ToLower() == name.ToLower());
            return entry != null ? entry.CastTo<T>() : null;
        }

        /// <summary>
        /// Two levels: finds the container child named name, then its children of type T, such as
        /// "Pages" and then each "Page"; a missing container gives an empty list.
        /// </summary>
        public List<T> GetList<T>(string name) where T : VisioElement {
            var root = Get<VisioElement>(name);
            if (root != null){
                return root.ChildrenOfType<T>();
            }
            return new List<T>();
        }

        /// <summary>
        /// Section children are chosen by their N value, not by their element name.
        /// </summary>
        public List<T> GetSections<T>(string name) where T : VisioElement {
            return
                Children.Where(e => e.ElementName.ToLower() == "section" && e.GetString("N").ToLower() == name.ToLower())
                    .Select(e => e.CastTo<T>())
                    .ToList();
        }

        public T GetSection<T>(string name) where T : VisioElement {
            return GetSections<T>(name).FirstOrDefault();

        }

        public List<VisioCell> GetCells(string name){
            return ChildrenOfType<VisioCell>().Where(c => c.N.ToLower() == name.ToLower()).ToList();
        }

        /// <summary>
        /// Order matters: properties, then the V of Cell children whose N matches, then the value
        /// of children whose element name matches; GetString and the typed getters take the first.
        /// </summary>
        public List<string> GetStrings(string name){
            var list = Properties.GetAll(name);
            var cells = GetCells(name);
            var children = Children.Where(c => c.ElementName.ToLower() == name.ToLower());
            list.AddRange(cells.Select(c => c.V));
            list.AddRange(children.Select(c => c.Value));
            return list;
        }

        public string GetString(string name){
            return GetStrings(name).FirstOrDefault();
        }

        /// <summary>
        /// Parses with NumberStyles.Number and VisioUtils.CultureInfo; null or unparseable strings
        /// are skipped, so GetInt returns the first value that parses, as ["abc", "5"] gives 5.
        /// </summary>
        public List<int> GetInts(string name){
            var strings = GetStrings(name);
            var list = new List<int>();
            foreach (var s in strings){
                int res;
                if (s != null && int.TryParse(s, NumberStyles.Number, VisioUtils.CultureInfo, out res)){
                    list.Add(res);
                }
            }
            return list;
        }

        /// <summary>
        /// Null when no value parses.
        /// </summary>
        public int? GetInt(string name){
            var list = GetInts(name);
            if (list.Count > 0)
                return list[0];
            return null;
        }

        /// <summary>
        /// Same filtering as GetInts, for doubles.
        /// </summary>
        public List<double> GetDoubles(string name){
            var strings = GetStrings(name);
            var list = new List<double>();
            foreach (var s in strings){
                double res;
                if (s != null && double.TryParse(s, NumberStyles.Number, VisioUtils.CultureInfo, out res)){
                    list.Add(res);
                }
            }
            return list;
        }

        public double? GetDouble(string name){
            var list = GetDoubles(name);
            if (list.Count > 0)
                return list[0];
            return null;
        }

        /// <summary>
        /// Only exactly "0" and "1" are recognized; any other string, such as "true", is skipped.
        /// </summary>
        public List<bool> GetBools(string name){
            var strings = GetStrings(name);
            var list = new List<bool>();
            foreach (var s in strings){
                switch (s){
                case "0":
                    list.Add(false);
                    break;
                case "1":
                    list.Add(true);
                    break;
                }
            }
            return list;
        }

        public bool? GetBool(string name){
            var list = GetBools(name);
            if (list.Count > 0)
                return list[0];
            return null;
        }
    }
}
