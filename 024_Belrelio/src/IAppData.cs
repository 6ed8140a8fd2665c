namespace Belrelio;

/**
<summary>
Represents an interface for objects that can hold application data.
</summary>
**/
public interface IAppData
{
    /// <summary>
    /// The key's type argument fixes the type of the stored value.
    /// </summary>
    T                       GetData<T>(AppDataKey<T> key);
    void                    SetData<T>(AppDataKey<T> key, T value);
}
