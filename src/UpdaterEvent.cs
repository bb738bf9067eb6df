/*
 * Two EventArgs carriers: UpdaterEvent wraps one eEvent value and ProgressEvent one float
 * percentage, each read back through Get().
 */
using System;
using DeviceUpdater.DeviceDLL;

namespace DeviceUpdater
{
    public class UpdaterEvent : EventArgs
    {
        private eEvent evt;

        public UpdaterEvent(eEvent evt)
        {
            this.evt = evt;
        }

        public eEvent Get()
        {
            return evt;
        }
    }

    public class ProgressEvent : EventArgs
    {
        private float fPercent;

        public ProgressEvent(float fPercent)
        {
            this.fPercent = fPercent;
        }

        public float Get()
        {
            return fPercent;
        }
    }
}
