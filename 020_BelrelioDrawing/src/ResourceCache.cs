/*
 * Keeps named objects that depend on a Direct2D render target, together with the generator
 * functions that create them, so all of them can be rebuilt when the target changes. Assigning
 * RenderTarget regenerates every entry. Add, Remove and Clear dispose each object they drop.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class ResourceCache
    {
        private Dictionary<string, Func<SharpDX.Direct2D1.RenderTarget, object>> generators = new Dictionary<string, Func<SharpDX.Direct2D1.RenderTarget, object>>();
        private Dictionary<string, object> resources = new Dictionary<string, object>();
        private SharpDX.Direct2D1.RenderTarget renderTarget;
        public SharpDX.Direct2D1.RenderTarget RenderTarget
        {
            get => renderTarget;
            // Setting a non-null target rebuilds every resource for it; setting null leaves the
            // existing objects as they are.
            set
            {
                renderTarget = value;
                UpdateResources();
            }
        }

        public int Count => resources.Count;
        /// <summary>
        /// Throws KeyNotFoundException for an unknown key, and returns null for a key added while
        /// no render target was set.
        /// </summary>
        public object this[string key] => resources[key];
        /// <summary>
        /// Добавляет ресурс, генерируемый генератором gen с ключем key (в случае, если по этому ключу существует ресурс, он будет уничтожен)
        /// </summary>
        public void Add(string key, Func<SharpDX.Direct2D1.RenderTarget, object> gen)
        {
            object resourceToDispose;
            // An existing entry is disposed and dropped first, so the Dictionary.Add calls below
            // cannot fail on a duplicate key.
            if(resources.TryGetValue(key, out resourceToDispose))
            {
                Disposer.SafeDispose(ref resourceToDispose);
                generators.Remove(key);
                resources.Remove(key);
            }

            // Without a render target, the key is stored with a null value until UpdateResources
            // fills it in.
            if (renderTarget == null)
            {
                generators.Add(key, gen);
                resources.Add(key, null);
            }
            else
            {
                // If the generator throws here, the old entry has already been removed, so the key
                // ends up absent.
                var res = gen(renderTarget);
                generators.Add(key, gen);
                resources.Add(key, res);
            }
        }

        public void Clear()
        {
            foreach (var key in resources.Keys)
            {
                var res = resources[key];
                Disposer.SafeDispose(ref res);
            }
            generators.Clear();
            resources.Clear();
        }

        public bool ContainsKey(string key) => resources.ContainsKey(key);
        public bool ContainsValue(object val) => resources.ContainsValue(val);

        public Dictionary<string, object>.Enumerator GetEnumerator() => resources.GetEnumerator();

        public bool Remove(string key)
        {
            object resourceToDispose;
            if (resources.TryGetValue(key, out resourceToDispose))
            {
                Disposer.SafeDispose(ref resourceToDispose);
                generators.Remove(key);
                resources.Remove(key);
                return true;
            }
            return false;
        }

        public bool TryGetValue(string key, out object res) => resources.TryGetValue(key, out res);
        
        public Dictionary<string, object>.KeyCollection Keys => resources.Keys;
        public Dictionary<string, object>.ValueCollection Values => resources.Values;
        
        private void UpdateResources()
        {
            if (renderTarget == null) return;
            // Walks the generator keys, so entries added while no target existed get their first
            // value here. Each new resource is created before the old one is disposed.
            foreach (var key in generators.Keys)
            {
                var resource = generators[key](renderTarget);
                object resourceToDispose;
                if (resources.TryGetValue(key, out resourceToDispose))
                {
                    Disposer.SafeDispose(ref resourceToDispose);
                    resources.Remove(key);
                }
                resources.Add(key, resource);
            }
        }
    }
}
