/*
 * Declares queries for the device identifier, GPU, CPU, RAM size and model name.
 */
using System;

namespace PaddleSDK.Analytics
{
    interface IDeviceInfo
    {
        String GetDeviceIdentifier();
        String GetGpuName();
        String GetCpuName();
        int GetRamSize();
        String GetModelName();
    }
}
