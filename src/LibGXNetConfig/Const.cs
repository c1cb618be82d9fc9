/*
 * Holds the fixed sizes that the marshaled packet structs and the UDP layer depend on, and the
 * command codes that the packet maker writes into each request header.
 */
namespace MelviRix.GXNetConfig
{
    internal class Const
    {
        #region static number

        public const int SIZEOFINT16 = 2;
        public const int SPNUM_MacAddress = 6;
        public const int SPNUM_Host = 72;
        public const int SPNUM_Domain = 72;
        public const int SPNUM_DNS = 2;
        public const int SPNUM_DomainSuffix = 72;
        public const int SPNUM_Segments = 2;
        public const int SPNUM_MaxDeviceNum = 10;
        /// <summary>
        /// Byte length of the buffer that UDPComm.Receive allocates before each receive.
        /// </summary>
        public const int SPSIZE_TotalData = 2 * 1024 * 1024;

        #endregion

        #region communication define

        public const int MXCPREQ_Query            = 0x1;
        public const int MXCPREQ_SetNetConfig     = 0x2;
        public const int MXCPREQ_Disp7Segments    = 0x3;
        public const int MXCPREQ_Release          = 0x4;

        #endregion
    }
}
