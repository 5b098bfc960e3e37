// Stand-in for the host framework (device layer): the device that owns the menu functions.
using ArchitectureLayer.Architecture;

namespace DD.SysDev.Architecture
{
    /// <summary>
    /// A device registered with the kernel.
    /// </summary>
    public interface IDeviceBrick : IArchitectureElement
    {
        IKernel Kernel { get; }
    }
}
