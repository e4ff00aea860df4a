/*
 * Tracks whether the 360 SDK is active. The flag is on only when not a Unity version and the SDK
 * is requested. Each assignment raises On360SDKStateChangeEvent, but the constructor's assignment
 * fires before anyone can subscribe.
 */
using UnityEngine;
using System;

public class SDK4360 : I360SDK {
    public SDK4360(bool _isUnityVersion, bool _active360SDK) {
        Active360SDK = !_isUnityVersion && _active360SDK;
    }

    private bool active360SDK;
    public bool Active360SDK {
        get {
            return active360SDK;
        }
        private set {
            active360SDK = value;
            if (On360SDKStateChangeEvent != null) {
                On360SDKStateChangeEvent(value);
            }
        }
    }
    public event Action<bool> On360SDKStateChangeEvent;
}
