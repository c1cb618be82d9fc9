/*
 * Converts packet structs between host byte order and the order used on the wire, and formats IPv4
 * addresses held as 32-bit integers. Each packet overload swaps every integer field in place
 * through ref, and calls the header, unit, network and connection overloads for nested structs.
 * Strings and most byte arrays pass through untouched. A second swap restores the original value,
 * so GXPacketMaker uses the same overloads before sending and GXPacketParser uses them after
 * receiving.
 */
using System;
using System.Text;
using System.Net;

namespace MelviRix.GXNetConfig
{
    public class EndianConvertor
    {
        /// <summary>
        /// Uses IPAddress.HostToNetworkOrder, which reverses the bytes on a little-endian host, so
        /// 0x00000001 becomes 0x01000000, and applying it again gives 0x00000001 back.
        /// </summary>
        public static int Convert( int value )
        {
            return IPAddress.HostToNetworkOrder( value );
        }

        /// <summary>
        /// Reverses the four bytes from BitConverter.GetBytes through the private array overload,
        /// whatever the host order; for example 0x0A000001 becomes 0x0100000A.
        /// </summary>
        public static UInt32 Convert( UInt32 value )
        {
            return  System.BitConverter.ToUInt32(
                Convert( System.BitConverter.GetBytes( value ) ), 0 );

        }

        /// <summary>
        /// Applies the same eight-byte reversal to Int64 fields such as serialNo.
        /// </summary>
        public static Int64 Convert( Int64 value )
        {
            return System.BitConverter.ToInt64(
                EndianConvertor.Convert( System.BitConverter.GetBytes( value ) ), 0 );
        }

        public static string ConvertAddress( UInt32 address )
        {
            return ""
                + ( ( address >> 24 ) & 0xff ).ToString() + "."
                + ( ( address >> 16 ) & 0xff ).ToString() + "."
                + ( ( address >> 8 ) & 0xff ).ToString() + "."
                + ( ( address >> 0 ) & 0xff ).ToString();
        }

        public static UInt32 ConvertAddress( string addressStr )
        {
            UInt32 address = 0;
            string[] part = addressStr.Split( '.' );
            if ( part.Length == 4 )
            {
                address = ( ( UInt32 )( byte.Parse( part[0] ) & 0xff ) << 24 ) |
                          ( ( UInt32 )( byte.Parse( part[1] ) & 0xff ) << 16 ) |
                          ( ( UInt32 )( byte.Parse( part[2] ) & 0xff ) <<  8 ) | 
                          ( ( UInt32 )( byte.Parse( part[3] ) & 0xff ) <<  0 );
            }

            return address;

        }


        #region internal functions

        /// <summary>
        /// Returns a new array in reverse order and leaves the input unchanged; {1, 2, 3, 4}
        /// becomes {4, 3, 2, 1}.
        /// </summary>
        private static byte[] Convert( byte[] value )
        {
            int length = value.Length;
            byte[] buf =  new byte[length];
            for ( int i = 0; i < length; i++ )
            {
                buf[i] = value[length - i - 1];
            }
            return buf;
        }

        /// <summary>
        /// Swaps the header and both integers of the query request; the fields are independent, so
        /// the order of the three steps does not matter.
        /// </summary>
        public static void Convert( ref MXCReqQueryPacket queryPacket)
        {
            Convert( ref queryPacket.header );
            queryPacket.size = EndianConvertor.Convert( queryPacket.size );
            queryPacket.pad = EndianConvertor.Convert( queryPacket.pad );
        }

        public static void Convert( ref MXCPacketHeader header )
        {
            header.size = Convert( header.size );
            header.version = Convert( header.version );
            header.command = Convert( header.command );
            header.check = Convert( header.check );

        }

        /// <summary>
        /// Swaps every integer of the query reply, including those in the nested unit, network and
        /// connection parts; strings inside them stay as received.
        /// </summary>
        public static void Convert( ref MXCAckQueryPacket queryPacket )
        {
            queryPacket.size = Convert(queryPacket.size);
            queryPacket.pad00 = Convert( queryPacket.pad00 );
            Convert( ref queryPacket.header );
            queryPacket.key = Convert( queryPacket.key );
            queryPacket.pad01 = Convert( queryPacket.pad01 );
            Convert(ref queryPacket.unitInfo);
            Convert(ref queryPacket.netConfig);
            Convert(ref queryPacket.connectInfo);
        }

        public static void Convert( ref MXCUnitInfo unitInfo )
        {
            unitInfo.size = Convert( unitInfo.size );
            unitInfo.type = Convert( unitInfo.type );
            unitInfo.option = Convert( unitInfo.option );
            unitInfo.style = Convert( unitInfo.style );
            unitInfo.serialNo = Convert( unitInfo.serialNo );
        }

        /// <summary>
        /// Swaps each integer field and the first SPNUM_DNS entries of dns, so dns must be non-null
        /// and hold at least that many entries. The host, domain and both suffix strings are not
        /// touched.
        /// </summary>
        public static void Convert( ref MXCNetConfig netConfig )
        {
            netConfig.size = Convert( netConfig.size );
            netConfig.address = Convert( netConfig.address );
            netConfig.port = Convert( netConfig.port );
            netConfig.subMask = Convert( netConfig.subMask );
            netConfig.gateway = Convert( netConfig.gateway );
            netConfig.pad00 = Convert( netConfig.pad00 );
            netConfig.autoIP = Convert( netConfig.autoIP );
            netConfig.autoDNS = Convert( netConfig.autoDNS );
            netConfig.registration = Convert( netConfig.registration );
            netConfig.pad01 = Convert( netConfig.pad01 );
            netConfig.dnsNum = Convert( netConfig.dnsNum );

            for ( int i = 0; i < Const.SPNUM_DNS; i++ )
            {
                netConfig.dns[i] = Convert( netConfig.dns[i] );
            }

            netConfig.domainsuffixNum = Convert( netConfig.domainsuffixNum );

        }

        public static void Convert( ref MXCConnectInfo connectInfo )
        {
            connectInfo.size = Convert( connectInfo.size );
            connectInfo.software = Convert( connectInfo.software );
            connectInfo.address = Convert( connectInfo.address );
            connectInfo.pad = Convert( connectInfo.pad );

        }

        /// <summary>
        /// The MAC address bytes and the two-byte pad02 are not swapped, because only fields that
        /// pass through Convert change.
        /// </summary>
        public static void Convert( ref MXCReqNetConfigPacket reqNetConfig )
        {
            reqNetConfig.size = Convert( reqNetConfig.size );
            reqNetConfig.pad00 = Convert( reqNetConfig.pad00 );
            Convert( ref reqNetConfig.header );
            reqNetConfig.key = Convert( reqNetConfig.key );
            reqNetConfig.pad01 = Convert( reqNetConfig.pad01 );
            reqNetConfig.serialNo = Convert( reqNetConfig.serialNo );
            Convert( ref reqNetConfig.netConfig );
                
        }

        /// <summary>
        /// pad02 is a string and, like macAddress, keeps its received order.
        /// </summary>
        public static void Convert( ref MXCAckNetConfigPacket ackNetConfig )
        {
            ackNetConfig.size = Convert( ackNetConfig.size );
            ackNetConfig.pad00 = Convert( ackNetConfig.pad00 );
            Convert( ref ackNetConfig.header );
            ackNetConfig.error = Convert( ackNetConfig.error );
            ackNetConfig.pad01 = Convert( ackNetConfig.pad01 );
            ackNetConfig.serialNo = Convert( ackNetConfig.serialNo );
            Convert( ref ackNetConfig.netConfig );
        }

        public static void Convert( ref MXCReq7SegmentsPacket req7Segment )
        {
            req7Segment.size = Convert( req7Segment.size );
            req7Segment.pad00 = Convert( req7Segment.pad00 );
            Convert( ref req7Segment.header );
            req7Segment.serialNo = Convert( req7Segment.serialNo );
            req7Segment.dispType = Convert( req7Segment.dispType );
            req7Segment.dispTime = Convert( req7Segment.dispTime );
        }

        /// <summary>
        /// Both pad arrays go through the byte-array overload here and come back reversed, while
        /// segments and macAddress keep their order.
        /// </summary>
        public static void Convert( ref MXCAck7SegmentsPacket ack7Segment )
        {
            ack7Segment.size = Convert( ack7Segment.size );
            ack7Segment.pad00 = Convert( ack7Segment.pad00 );
            Convert( ref ack7Segment.header );
            ack7Segment.serialNo = Convert( ack7Segment.serialNo );           
            ack7Segment.pad01 = Convert( ack7Segment.pad01 );
            ack7Segment.pad02 = Convert( ack7Segment.pad02 );
        }

        public static void Convert( ref MXCReqReleasePacket reqRelease )
        {
            reqRelease.size = Convert( reqRelease.size );
            Convert( ref reqRelease.header );
            reqRelease.key = Convert( reqRelease.key );
            reqRelease.serialNo = Convert( reqRelease.serialNo );
        }

        public static void Convert( ref MXCAckReleasePacket ackRelease )
        {
            ackRelease.size = Convert( ackRelease.size );
            Convert( ref ackRelease.header );
            ackRelease.error = Convert( ackRelease.error );
            ackRelease.serialNo = Convert( ackRelease.serialNo );
        }




        #endregion
    }
}
