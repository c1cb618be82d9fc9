/*
 * Finds the recorders reachable on the network and prints each one's type, serial number, MAC
 * address, options, software version and address. It then sends an identify request to the first
 * device found. When a command-line argument is given, it is converted into the new address and
 * set on that device's network settings. Those settings are sent together with the device's key,
 * serial and MAC, the success flag and the returned address are printed, and the device is then
 * released.
 */
using System;
using System.Collections.Generic;

namespace MelviRix.GXNetConfig.Example
{
    class Program
    {
        // 使い方: GXNetConfigExample [新しいアドレス]
        static void Main(string[] args)
        {
            GXConfigurator configurator = new GXConfigurator();

            List<GXDeviceInfo> devices;
            configurator.SearchOnlineDevices(out devices);
            // Stops here so that devices[0] below is never read from an empty list.
            if (devices.Count == 0)
            {
                Console.WriteLine("No recorder found.");
                return;
            }

            foreach (GXDeviceInfo dev in devices)
            {
                Console.WriteLine(dev.unit.type
                                  + "  serial " + GXDefineHelper.MakeSerialNoString(dev.unit.serialNo)
                                  + "  MAC " + GXDefineHelper.MakeMACAddressString(dev.unit.macAddress)
                                  + "  options " + GXDefineHelper.MakeOptionString(dev.unit.option)
                                  + "  version " + GXDefineHelper.MakeVersionString(dev.connInfo.software)
                                  + "  address " + EndianConvertor.ConvertAddress(dev.netConfig.address));
            }

            // Only the first device found is identified and configured; the others are only
            // listed.
            GXDeviceInfo first = devices[0];
            Console.WriteLine("Identify: " + configurator.IdentifyDevicce(first.unit.serialNo, first.unit.macAddress));

            if (args.Length > 0)
            {
                // アドレスだけを変え、残りの設定はそのまま
                GXNetConfig config = first.netConfig;
                config.address = EndianConvertor.ConvertAddress(args[0]);

                GXNetConfig configedDevice;
                bool isSuccess = configurator.ConfigDevice(first.key, first.unit.serialNo, first.unit.macAddress, config, out configedDevice);
                Console.WriteLine("Config: " + isSuccess + ", address now " + EndianConvertor.ConvertAddress(configedDevice.address));
                // Release uses the same key, serial number and MAC address that were passed to
                // ConfigDevice.
                Console.WriteLine("Release: " + configurator.ReleaseDevice(first.key, first.unit.serialNo, first.unit.macAddress));
            }
        }
    }
}
