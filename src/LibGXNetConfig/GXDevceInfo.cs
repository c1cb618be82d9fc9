/*
 * Declares the public types that callers receive and pass in: the known unit types, the option
 * flags, and structs that mirror the marshaled packets without their size and padding fields.
 */
using System;


namespace MelviRix.GXNetConfig
{
    /// <summary>
    /// Unit type codes. GXConfigurator.isValidDevice accepts a searched device only when its type
    /// equals one of these values, so adding a member admits that type.
    /// </summary>
    public enum GXUnitType
    {
        GX10        = 0x1000000,
        GX20        = 0x2000000,
        GP10        = 0x3000000,
        GP20        = 0x4000000,
        GX20_2      = 0x5000000,
        GP20_2      = 0x6000000,
        GM10_1      = 0x10000000,
        GM10_2      = 0x20000000,
    }

    /// <summary>
    /// Bit flags combined with OR. M1 spans two bits, and MakeOptionString requires both of them.
    /// </summary>
    public enum GXUnitOptoin : uint
    {
        C2       = 0x00000001,
        C3       = 0x00000002,
        D5       = 0x00000004,
        FAIL     = 0x00000008,
        M1       = 0x00000030,
        MC1      = 0x00000040,
        P1       = 0x00000080,
        UH       = 0x00000100,
        AS1      = 0x00000400,
        E1       = 0x00001000,
        E2       = 0x00002000,
        CD       = 0x00004000,
        LG       = 0x00008000,
        C8       = 0x00010000,
        AH       = 0x00020000,
        BT       = 0x00040000,
        E3       = 0x00080000,
        E4       = 0x00100000,
    }

    public struct GXUnitInfo {
        public GXUnitType type;
        public GXUnitOptoin option;
        public int style;
        public Int64 serialNo;
        public byte[] macAddress;
    };

    public struct GXNetConfig {
        /// <summary>
        /// The address fields hold IPv4 addresses with the first octet in the high byte, the form
        /// that EndianConvertor.ConvertAddress reads and writes.
        /// </summary>
        public UInt32 address;
        public UInt32 port;
        public UInt32 subMask;
        public UInt32 gateway;
        public string host;
        public int autoIP;
        public int autoDNS;
        public int registration;
        public string domain;
        public int dnsNum;
        public int[] dns;
        public int domainsuffixNum;
        public string domainsuffix01;
        public string domainsuffix02;
    };

    public struct GXConnectInfo {
        public int software;
        public int address;
        public string host;
    };

    public struct GXDeviceInfo {
        public int key;
        public GXUnitInfo unit;
        public GXNetConfig netConfig;
        public GXConnectInfo connInfo;
    };

}
