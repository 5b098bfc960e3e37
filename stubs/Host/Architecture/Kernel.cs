// Stand-in for the host framework (architecture layer): the kernel, its elements provider and services manager.
using System;
using System.Collections.Generic;
using GUILibraryInterfaces.DialogBox;
using KernelInterfaces.Architecture;

namespace ArchitectureLayer.Architecture
{
    /// <summary>
    /// An element of the host architecture (a brick, a device, a function owner).
    /// </summary>
    public interface IArchitectureElement
    {
        string Name { get; }
    }

    /// <summary>
    /// The host kernel handed to the panel, widgets and functions.
    /// </summary>
    public interface IKernel
    {
        UserLevel UserLevel { get; }

        string DomainId { get; }

        ElementsProvider ElementsProvider { get; }

        ServicesManager ServicesManager { get; }

        /// <summary>
        /// A new dialog panel of the kind registered under the name; null when none is registered.
        /// </summary>
        PSDialogBoxGeneric CreateDialogPanel(string name);

        /// <summary>
        /// Asks the host to show a help topic.
        /// </summary>
        void ShowHelp(string helpId);
    }

    /// <summary>
    /// Keeps the elements registered with the kernel and hands them out by type.
    /// </summary>
    public class ElementsProvider
    {
        private readonly List<object> elements = new List<object>();

        public void Register(object element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            elements.Add(element);
        }

        /// <summary>
        /// The registered elements of type T, in the order they were registered.
        /// </summary>
        public IList<T> GetElements<T>()
        {
            List<T> found = new List<T>();
            foreach (object element in elements)
            {
                if (element is T)
                {
                    found.Add((T)element);
                }
            }
            return found;
        }
    }

    /// <summary>
    /// Runs the internal services the host registered by name.
    /// </summary>
    public class ServicesManager
    {
        private readonly Dictionary<string, Action<string, string>> services = new Dictionary<string, Action<string, string>>();

        public void RegisterInternalService(string name, Action<string, string> service)
        {
            services[name] = service;
        }

        /// <summary>
        /// Runs the service registered under the name; a name nothing is registered under does nothing.
        /// </summary>
        public void ExecuteInternalService(string name, string arg1, string arg2)
        {
            Action<string, string> service;
            if (services.TryGetValue(name, out service))
            {
                service(arg1, arg2);
            }
        }
    }

    /// <summary>
    /// The host kernel: user level, domain, registered elements, services and dialog panels.
    /// </summary>
    public class Kernel : IKernel
    {
        private readonly ElementsProvider elementsProvider = new ElementsProvider();
        private readonly ServicesManager servicesManager = new ServicesManager();
        private readonly Dictionary<string, Func<PSDialogBoxGeneric>> dialogPanels = new Dictionary<string, Func<PSDialogBoxGeneric>>();

        public Kernel()
        {
            UserLevel = UserLevel.Operator;
            DomainId = "System";
        }

        /// <summary>
        /// Raised with the help id when a panel asks for a help topic.
        /// </summary>
        public event Action<string> HelpRequested;

        public UserLevel UserLevel { get; set; }

        public string DomainId { get; set; }

        public ElementsProvider ElementsProvider
        {
            get { return elementsProvider; }
        }

        public ServicesManager ServicesManager
        {
            get { return servicesManager; }
        }

        public void RegisterDialogPanel(string name, Func<PSDialogBoxGeneric> factory)
        {
            dialogPanels[name] = factory;
        }

        public PSDialogBoxGeneric CreateDialogPanel(string name)
        {
            Func<PSDialogBoxGeneric> factory;
            if (name != null && dialogPanels.TryGetValue(name, out factory))
            {
                return factory();
            }
            return null;
        }

        public void ShowHelp(string helpId)
        {
            Action<string> handler = HelpRequested;
            if (handler != null)
            {
                handler(helpId);
            }
        }
    }
}
