/*
 * Defines the marshaled packet layouts exchanged with devices. Each uses sequential layout with
 * 8-byte packing, fixed-size strings and arrays sized by the constants in Const, and explicit pad
 * fields that keep 8-byte fields on 8-byte offsets. Marshal.SizeOf of these structs supplies both
 * the size fields and the minimum reply lengths, so changing a field changes what is sent and what
 * is accepted.
 */
using System;
using System.Runtime.InteropServices;

namespace MelviRix.GXNetConfig
{

    #region "General Structure"

    /// <summary>
    /// Four ints, 16 bytes in all; command holds one of the MXCPREQ codes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MXCPacketHeader
    {
        public int size;
        public int version;
        public int command;
        public int check;
    }

    /// <summary>
    /// 24 bytes: size and pad, then the header at offset 8, the same prefix that every packet
    /// defined here begins with.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MXCReqQueryPacket
    {
        public int size;
        public int pad;
        public MXCPacketHeader header;
    }

    /// <summary>
    /// Strings are fixed slots of SizeConst characters. pad00 and pad01 sit between the integer
    /// groups, and GXConfigurator zeroes them when sending.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MXCNetConfig
    {
        public int size;
        public uint address;
        public uint port;
        public uint subMask;
        public uint gateway;
        public int pad00;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Const.SPNUM_Host)]
        public string host;
        public int autoIP;
        public int autoDNS;
        public int registration;
        public int pad01;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Const.SPNUM_Domain)]
        public string domain;
        public int dnsNum;
        /// <summary>
        /// Marshaled as exactly SPNUM_DNS ints, the same count that EndianConvertor walks.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_DNS)]
        public int[] dns;
        public int domainsuffixNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Const.SPNUM_DomainSuffix)]
        public string domainsuffix01;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Const.SPNUM_DomainSuffix)]
        public string domainsuffix02;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MXCConnectInfo
    {
        public int size;
        public int software;
        public int address;
        public int pad;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Const.SPNUM_Host)]
        public string host;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MXCAckQueryPacket
    {
        public int size;
        public int pad00;
        public MXCPacketHeader header;
        public int key;
        public int pad01;
        public MXCUnitInfo unitInfo;
        public MXCNetConfig  netConfig;
        public MXCConnectInfo connectInfo;
    }

    #endregion


    #region "Net Config Structure"

    /// <summary>
    /// Offsets: key at 24, serialNo at 32, macAddress at 40 to 45, pad02 at 46 and netConfig at 48,
    /// so pad01 and pad02 fill what would otherwise be alignment gaps.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MXCReqNetConfigPacket
    {
        public int size;
        public int pad00;
        public MXCPacketHeader header;
        public int key;
        public int pad01;
        public Int64 serialNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_MacAddress)]
        public byte[] macAddress;
        public Int16 pad02;
        public MXCNetConfig netConfig;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MXCAckNetConfigPacket
    {
        public int size;
        public int pad00;
        public MXCPacketHeader header;
        public int error;
        public int pad01;
        public Int64 serialNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_MacAddress)]
        public byte[] macAddress;
        /// <summary>
        /// A two-character string in the slot where the request has its Int16 pad02, so netConfig
        /// starts at 48 here too; EndianConvertor leaves it unswapped.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = Const.SPNUM_Segments)]
        public string  pad02;
        public MXCNetConfig netConfig;
    }

    #endregion

    #region "7Segments Structure"

    /// <summary>
    /// 56 bytes: serialNo at 24, macAddress at 32, pad01 at 38, dispType at 40, dispTime at 44,
    /// segments at 48 and pad02 at 50 to 55.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MXCReq7SegmentsPacket
    {
        public int size;
        public int pad00;
        public MXCPacketHeader header;
        public Int64 serialNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_MacAddress)]
        public byte[] macAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_Segments)]
        public byte[] pad01;
        public int dispType;
        public int dispTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_Segments)]
        public byte[] segments;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_MacAddress)]
        public byte[] pad02;
    }

    /// <summary>
    /// The fields end at 44, and 8-byte packing with the Int64 rounds Marshal.SizeOf up to 48, the
    /// minimum reply that ParseAck7SegmentsPacket accepts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MXCAck7SegmentsPacket
    {
        public int size;
        public int pad00;
        public MXCPacketHeader header;
        public Int64 serialNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_MacAddress)]
        public byte[] macAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_Segments)]
        public byte[] pad01;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_Segments)]
        public byte[] segments;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_Segments)]
        public byte[] pad02;
    }

    #endregion

    #region "Release Structure"

    /// <summary>
    /// 48 bytes: error at 24, serialNo at 32, macAddress at 40 and pad02 at 46. Only size, header,
    /// error and serialNo are swapped on receipt.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MXCAckReleasePacket
    {
        public int size;
        public int pad00;
        public MXCPacketHeader header;
        public int error;
        public int pad01;
        public Int64 serialNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_MacAddress)]
        public byte[] macAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Const.SPNUM_Segments)]
        public byte[] pad02;
    }
    
    #endregion
}
