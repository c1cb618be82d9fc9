using System;
using System.Runtime.InteropServices;

namespace MelviRix.GXNetConfig
{
	/// <summary>
	/// ユニット(XD5700, Thunderbolt-LAND)解放要求パケット
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct MXCReqReleasePacket
	{
		/// <summary>
		/// パケットサイズ
		/// </summary>
		public Int32 size;
		/// <summary>
		/// ダミー
		/// </summary>
		public Int32 pad00;
		/// <summary>
		/// パケットヘッダ
		/// </summary>
		public MXCPacketHeader header;
		/// <summary>
		/// キー値
		/// </summary>
		public Int32 key;
		/// <summary>
		/// ダミー
		/// </summary>
		public Int32 pad01;
		/// <summary>
		/// シリアル番号
		/// </summary>
		public Int64 serialNo;
		/// <summary>
		/// MACアドレス
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = Const.SPNUM_MacAddress)]
		public Byte[] macAddress;
		/// <summary>
		/// ダミー
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = Const.SIZEOFINT16)]
		public Byte[] pad02;
	}

	/// <summary>
	/// ユニット(XD5700, Thunderbolt-LAND)情報
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct MXCUnitInfo
	{
		/// <summary>
		/// 本構造体サイズ
		/// </summary>
		public Int32 size; 
		/// <summary>
		/// UnitType
		/// </summary>
		public Int32 type;
		/// <summary>
		/// not used
		/// </summary>
		public Int32 option; 
		/// <summary>
		/// not used
		/// </summary>
		public Int32 style; 
		/// <summary>
		/// シリアル
		/// </summary>
		public Int64 serialNo;
		/// <summary>
		/// MACアドレス
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, ArraySubType=UnmanagedType.U1, SizeConst=Const.SPNUM_MacAddress)]
		public Byte[] macAddress;
		/// <summary>
		/// ダミー
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=Const.SIZEOFINT16)]
		public String pad;
	}
}
