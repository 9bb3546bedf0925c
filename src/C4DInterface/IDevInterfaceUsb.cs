using System.Collections.Generic;

namespace C4DInterface
{
    /// <summary>
    /// Adds USB-only calls. SetUpC4DDevices returns its results as pairs of integers.
    /// </summary>
    public interface IDevInterfaceUsb : IDevInterface
    {
        // Will set all fp interfaces to the specified current setting state
        void SetDeviceToCurrentSettingState(int channel, bool sampling);

        List<KeyValuePair<int, int>> SetUpC4DDevices();
    }
}
