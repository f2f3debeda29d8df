// Stand-in for LibUsbDotNet's USB device notifier, which is not served here. No USB devices
// are watched: the notifier opens and never reports an arrival or removal.
using System;

namespace LibUsbDotNet
{
    /// <summary>Holds the root namespace that callers import.</summary>
    internal static class UsbStandIn
    {
    }
}

namespace LibUsbDotNet.DeviceNotify.Info
{
    public interface IUsbDeviceNotifyInfo
    {
        string SerialNumber { get; }
    }
}

namespace LibUsbDotNet.DeviceNotify
{
    using LibUsbDotNet.DeviceNotify.Info;

    /// <summary>Windows device-broadcast event codes.</summary>
    public enum EventType
    {
        DeviceArrival = 0x8000,
        DeviceRemoveComplete = 0x8004,
    }

    public class DeviceNotifyEventArgs : EventArgs
    {
        public IUsbDeviceNotifyInfo Device { get; protected set; }
        public EventType EventType { get; protected set; }
    }

    public interface IDeviceNotifier
    {
        event EventHandler<DeviceNotifyEventArgs> OnDeviceNotify;
    }

    public static class DeviceNotifier
    {
        public static IDeviceNotifier OpenDeviceNotifier()
        {
            return new SilentNotifier();
        }

        private class SilentNotifier : IDeviceNotifier
        {
            public event EventHandler<DeviceNotifyEventArgs> OnDeviceNotify;
        }
    }
}
