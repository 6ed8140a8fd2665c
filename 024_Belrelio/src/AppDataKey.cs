/*
 * Empty key classes whose instances serve as lookup tokens, compared by reference and typed by the
 * value they address.
 */
namespace Belrelio;
      
public abstract class AppDataKey
{
}

public sealed class AppDataKey<T> : AppDataKey
{
}
