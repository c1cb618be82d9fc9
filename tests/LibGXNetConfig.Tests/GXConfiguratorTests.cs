using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelviRix.GXNetConfig.Stub;
using Xunit;

namespace MelviRix.GXNetConfig.Tests
{
    // 34323 番ポートを共有するので、recorder のテストはこのクラスにまとめて順に走らせる
    public class GXConfiguratorTests
    {
        static readonly GXDeviceStub stub = StartStub();
        GXConfigurator configurator = new GXConfigurator();

        static GXDeviceStub StartStub()
        {
            Environment.SetEnvironmentVariable("GXNETCONFIG_ADDRESS", "127.0.0.1");
            GXDeviceStub stub = new GXDeviceStub(new string[] { "GX20", "GP10", "7" });
            new Thread(stub.Serve) { IsBackground = true }.Start();
            return stub;
        }

        [Fact]
        public void SearchReturnsKnownUnitTypesOnly()
        {
            Assert.True(configurator.SearchOnlineDevices(out List<GXDeviceInfo> devices));
            Assert.Equal(new[] { GXUnitType.GX20, GXUnitType.GP10 }, devices.Select(d => d.unit.type));
            for (int i = 0; i < devices.Count; i++)
            {
                Assert.Equal(stub.units[i].serialNo, devices[i].unit.serialNo);
                Assert.Equal(stub.units[i].macAddress, devices[i].unit.macAddress);
                Assert.Equal(stub.units[i].key, devices[i].key);
                Assert.Equal(stub.units[i].netConfig.address, devices[i].netConfig.address);
            }
        }

        [Fact]
        public void ConfigureNeedsTheUnitsKey()
        {
            configurator.SearchOnlineDevices(out List<GXDeviceInfo> devices);
            GXDeviceInfo dev = devices[1];
            GXNetConfig config = dev.netConfig;
            config.address = EndianConvertor.ConvertAddress("192.0.2.20");

            Assert.False(configurator.ConfigDevice(dev.key + 1, dev.unit.serialNo, dev.unit.macAddress, config, out GXNetConfig configed));
            Assert.True(configurator.ConfigDevice(dev.key, dev.unit.serialNo, dev.unit.macAddress, config, out configed));
            Assert.Equal(config.address, configed.address);

            configurator.SearchOnlineDevices(out devices);
            Assert.Equal(config.address, devices[1].netConfig.address);
        }

        [Fact]
        public void IdentifyNeedsAnExistingUnit()
        {
            GXDeviceStub.Unit unit = stub.units[0];
            Assert.True(configurator.IdentifyDevicce(unit.serialNo, unit.macAddress));
            Assert.False(configurator.IdentifyDevicce(unit.serialNo + 1, unit.macAddress));
        }

        [Fact]
        public void ReleaseNeedsTheUnitsKey()
        {
            GXDeviceStub.Unit unit = stub.units[0];
            Assert.True(configurator.ReleaseDevice(unit.key, unit.serialNo, unit.macAddress));
            Assert.False(configurator.ReleaseDevice(unit.key + 1, unit.serialNo, unit.macAddress));
        }
    }
}
