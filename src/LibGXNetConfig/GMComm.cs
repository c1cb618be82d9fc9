/*
 * Runs one request-and-reply exchange with devices over UDP for each operation. GXPacketMaker
 * builds the wire bytes, UDPComm broadcasts them and waits for replies, and GXPacketParser turns
 * the replies back into host-order structs. Each method calls BroadCast, which opens a new socket,
 * then Receive, then Close, so the calls must keep that order.
 */
using System.Collections.Generic;

namespace MelviRix.GXNetConfig
{
    class GXComm
    {
        UDPComm udpComm = null;
        GXPacketMaker packetMaker = new GXPacketMaker();
        GXPacketParser packetParser = new GXPacketParser();

        public GXComm()
        {
            udpComm = new UDPComm();
        }

        /// <summary>
        /// Affects only sockets opened by later calls, because each BroadCast reads the stored
        /// timeout.
        /// </summary>
        public void SetTimeout(int timeout)
        {
            udpComm.SetTimeout(timeout);
        }

        public bool GetOnlineDevices( out List<MXCAckQueryPacket> devices)
        {
            byte[] buf = packetMaker.MakeQueryPacket();

            devices = new List<MXCAckQueryPacket>();

            udpComm.BroadCast(buf, buf.Length);
            // Reads at most SPNUM_MaxDeviceNum datagrams and stops at the first receive that
            // fails, such as a timeout. A reply too short to parse is skipped but still uses up
            // one of the slots.
            for (int i = 0 ; i < Const.SPNUM_MaxDeviceNum ; i++ ) 
            {
                MXCAckQueryPacket packet = new MXCAckQueryPacket();

                byte[] recv = null;
                if (!udpComm.Receive(out recv))
                {
                    break;
                }

                if (packetParser.ParseAckQueryPacket(recv, ref packet))
                {
                    devices.Add(packet);
                }
            }
            udpComm.Close();
            // Always true; an empty list means no device answered in time.
            return true;
        }

        public bool ConfigDevice(MXCReqNetConfigPacket reqNetConfig, ref MXCAckNetConfigPacket ackNetConfig)
        {
            bool isSuccess = false;
            byte[] buf = packetMaker.MakeNetConfigPacket(reqNetConfig);

            udpComm.BroadCast(buf, buf.Length);
            byte[] recv = null;
            // Only the first datagram is examined; success needs a reply that parses and has an
            // error field of 0.
            if ( udpComm.Receive(out recv) )
            {
                if (packetParser.ParseAckNetConfigPacket(recv, ref ackNetConfig))
                {
                    isSuccess = (ackNetConfig.error == 0);
                }
            }
            udpComm.Close();
            return isSuccess;
        }

        public bool IdentifyDevicce(MXCReq7SegmentsPacket req7Segment, ref MXCAck7SegmentsPacket ack7Segment)
        {
            bool isSuccess = false;
            byte[] buf = packetMaker.Make7SegmengsPacket(req7Segment);

            udpComm.BroadCast(buf, buf.Length);
            byte[] recv = null;
            // Any datagram counts as an answer here. The reply is not parsed, so ack7Segment is
            // left as it was passed in.
            if (udpComm.Receive(out recv))
            {
                isSuccess = true;
            }
            udpComm.Close();
            return isSuccess;
        }

        public bool ReleaseDevice(MXCReqReleasePacket reqRelease, ref MXCAckReleasePacket ackRelease)
        {
            bool isSuccess = false;
            byte[] buf = packetMaker.MakeReleasePacket(reqRelease);

            udpComm.BroadCast(buf, buf.Length);
            byte[] recv = null;
            if (udpComm.Receive(out recv))
            {
                if (packetParser.ParseAckReleasePacket(recv, ref ackRelease))
                {
                    isSuccess = (ackRelease.error == 0);
                }
            }
            udpComm.Close();
            return isSuccess;
        }

    }
}
