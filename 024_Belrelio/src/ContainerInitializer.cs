/*
 * Acts as a composite type registrar: it keeps a list of ITypeRegister services that starts with
 * the container and passes each Register call to every service in that list. Init first runs the
 * abstract InitServices, where subclasses can add services, and then registers each assembly given
 * to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Belrelio
{
    public abstract class ContainerInitializer : ITypeRegister
    {
        IEnumerable<Assembly> assemblies;
        List<ITypeRegister> typeRegisterServices = new List<ITypeRegister>();

        public ContainerInitializer(Container container, IEnumerable<Assembly> assemblies)
        {
            this.Container = container;
            this.assemblies = assemblies;

            TypeRegisterServices.Add(this.Container);
        }

        public Container Container { get; private set; }

        protected List<ITypeRegister> TypeRegisterServices { get { return typeRegisterServices; } }

        public void Init()
        {
            // Services must be added before the assembly loop, because a service added afterwards
            // never sees those assemblies.
            InitServices();

            //Регистрируем сборки и все типы
            foreach (Assembly assembly in assemblies)
            {
                this.Register(assembly);
            }
        }

        protected abstract void InitServices();

        public void Register(Type type)
        {
            foreach (var service in TypeRegisterServices)
                service.Register(type);
        }

        public void Register(Assembly assembly)
        {
            foreach (var service in TypeRegisterServices)
                service.Register(assembly);
        }
    }
}
