/*
 * Registers either a single Type or a whole Assembly.
 */
using System;
using System.Reflection;

namespace Belrelio
{
    public interface ITypeRegister 
    {
        void Register(Type type);
        void Register(Assembly assembly);
    }
}
