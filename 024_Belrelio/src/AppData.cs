/*
 * Routes typed reads and writes to per-key stores. A key must first be registered with a store or
 * a constant. After that, GetData and SetData cast the entry back to its typed store and delegate
 * to it.
 */
using System.Collections.Generic;
namespace Belrelio;
      
public class AppData : IAppData
{
    private readonly Dictionary<AppDataKey, AppDataStore> stores = new Dictionary<AppDataKey, AppDataStore>();

    public T GetData<T>(AppDataKey<T> key)
    {
        return (stores[key] as AppDataStore<T>).GetData(key);
    }

    public void SetData<T>(AppDataKey<T> key, T value)
    {
        (stores[key] as AppDataStore<T>).SetData(key, value);
    }

    public void RegisterStore<T>(AppDataKey<T> key, AppDataStore<T> store)
    {
        // Dictionary.Add throws on a key that is already registered, so each key maps to exactly
        // one store.
        stores.Add(key, store);
    }

    public void RegisterConstant<T>(AppDataKey<T> key, T value)
    {
        stores.Add(key, new AppDataStore.ConstantStore<T>(value));
    }
}
