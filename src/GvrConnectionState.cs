using UnityEngine;
using Gvr.Internal;

/// Contains available connection states.
public enum GvrConnectionState
{
    /// Controller is disconnected.
    Disconnected = 0,
    /// Controller is scanning for devices to connect to.
    Scanning,
    /// Controller is in the process of establishing a connection to a device.
    Connecting,
    /// Controller is connected to a device.
    Connected,
    /// An error has occured while scanning, connecting, or connected to a device.
    Error,
}
