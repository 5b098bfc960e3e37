// Stand-in for the host framework (function manager): the base of the menu functions.
using System;
using ArchitectureLayer.Architecture;
using DD.SysDev.Architecture;

namespace DD.FM.Architecture
{
    /// <summary>
    /// A host menu function; Run does what the host menu does: BeforeRun, ExecuteFunction, AfterRun.
    /// </summary>
    public abstract class FunctionService
    {
        /// <summary>
        /// The kernel of the owner device.
        /// </summary>
        protected IKernel kernel;

        private bool executed;

        protected FunctionService(string functionModelId, string serviceId, IArchitectureElement owner)
        {
            FunctionModelId = functionModelId;
            ServiceId = serviceId;
            IDeviceBrick device = owner as IDeviceBrick;
            kernel = device != null ? device.Kernel : null;
        }

        public string FunctionModelId { get; private set; }

        public string ServiceId { get; private set; }

        /// <summary>
        /// Runs the function as the host menu does; AfterRun runs even when the function throws.
        /// </summary>
        public object[] Run(params object[] args)
        {
            executed = false;
            bool started;
            try
            {
                started = BeforeRun(args);
                if (started)
                {
                    executed = ExecuteFunction();
                }
            }
            catch
            {
                AfterRun(true, args);
                throw;
            }
            return AfterRun(!started, args);
        }

        /// <summary>
        /// Prepares the run; false stops it.
        /// </summary>
        public virtual bool BeforeRun(params object[] args)
        {
            return true;
        }

        /// <summary>
        /// The function's work; true when it was done.
        /// </summary>
        protected virtual bool ExecuteFunction()
        {
            return false;
        }

        /// <summary>
        /// Ends the run; the base returns { true } when ExecuteFunction did the work, else { false }.
        /// </summary>
        public virtual object[] AfterRun(bool interrupted, params object[] args)
        {
            return new object[] { !interrupted && executed };
        }
    }
}
