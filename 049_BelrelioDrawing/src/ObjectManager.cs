/*
 * Caches objects by key across draw passes and disposes those that go unused for liveCount passes
 * in a row. Calls are meant to run in the order BeginDraw, then any number of LoadObject calls,
 * then EndDraw. LoadObject marks a key as used and resets its counter, and calls the factory only
 * when the key is missing; EndDraw then ages unused keys and evicts them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing; 

public class ObjectManager<TKey, TObject> : IDisposable {
    Dictionary<TKey, TObject> images = new Dictionary<TKey, TObject>();
    HashSet<TKey> usedImages = new HashSet<TKey>();
    /// <summary>
    /// With liveCount 1, an object is evicted after one pass without use; with 3, it survives two
    /// such passes and is evicted at the end of the third.
    /// </summary>
    int liveCount = 1;
    Dictionary<TKey, int> liveCounts = new Dictionary<TKey, int>();

    public ObjectManager(int liveCount = 1) {
        this.liveCount = liveCount;
    }

    public Action<TObject> OnDisposeObject { get; set; }

    public void BeginDraw() {
        usedImages = new HashSet<TKey>();
    }

    public void EndDraw() {
        foreach (var key in images.Keys.ToArray()) {
            if (usedImages.Contains(key) == false) {
                // The counter is reset to 0 only by LoadObject, so a key must be loaded in every
                // pass to stay in the cache.
                liveCounts[key]++;
                if (liveCounts[key] >= liveCount) {
                    liveCounts.Remove(key);
                    TObject image = images[key];
                    OnDisposeObject?.Invoke(image);
                    (image as IDisposable)?.Dispose();
                    images.Remove(key);
                }
            }
        }
    }
    
    public bool CheckObject(TKey image) {
        return images.ContainsKey(image);    
    }

    /// <summary>
    /// The entry is dropped without calling OnDisposeObject or Dispose on it, and its counter is
    /// left in place.
    /// </summary>
    public void RemoveObject(TKey image) {
        if (images.ContainsKey(image)) {
            images.Remove(image);
        }
    }

    public TObject LoadObject(TKey image, Func<TKey, TObject> createImageAction) {
        usedImages.Add(image);

        liveCounts[image] = 0;
        if (images.ContainsKey(image) == false) {
            TObject imageData = createImageAction(image);
            images[image] = imageData;
        }
        
        return images[image];
    }

    /// <summary>
    /// Every object still cached goes through the same disposal steps as an eviction, and the
    /// collections are then released.
    /// </summary>
    public void Dispose() {
        foreach (var imageKey in images.Keys) {
            TObject imageData = images[imageKey];
            OnDisposeObject?.Invoke(imageData);
            (imageData as IDisposable)?.Dispose();
        }

        usedImages = null;
        images = null;
    }
}
