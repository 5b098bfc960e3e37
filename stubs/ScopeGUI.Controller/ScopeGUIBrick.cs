// Stand-in for the ScopeGUI library: the brick of the scope GUI, the architecture element the host registers for a
// drive. It creates the scope model and services and the ScopeController, and pushes the model into the panel.
using ArchitectureLayer.Architecture;
using DD.FM.Architecture;
using DD.SysDev.Device;
using ScopeGUI.Architecture.ScopeModel;
using ScopeGUI.Controller;
using ScopeGUI.Services;

namespace ScopeGUI
{
    /// <summary>
    /// The scope GUI of a drive: its services (ServicesManager), the menu functions' manager and the controller.
    /// </summary>
    public class ScopeGUIBrick : IArchitectureElement
    {
        public ScopeGUIBrick(IKernel kernel, Drive drive, IFunctionsProvider functionManager)
        {
            ScopeConfiguration configuration = new ScopeConfiguration(drive);
            ScopeServices services = new ScopeServices(configuration);
            DeviceScopeAttributeMapping attributeMapping = new DeviceScopeAttributeMapping();
            ServicesManager = new ServiceManager();
            ServicesManager.AddService(configuration);
            ServicesManager.AddService(services);
            ServicesManager.AddService(new ScopeParameterManagerService());
            ServicesManager.AddService(attributeMapping);
            FunctionManager = functionManager;
            Name = "ScopeGUI." + drive.Name;
            Controller = new ScopeController(kernel, configuration, services, attributeMapping, functionManager);
        }

        public string Name { get; private set; }

        /// <summary>
        /// The scope services: IScopeConfiguration, IScopeServices, ScopeParameterManagerService, DeviceScopeAttributeMapping.
        /// </summary>
        public ServiceManager ServicesManager { get; private set; }

        public IFunctionsProvider FunctionManager { get; private set; }

        public ScopeController Controller { get; private set; }

        /// <summary>
        /// Pushes the model into the view just attached (Controller.View): every widget gets its presenter and its
        /// data, and the scope state.
        /// </summary>
        public void ReloadScopeHmi()
        {
            Controller.BindView();
        }
    }
}
