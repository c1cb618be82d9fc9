/*
 * Offers the public operations of searching, configuring, identifying and releasing devices on top
 * of GXComm, and sets a receive timeout for each operation before calling it. It converts between
 * the public GX structs and the marshaled MXC packet structs, so callers never handle wire
 * layouts. It copies the MAC and DNS arrays out of received packets. A search drops replies whose
 * unit type is not a declared GXUnitType.
 */
using System;
using System.Collections.Generic;
using System.Threading;


namespace MelviRix.GXNetConfig
{
    public class GXConfigurator
    {
        GXComm gmComm = null;

        public GXConfigurator()
        {
            gmComm = new GXComm();
        }

        public bool SearchOnlineDevices(out List<GXDeviceInfo> devices)
        {
            bool isSuccess = false;

            // Each receive waits up to 3000 ms, and the search ends at the first silent wait, so a
            // network with no devices costs one timeout.
            gmComm.SetTimeout(3000);

            devices = new List<GXDeviceInfo>();
            // Any exception, such as a malformed GXNETCONFIG_ADDRESS, is swallowed and the method
            // returns false. devices may already hold the entries converted before the failure.
            try
            {
                List<MXCAckQueryPacket> packets;
                if (gmComm.GetOnlineDevices(out packets))
                {
                    for (int i = 0; i < packets.Count; i++)
                    {
                        GXDeviceInfo dev = Convert(packets[i]);
                        if(isValidDevice(dev)){
                            devices.Add(dev);
                        }
                    }
                    isSuccess = true;
                }
            }
            catch
            {
            }

            return isSuccess;
        }

        /// <summary>
        /// device.dns must be non-null because Convert copies it. On failure configedDevice is a
        /// default GXNetConfig whose strings and dns are null.
        /// </summary>
        public bool ConfigDevice(int key, long serialNo, byte[] macAddress, GXNetConfig device, out GXNetConfig configedDevice)
        {
            gmComm.SetTimeout(2000);

            MXCReqNetConfigPacket reqNetConfig = new MXCReqNetConfigPacket()
            {
                size        = System.Runtime.InteropServices.Marshal.SizeOf(typeof(MXCReqNetConfigPacket)),
                key         = key,
                serialNo    = serialNo,
                macAddress  = macAddress,
                netConfig   = Convert(device)
            };

            MXCAckNetConfigPacket ackNetConfig = new MXCAckNetConfigPacket();

            bool isSuccess = gmComm.ConfigDevice(reqNetConfig, ref ackNetConfig);
            if (isSuccess)
            {
                configedDevice = Convert(ackNetConfig.netConfig);
                return isSuccess;
            }
            configedDevice = new GXNetConfig();
            return isSuccess;
        }

        public bool IdentifyDevicce(long serialNo, byte[] macAddress)
        {
            gmComm.SetTimeout(500);

            MXCReq7SegmentsPacket req7Segment = new MXCReq7SegmentsPacket()
            {
                serialNo    = serialNo,
                macAddress  = macAddress,
            };

            //　数字表示用 LED　符号のセグメント情報
            List<byte[]> segmentsList = new List<byte[]>();
            segmentsList.Add( new byte[] { 0x00, 0x40 } );
            segmentsList.Add( new byte[] { 0x40, 0x40 } );
            segmentsList.Add( new byte[] { 0x40, 0x39 } );
            segmentsList.Add( new byte[] { 0x39, 0x77 } );
            segmentsList.Add( new byte[] { 0x77, 0x38 } );
            segmentsList.Add( new byte[] { 0x38, 0x38 } );
            segmentsList.Add( new byte[] { 0x38, 0x40 } );
            segmentsList.Add( new byte[] { 0x40, 0x40 } );
            segmentsList.Add( new byte[] { 0x40, 0x00 } );

            // Each frame waits up to 500 ms for an answer and then pauses 256 ms, so the nine
            // frames take from about 2.3 s (9 × 256 ms) to about 6.8 s (9 × 756 ms).
            int waitTime = 256;
            int receiveCount = 0;

            MXCAck7SegmentsPacket ackAck7Segment = new MXCAck7SegmentsPacket();

            // Sends the frames in list order, reusing one request struct and changing only
            // segments each time.
            for (int i = 0; i < segmentsList.Count; i++ )
            {
                req7Segment.segments = segmentsList[i];
                bool isSuccess = gmComm.IdentifyDevicce(req7Segment, ref ackAck7Segment);
                if (isSuccess)
                {
                    receiveCount++;
                    Console.WriteLine(segmentsList[i][0].ToString() + "\t" + segmentsList[i][1].ToString());
                }

                Thread.Sleep(waitTime);
            }

            // True only when at least three of the nine frames were answered; two answers give
            // false.
            return receiveCount > 2;
        }

        /// <summary>
        /// Succeeds only when a reply arrives within 2000 ms, parses and reports error 0.
        /// </summary>
        public bool ReleaseDevice(int key, long serialNo, byte[] macAddress)
        {
            gmComm.SetTimeout(2000);
            MXCReqReleasePacket reqRelease = new MXCReqReleasePacket()
            {
                key = key,
                serialNo = serialNo,
                macAddress = macAddress,
            };

            MXCAckReleasePacket ackRelease = new MXCAckReleasePacket();

            return gmComm.ReleaseDevice(reqRelease, ref ackRelease);
        }



        #region internal functions

        /// <summary>
        /// Casts the raw type and option integers straight to the enums, so unknown values survive
        /// here and are filtered later by isValidDevice. The MAC address is deep-copied.
        /// </summary>
        private GXDeviceInfo Convert(MXCAckQueryPacket packet)
        {
            return new GXDeviceInfo()
            {
                key      = packet.key,
                unit     = new GXUnitInfo()
                {
                    type     = (GXUnitType) packet.unitInfo.type,
                    option   = (GXUnitOptoin) packet.unitInfo.option,
                    style    = packet.unitInfo.style,
                    serialNo = packet.unitInfo.serialNo,
                    macAddress = CopyArray(packet.unitInfo.macAddress)
                },
                netConfig = Convert(packet.netConfig),
                connInfo  = new GXConnectInfo()
                {
                    software = packet.connectInfo.software,
                    address  = packet.connectInfo.address,
                    host     = packet.connectInfo.host,
                }
            };
        }

        /// <summary>
        /// Compares the unit type with every declared GXUnitType value: 0x1000000 matches GX10 and
        /// passes, while 0 or 0x7000000 matches nothing and the device is dropped.
        /// </summary>
        private bool isValidDevice(GXDeviceInfo dev)
        {
            bool ret = false;
            Array utList = Enum.GetValues(typeof(GXUnitType));
            foreach( int ut in utList)
            {
                ret = ( ut == (int)dev.unit.type);
                if (ret) break;
            }
            return ret;
        }

        /// <summary>
        /// Drops the size and padding fields and copies dns, so the result does not share that
        /// array with the packet.
        /// </summary>
        private GXNetConfig Convert(MXCNetConfig src)
        {
            return new GXNetConfig()
            {
                address = src.address,
                port = src.port,
                subMask = src.subMask,
                gateway = src.gateway,
                host = src.host,
                autoIP = src.autoIP,
                autoDNS = src.autoDNS,
                registration = src.registration,
                domain = src.domain,
                dnsNum = src.dnsNum,
                dns = CopyArray(src.dns),
                domainsuffixNum = src.domainsuffixNum,
                domainsuffix01 = src.domainsuffix01,
                domainsuffix02 = src.domainsuffix02,
            };
        }

        /// <summary>
        /// Sets size to the marshaled struct size and zeroes both pads, which fills in the fields
        /// that GXNetConfig does not carry.
        /// </summary>
        private MXCNetConfig Convert(GXNetConfig src)
        {
            return new MXCNetConfig()
            {
                size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(MXCNetConfig)),
                address = src.address,
                port = src.port,
                subMask = src.subMask,
                gateway = src.gateway,
                pad00 = 0,
                host = src.host,
                autoIP = src.autoIP,
                autoDNS = src.autoDNS,
                registration = src.registration,
                pad01 = 0,
                domain = src.domain,
                dnsNum = src.dnsNum,
                dns = CopyArray(src.dns),
                domainsuffixNum = src.domainsuffixNum,
                domainsuffix01 = src.domainsuffix01,
                domainsuffix02 = src.domainsuffix02,
            };
        }

        /// <summary>
        /// Copies element by element; a null source throws NullReferenceException.
        /// </summary>
        private byte[] CopyArray(byte[] src)
        {
            byte[] dst = new byte[src.Length];
            for (int i = 0; i < src.Length; i++)
            {
                dst[i] = src[i];
            }
            return dst;
        }

        private int[] CopyArray(int[] src)
        {
            int[] dst = new int[src.Length];
            for (int i = 0; i < src.Length; i++)
            {
                dst[i] = src[i];
            }
            return dst;
        }

        #endregion
    }
}
