/*
 * Builds the byte payload for each request. It fills the fixed size, padding and header fields,
 * converts the struct to wire byte order with EndianConvertor, and serializes it with
 * StructBytesConvertor. Requests arrive by value, so assignments made here do not reach the
 * caller's struct.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using MelviRix.Utility;

namespace MelviRix.GXNetConfig
{
    class GXPacketMaker
    {
        #region interface functions

        public byte[] MakeQueryPacket()
        {
            MXCReqQueryPacket queryPacket = new MXCReqQueryPacket();

            queryPacket.size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(MXCReqQueryPacket));

            MakePacketHeader( Const.MXCPREQ_Query, ref queryPacket.header);
            
            // Runs after the header is built with check at 0 and before the byte swap, so the
            // CRC16 routine sees host-order fields; the other requests send check as 0.
            CRC16.CalcCrc<MXCReqQueryPacket>( queryPacket, ref queryPacket.header.check );

            EndianConvertor.Convert(ref queryPacket);

            return MelviRix.Utility.StructBytesConvertor.StructToBytes<MXCReqQueryPacket>(queryPacket);
        }

        public byte[] MakeNetConfigPacket(MXCReqNetConfigPacket reqNetConfig)
        {
            // size comes from the marshaled layout, so any size the caller supplied is
            // overwritten.
            reqNetConfig.size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(MXCReqNetConfigPacket));
            reqNetConfig.pad00 = 0;
            MakePacketHeader(Const.MXCPREQ_SetNetConfig, ref reqNetConfig.header);

            reqNetConfig.pad01 = 0;
            reqNetConfig.pad02 = 0;

            EndianConvertor.Convert(ref reqNetConfig);

            return MelviRix.Utility.StructBytesConvertor.StructToBytes<MXCReqNetConfigPacket>(reqNetConfig);
        }

        public byte[] Make7SegmengsPacket(MXCReq7SegmentsPacket req7Segment)
        {
            req7Segment.size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(MXCReq7SegmentsPacket));
            req7Segment.pad00 = 0;
            MakePacketHeader(Const.MXCPREQ_Disp7Segments, ref req7Segment.header);

            // The padding arrays are created at their SizeConst lengths so the fixed-size slots
            // have data to marshal. dispType and dispTime are fixed here and overwrite any values
            // the caller set.
            req7Segment.pad01 = new byte[Const.SPNUM_Segments];
            req7Segment.dispType = 0x1;
            req7Segment.dispTime = 400;
            req7Segment.pad02 = new byte[Const.SPNUM_MacAddress];
            EndianConvertor.Convert(ref req7Segment);

            return MelviRix.Utility.StructBytesConvertor.StructToBytes<MXCReq7SegmentsPacket>(req7Segment);
        }

        public byte[] MakeReleasePacket(MXCReqReleasePacket releasePacket)
        {
            releasePacket.size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(MXCReqReleasePacket));
            releasePacket.pad00 = 0;
            MakePacketHeader( Const.MXCPREQ_Release, ref releasePacket.header);

            releasePacket.pad01 = 0;
            releasePacket.pad02 = new byte[Const.SIZEOFINT16];
            EndianConvertor.Convert(ref releasePacket);

            return MelviRix.Utility.StructBytesConvertor.StructToBytes<MXCReqReleasePacket>(releasePacket);
        }

        #endregion

        #region internal functions

        /// <summary>
        /// Fills the four-int header. check starts at 0, and every request except the query sends
        /// it that way.
        /// </summary>
        private void MakePacketHeader(int command, ref MXCPacketHeader header)
        {
            header.size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(MXCPacketHeader));
            header.version = 0x01010100; // R1.01.01
            header.command = command;
            header.check = 0;
        }

        
        #endregion
    }
}
