/*
 * Formats device values for display: serial numbers packed as 7-bit characters, MAC addresses,
 * version numbers and option flags.
 */
using System;

namespace MelviRix.GXNetConfig
{
    public class GXDefineHelper
    {
        /// <summary>
        /// Unpacks nine 7-bit characters from the low 63 bits, with the lowest group placed last.
        /// For example 8386, which is 65 × 128 + 66, gives seven NUL characters followed by "AB".
        /// Bit 63 is never read.
        /// </summary>
        public static string MakeSerialNoString(Int64 serialNo)
        {
            string str = "";
            for ( int i = 0; i < 9; i++ )
            {
                str = ( ( Char )( ( serialNo >> ( i * 7 ) ) & 0x7f ) ).ToString() + str;
            }
            return str;
        }

        /// <summary>
        /// A null array gives an empty string. Each byte becomes two lowercase hex digits with
        /// colons between them, so {0x00, 0x1A, 0xFF} gives "00:1a:ff".
        /// </summary>
        public static string MakeMACAddressString(byte[] macAddress)
        {
            string str = "";
            for (int i = 0; macAddress != null && i < macAddress.Length; i++)
            {
                str += macAddress[i].ToString("x2");
                if (i < macAddress.Length - 1)
                {
                    str += ":";
                }
            }
            return str;
        }

        /// <summary>
        /// Uses the top three bytes and ignores the lowest. 0x01020300 gives "R1.02.03": the first
        /// number is unpadded and the other two are padded to two digits.
        /// </summary>
        public static string MakeVersionString(int version)
        {
            return "R" + ((version >> 24) & 0xff).ToString() + "."
                       + ((version >> 16) & 0xff).ToString("D2") + "."
                       + ((version >> 8)  & 0xff).ToString("D2");
        }

        /// <summary>
        /// Each flag needs all of its bits set, so M1 (two bits, 0x30) appears only when both bits
        /// are set, and bits not declared in GXUnitOptoin are ignored. Every match adds "/name "
        /// with a trailing space, and FAIL, M1 and MC1 show as FL, MT and MC. So 0x5 gives "/C2 /D5
        /// " and 0 gives an empty string.
        /// </summary>
        public static string MakeOptionString(GXUnitOptoin option)
        {
            string str = "";

            if ((option & GXUnitOptoin.C2) == GXUnitOptoin.C2)
            {
                str += "/" + GXUnitOptoin.C2.ToString() + " ";
            }
            if ((option & GXUnitOptoin.C3) == GXUnitOptoin.C3)
            {
                str += "/" + GXUnitOptoin.C3.ToString() + " ";
            }
            if ((option & GXUnitOptoin.D5) == GXUnitOptoin.D5)
            {
                str += "/" + GXUnitOptoin.D5.ToString() + " ";
            }
            if ((option & GXUnitOptoin.FAIL) == GXUnitOptoin.FAIL)
            {
                str += "/FL ";
            }
            if ((option & GXUnitOptoin.M1) == GXUnitOptoin.M1)
            {
                str += "/MT ";
            }
            if ((option & GXUnitOptoin.MC1) == GXUnitOptoin.MC1)
            {
                str += "/MC ";
            }
            if ((option & GXUnitOptoin.P1) == GXUnitOptoin.P1)
            {
                str += "/" + GXUnitOptoin.P1.ToString() + " ";
            }
            if ((option & GXUnitOptoin.UH) == GXUnitOptoin.UH)
            {
                str += "/" + GXUnitOptoin.UH.ToString() + " ";
            }
            if ((option & GXUnitOptoin.AS1) == GXUnitOptoin.AS1)
            {
                str += "/" + GXUnitOptoin.AS1.ToString() + " ";
            }
            if ((option & GXUnitOptoin.E1) == GXUnitOptoin.E1)
            {
                str += "/" + GXUnitOptoin.E1.ToString() + " ";
            }
            if ((option & GXUnitOptoin.E2) == GXUnitOptoin.E2)
            {
                str += "/" + GXUnitOptoin.E2.ToString() + " ";
            }
            if ((option & GXUnitOptoin.CD) == GXUnitOptoin.CD)
            {
                str += "/" + GXUnitOptoin.CD.ToString() + " ";
            }
            if ((option & GXUnitOptoin.LG) == GXUnitOptoin.LG)
            {
                str += "/" + GXUnitOptoin.LG.ToString() + " ";
            }
            if ((option & GXUnitOptoin.C8) == GXUnitOptoin.C8)
            {
                str += "/" + GXUnitOptoin.C8.ToString() + " ";
            }
            if ((option & GXUnitOptoin.AH) == GXUnitOptoin.AH)
            {
                str += "/" + GXUnitOptoin.AH.ToString() + " ";
            }
            if ((option & GXUnitOptoin.BT) == GXUnitOptoin.BT)
            {
                str += "/" + GXUnitOptoin.BT.ToString() + " ";
            }
            if ((option & GXUnitOptoin.E3) == GXUnitOptoin.E3)
            {
                str += "/" + GXUnitOptoin.E3.ToString() + " ";
            }
            if ((option & GXUnitOptoin.E4) == GXUnitOptoin.E4)
            {
                str += "/" + GXUnitOptoin.E4.ToString() + " ";
            }


            return str;
        }
    }
}
