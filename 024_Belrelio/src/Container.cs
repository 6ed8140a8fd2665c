/*
 * Holds services and keyed dispatch providers for one scope, optionally chained to a parent
 * container. Plain services live in two dictionaries, ready instances and factories. Lookup tries
 * the instance first, then the factory, then the parent. Dispatch providers and their metadata are
 * stored per interface type. A child that lacks a provider builds its own copy of the parent's
 * provider type, bound to itself and to metadata chained to the parent's metadata. Register(Type)
 * reads dispatch attributes to choose which provider or implementation to record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Dispatch;
using System.Reflection;
using System.Windows;

namespace Belrelio
{
    public class Container : IContainer, ITypeRegister, IDispatchScope
    {
        Dictionary<Type, object> objects = new Dictionary<Type, object>();
        Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();

        Dictionary<Type, IDispatchProvider> dispatchProviders = new Dictionary<Type, IDispatchProvider>();
        Dictionary<Type, DispatchMetadata> metadata = new Dictionary<Type, DispatchMetadata>();

        public Container()
        {
        }

        public Container(IContainer parentContainer)
        {
            this.ParentContainer = parentContainer;
        }

        public IContainer ParentContainer { get; private set;}
        
        public T RegisterInstance<T>(Type key, T instance)
        {
            // Dictionary.Add throws on a second registration under the same key.
            objects.Add(key, instance);
            return instance;
        }

        /// <summary>
        /// Registers the instance under its type T.
        /// </summary>
        public T RegisterInstance<T>(T instance)
        {
            return RegisterInstance<T>(typeof(T), instance);
        }

        public T RegisterManyInstances<T>(Type key, T instance)
        {
            // This can find a list held by the parent, in which case the instance is appended to
            // the parent's list. If a single non-list instance already sits under the key locally,
            // the registration below throws on the duplicate key.
            var resolved = ResolveOptional(key);

            List<object> list = resolved as List<object>;

            if (list == null)
            {
                list = new List<object>();
                RegisterInstance<List<Object>>(key, list);
            }

            list.Add(instance);

            return instance;
        }

        public void RegisterFactory(Type key, Func<object> factory)
        {
            factories.Add(key, factory);
        }

        public object ResolveOptional(Type objectType)
        {
            // A registered null instance counts as missing and falls through to the factory and
            // then the parent.
            var result = ResolveAsObject(objectType);

            if (result == null)
                result = ResolveAsFactory(objectType);

            if (result == null && ParentContainer!=null)
                result = ParentContainer.ResolveOptional(objectType);

            return result;
        }

        public object Resolve(Type objectType)
        {
            var result = ResolveOptional(objectType);
            if (result != null)
                return result;

            throw new Exception("Can't resolve service:" + objectType);
        }

        public System.Collections.IEnumerable ResolveMany(Type objectType)
        {
            var result = ResolveOptional(objectType);

            if (result == null)
            {
                // Unknown keys give an empty sequence, not an exception.
                return Enumerable.Empty<Object>();
            }

            // Lists from RegisterManyInstances come back as the live list itself, and any other
            // single result is wrapped in a one-element array.
            var list = result as IList<object>;

            if (list == null)
            {
                return new object[]{ result};
            }

            return list;
        }

        private object ResolveAsObject(Type objectType)
        {
            object result = null;
            objects.TryGetValue(objectType, out result);
            return result;
        }

        private object ResolveAsFactory(Type objectType)
        {
            Func<object> factory;
            if (factories.TryGetValue(objectType, out factory))
            {
                return factory();
            }
            return null;
        }

        public object Resolve(System.Type interfaceType, object key)
        {
            return ResolveDispatcher(interfaceType).Resolve(key);
        }

        private IDispatchProvider ResolveDispatcher(System.Type interfaceType)
        {
            IDispatchProvider provider = null;

            // Only a parent that is a Container is searched; any other IContainer parent leads to
            // the throw below. A missing provider throws at the top-most Container in the chain.
            if (!dispatchProviders.TryGetValue(interfaceType, out provider))
            {
                var parentContainer = this.ParentContainer as Container;
                if (parentContainer != null)
                {
                    var parentProvider = parentContainer.ResolveDispatcher(interfaceType);
                    if (parentProvider != null)
                    {
                        // The copy has the parent's provider type and inheritance flag but is
                        // built on this container and local metadata. CreateProvider caches it, so
                        // later calls find it directly.
                        provider = CreateProvider(
                            parentProvider.InterfaceType,
                            parentProvider.SupportInheritance,
                            parentProvider.GetType()
                            );
                    }
                }
            }
            if (provider == null)
                throw new Exception("Can't resolve");

            return provider;
        }

        private DispatchMetadata GetMetadata(Type interfaceType)
        {
            // The factory asks the parent for its metadata for the same interface first, which
            // creates the parent's entry if needed, so implementations registered higher up stay
            // reachable through the chain.
            return metadata.GetOrCreate(interfaceType, t => 
            {
                var container = this.ParentContainer as Container;
                var parentMetadata =
                    container!=null
                    ?container.GetMetadata(interfaceType)
                    :null;
                
                return new DispatchMetadata(parentMetadata);
            });
        }

        private IDispatchProvider CreateProvider(System.Type interfaceType, bool supportInheritance, Type providerType)
        {
            var metadata = GetMetadata(interfaceType);

            // The provider type must have a constructor taking the container, the metadata and the
            // inheritance flag in this order.
            var provider =
                Activator.CreateInstance(
                    providerType,
                    this,
                    metadata,
                    supportInheritance
                    ) as IDispatchProvider;

            // Registering the same interface twice in one container throws here.
            dispatchProviders.Add(interfaceType, provider);

            return provider;
        }

        public void RegisterStatefulInterface(Type keyType, Type interfaceType, bool supportInheritance)
        {
            var genericType = typeof(StatefulDispatchProvider<,>);
            // For example, keyType string and interfaceType IFoo give
            // StatefulDispatchProvider<string, IFoo>.
            var providerType = genericType.MakeGenericType(keyType, interfaceType);
            CreateProvider(interfaceType, supportInheritance, providerType);
        }

        public void RegisterStatelessInterface(Type keyType, Type interfaceType, Type implementationIntefaceType, Type applicatorType, bool supportInheritance)
        {
            var genericType = typeof(StatelessDispatchProvider<,,,>);
            var providerType = genericType.MakeGenericType(keyType, interfaceType, implementationIntefaceType, applicatorType);
            CreateProvider(interfaceType, supportInheritance, providerType);
        }

        public void RegisterStatelessInterface(Type keyType, Type interfaceType, bool supportInheritance)
        {
            var genericType = typeof(DirectStatelessDispatchProvider<,>);
            var providerType = genericType.MakeGenericType(keyType, interfaceType);
            CreateProvider(interfaceType, supportInheritance, providerType);
        }

        public void RegisterImplementation(Type dispatchType, Type interfaceType, Type implementationType)
        {
            // Metadata is created on demand, so an implementation can be recorded before its
            // interface has a provider.
            GetMetadata(interfaceType).Register(dispatchType, implementationType);
        }

        public void Register(Type type)
        {
            var interfaceAtt = System.Attribute.GetCustomAttribute(type, typeof(DispatchInterfaceAttribute))
                as DispatchInterfaceAttribute;

            if (interfaceAtt != null)
            {
                if (interfaceAtt.IsStateful)
                {
                    RegisterStatefulInterface(interfaceAtt.Key, type, interfaceAtt.SupportInheritance);
                }
                else
                {
                    if (interfaceAtt.ImplementationInterface != null)
                    {
                        RegisterStatelessInterface(
                            interfaceAtt.Key,
                            type,
                            interfaceAtt.ImplementationInterface,
                            interfaceAtt.Applicator,
                            interfaceAtt.SupportInheritance
                            );
                    }
                    else
                    {
                        RegisterStatelessInterface(interfaceAtt.Key, type, interfaceAtt.SupportInheritance);
                    }
                }
            }

            // This check runs whether or not the interface attribute was found, so one type may
            // both declare an interface and implement another.
            var typeAtt = System.Attribute.GetCustomAttribute(type, typeof(TypeDispatchAttribute))
                as TypeDispatchAttribute;

            if (typeAtt!=null)
            {
                RegisterImplementation(typeAtt.DispatchType, typeAtt.InterfaceType, type);
            }
        }

        public void Register(Assembly assembly)
        {
            // A duplicate registration anywhere in the assembly throws partway through and leaves
            // the earlier types registered.
            foreach (var type in assembly.GetTypes())
            {
                Register(type);
            }
        }
    }
}
