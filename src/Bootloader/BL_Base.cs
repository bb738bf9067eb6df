namespace DeviceUpdater.Bootloader
{
    /// <summary>
    /// Base for loader back ends; each one shares the state handler used for progress and events,
    /// and the device that supplies the firmware lines.
    /// </summary>
    abstract class BL_Base
    {
        protected StateHandler stateHandler;
        protected DeviceDLL.DLL_Interface device;

        public BL_Base(ref StateHandler stateHandler, ref DeviceDLL.DLL_Interface device)
        {
            this.stateHandler = stateHandler;
            this.device = device;
        }

        /// <summary>
        /// Init opens the loader connection and returns whether it is connected; Update runs the
        /// whole flash sequence.
        /// </summary>
        public abstract bool Init();
        public abstract void Free();
        public abstract bool IsConnected();
        public abstract bool Update();
        public abstract void Reset();

        public abstract string VID
        {
            get;
            set;
        }

        public abstract string PID
        {
            get;
            set;
        }
    }
}
