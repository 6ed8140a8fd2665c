/*
 * Provides a typed get/set contract plus two stores nested in the untyped base so AppData can hold
 * them together. ConstantStore returns a fixed value and rejects writes, while MemoryStore keeps
 * one mutable value. Both ignore the key passed to them.
 */
using System;
namespace Belrelio;

public abstract class AppDataStore
{
    public class ConstantStore<T> : AppDataStore<T>
    {
        private readonly T _value;

        public ConstantStore(T value)
        {
            _value = value;
        }

        public override T GetData(AppDataKey<T> key)
        {
            return _value;
        }

        public override void SetData(AppDataKey<T> key, T value)
        {
            // A key registered through RegisterConstant is read-only, so AppData.SetData on it
            // fails here.
            throw new NotSupportedException();
        }
    }

    public class MemoryStore<T> : AppDataStore<T>
    {
        private T _value;

        /// <summary>
        /// The value stays default(T) until the first SetData.
        /// </summary>
        public MemoryStore()
        {
            
        }

        public MemoryStore(T value)
        {
            _value = value;
        }

        public override T GetData(AppDataKey<T> key)
        {
            return _value;
        }

        public override void SetData(AppDataKey<T> key, T value)
        {
            _value = value;
        }
    }
}

public abstract class AppDataStore<T> : AppDataStore
{
    public abstract T GetData(AppDataKey<T> key);
    public abstract void SetData(AppDataKey<T> key, T value);
}
