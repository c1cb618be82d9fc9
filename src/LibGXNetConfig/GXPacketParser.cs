/*
 * Turns received datagrams into reply structs. It checks that the buffer is at least the marshaled
 * size of the target struct, reads the struct from offset 0 with StructBytesConvertor, then swaps
 * its integers to host order. A false result leaves the ref argument as the caller passed it.
 */
using System;
using System.Text;
using MelviRix.Utility;

namespace MelviRix.GXNetConfig
{
    class GXPacketParser
    {
        #region interface functions

        public bool ParseAckQueryPacket(byte[] ack, ref MXCAckQueryPacket queryPacket)
        {
            if (!HasStructLength<MXCAckQueryPacket>(ack))
            {
                return false;
            }
            queryPacket = MelviRix.Utility.StructBytesConvertor.BytesToStruct<MXCAckQueryPacket>(ack, 0);

            EndianConvertor.Convert(ref queryPacket);
            return true;
        }

        public bool ParseAckNetConfigPacket(byte[] ack, ref MXCAckNetConfigPacket configPacket)
        {
            if (!HasStructLength<MXCAckNetConfigPacket>(ack))
            {
                return false;
            }
            configPacket = MelviRix.Utility.StructBytesConvertor.BytesToStruct<MXCAckNetConfigPacket>(ack, 0);
            EndianConvertor.Convert(ref configPacket);
            return true;
        }

        public bool ParseAck7SegmentsPacket(byte[] ack, ref MXCAck7SegmentsPacket segments7Packet)
        {
            if (!HasStructLength<MXCAck7SegmentsPacket>(ack))
            {
                return false;
            }
            segments7Packet = MelviRix.Utility.StructBytesConvertor.BytesToStruct<MXCAck7SegmentsPacket>(ack, 0);
            EndianConvertor.Convert(ref segments7Packet);
            return true;
        }

        public bool ParseAckReleasePacket(byte[] ack, ref MXCAckReleasePacket releasePacket)
        {
            if (!HasStructLength<MXCAckReleasePacket>(ack))
            {
                return false;
            }
            releasePacket = MelviRix.Utility.StructBytesConvertor.BytesToStruct<MXCAckReleasePacket>(ack, 0);
            EndianConvertor.Convert( ref releasePacket );
            return true;
        }

        #endregion

        #region internal functions

        /// <summary>
        /// Accepts any non-null buffer of at least Marshal.SizeOf(T) bytes, including longer
        /// datagrams. A null or shorter buffer returns false before any read.
        /// </summary>
        private static bool HasStructLength<T>(byte[] ack)
        {
            return ack != null && ack.Length >= System.Runtime.InteropServices.Marshal.SizeOf(typeof(T));
        }

        #endregion
    }
}
