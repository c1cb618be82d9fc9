// Stand-in for the GX/GP/GM recorders, which these machines lack: one unit per argument
// answers the library's requests on UDP port 34323 of GXNETCONFIG_ADDRESS (127.0.0.1 when unset).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

using MelviRix.Utility;

namespace MelviRix.GXNetConfig.Stub
{
    public class GXDeviceStub
    {
        public class Unit
        {
            public GXUnitType type;
            public long serialNo;
            public byte[] macAddress;
            public int key;
            public MXCNetConfig netConfig;
        }

        public List<Unit> units = new List<Unit>();
        UdpClient client;

        public static void Main(string[] args)
        {
            new GXDeviceStub(args).Serve();
        }

        public GXDeviceStub(string[] unitTypes)
        {
            for (int i = 0; i < unitTypes.Length; i++)
            {
                // シリアル番号は 9 文字を 7 ビットずつ詰める
                long serialNo = 0;
                foreach (char c in "GXSTUB" + (i + 1).ToString("D3"))
                {
                    serialNo = (serialNo << 7) | c;
                }
                units.Add(new Unit()
                {
                    type = Enum.Parse<GXUnitType>(unitTypes[i]),
                    serialNo = serialNo,
                    macAddress = new byte[] { 0x00, 0x60, 0x64, 0x00, 0x00, (byte)(i + 1) },
                    key = 1001 + i,
                    netConfig = new MXCNetConfig()
                    {
                        size = Marshal.SizeOf(typeof(MXCNetConfig)),
                        address = EndianConvertor.ConvertAddress("192.0.2." + (11 + i)),
                        port = 34323,
                        subMask = EndianConvertor.ConvertAddress("255.255.255.0"),
                        gateway = EndianConvertor.ConvertAddress("192.0.2.1"),
                        host = "gxstub" + (i + 1),
                        dnsNum = Const.SPNUM_DNS,
                        dns = new int[] { (int)EndianConvertor.ConvertAddress("192.0.2.53"), (int)EndianConvertor.ConvertAddress("192.0.2.54") },
                    }
                });
            }
            string address = Environment.GetEnvironmentVariable("GXNETCONFIG_ADDRESS") ?? "127.0.0.1";
            client = new UdpClient(new IPEndPoint(IPAddress.Parse(address), 34323));
        }

        public void Serve()
        {
            while (true)
            {
                IPEndPoint remote = null;
                byte[] req = client.Receive(ref remote);

                MXCPacketHeader header = StructBytesConvertor.BytesToStruct<MXCPacketHeader>(req, 8);
                EndianConvertor.Convert(ref header);

                switch (header.command)
                {
                    case Const.MXCPREQ_Query:
                        Query(header, remote);
                        break;
                    case Const.MXCPREQ_SetNetConfig:
                        SetNetConfig(req, remote);
                        break;
                    case Const.MXCPREQ_Disp7Segments:
                        Disp7Segments(req, remote);
                        break;
                    case Const.MXCPREQ_Release:
                        Release(req, remote);
                        break;
                    default:
                        Console.WriteLine("unknown command " + header.command);
                        break;
                }
            }
        }

        #region request handlers

        private void Query(MXCPacketHeader header, IPEndPoint remote)
        {
            foreach (Unit unit in units)
            {
                MXCAckQueryPacket ack = new MXCAckQueryPacket()
                {
                    size = Marshal.SizeOf(typeof(MXCAckQueryPacket)),
                    header = header,
                    key = unit.key,
                    unitInfo = new MXCUnitInfo()
                    {
                        size = Marshal.SizeOf(typeof(MXCUnitInfo)),
                        type = (int)unit.type,
                        serialNo = unit.serialNo,
                        macAddress = unit.macAddress,
                    },
                    netConfig = CopyNetConfig(unit.netConfig),
                    connectInfo = new MXCConnectInfo()
                    {
                        size = Marshal.SizeOf(typeof(MXCConnectInfo)),
                        software = 0x01020300, // R1.02.03
                    },
                };
                EndianConvertor.Convert(ref ack);
                Send(StructBytesConvertor.StructToBytes(ack), remote);
            }
            Console.WriteLine("Query: " + units.Count + " units answered");
        }

        private void SetNetConfig(byte[] buf, IPEndPoint remote)
        {
            MXCReqNetConfigPacket req = StructBytesConvertor.BytesToStruct<MXCReqNetConfigPacket>(buf, 0);
            EndianConvertor.Convert(ref req);
            Unit unit = FindUnit("SetNetConfig", req.serialNo, req.macAddress);
            if (unit == null)
            {
                return;
            }

            MXCAckNetConfigPacket ack = new MXCAckNetConfigPacket()
            {
                size = Marshal.SizeOf(typeof(MXCAckNetConfigPacket)),
                header = req.header,
                error = (req.key == unit.key) ? 0 : 1,
                serialNo = unit.serialNo,
                macAddress = unit.macAddress,
            };
            if (ack.error == 0)
            {
                unit.netConfig = req.netConfig;
            }
            ack.netConfig = CopyNetConfig(unit.netConfig);
            Console.WriteLine("SetNetConfig " + GXDefineHelper.MakeSerialNoString(unit.serialNo) + ": error " + ack.error
                              + ", address " + EndianConvertor.ConvertAddress(unit.netConfig.address));
            EndianConvertor.Convert(ref ack);
            Send(StructBytesConvertor.StructToBytes(ack), remote);
        }

        private void Disp7Segments(byte[] buf, IPEndPoint remote)
        {
            MXCReq7SegmentsPacket req = StructBytesConvertor.BytesToStruct<MXCReq7SegmentsPacket>(buf, 0);
            EndianConvertor.Convert(ref req);
            Unit unit = FindUnit("Disp7Segments", req.serialNo, req.macAddress);
            if (unit == null)
            {
                return;
            }

            MXCAck7SegmentsPacket ack = new MXCAck7SegmentsPacket()
            {
                size = Marshal.SizeOf(typeof(MXCAck7SegmentsPacket)),
                header = req.header,
                serialNo = unit.serialNo,
                macAddress = unit.macAddress,
                pad01 = new byte[Const.SPNUM_Segments],
                segments = req.segments,
                pad02 = new byte[Const.SPNUM_Segments],
            };
            Console.WriteLine("Disp7Segments " + GXDefineHelper.MakeSerialNoString(unit.serialNo) + ": "
                              + req.segments[0].ToString("x2") + " " + req.segments[1].ToString("x2"));
            EndianConvertor.Convert(ref ack);
            Send(StructBytesConvertor.StructToBytes(ack), remote);
        }

        private void Release(byte[] buf, IPEndPoint remote)
        {
            MXCReqReleasePacket req = StructBytesConvertor.BytesToStruct<MXCReqReleasePacket>(buf, 0);
            EndianConvertor.Convert(ref req);
            Unit unit = FindUnit("Release", req.serialNo, req.macAddress);
            if (unit == null)
            {
                return;
            }

            MXCAckReleasePacket ack = new MXCAckReleasePacket()
            {
                size = Marshal.SizeOf(typeof(MXCAckReleasePacket)),
                header = req.header,
                error = (req.key == unit.key) ? 0 : 1,
                serialNo = unit.serialNo,
                macAddress = unit.macAddress,
                pad02 = new byte[Const.SPNUM_Segments],
            };
            Console.WriteLine("Release " + GXDefineHelper.MakeSerialNoString(unit.serialNo) + ": error " + ack.error);
            EndianConvertor.Convert(ref ack);
            Send(StructBytesConvertor.StructToBytes(ack), remote);
        }

        #endregion

        #region internal functions

        private Unit FindUnit(string command, long serialNo, byte[] macAddress)
        {
            Unit unit = units.Find(u => u.serialNo == serialNo && u.macAddress.SequenceEqual(macAddress));
            if (unit == null)
            {
                Console.WriteLine(command + " " + GXDefineHelper.MakeSerialNoString(serialNo) + ": no such unit");
            }
            return unit;
        }

        // EndianConvertor は dns 配列をその場で変換するので、送信用には複製を渡す
        private MXCNetConfig CopyNetConfig(MXCNetConfig netConfig)
        {
            netConfig.dns = (int[])netConfig.dns.Clone();
            return netConfig;
        }

        private void Send(byte[] buf, IPEndPoint remote)
        {
            client.Send(buf, buf.Length, remote);
        }

        #endregion
    }
}
