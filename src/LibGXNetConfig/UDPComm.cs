/*
 * Wraps a UdpClient for one broadcast-and-reply exchange at a time: BroadCast opens the socket and
 * sends, Receive waits for datagrams, and Close releases the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace MelviRix.GXNetConfig
{
    class UDPComm
    {
        const int udpPortNo = 34323;

        UdpClient client;
        IPEndPoint endpoint;
        /// <summary>
        /// Receive timeout in milliseconds, 10000 until SetTimeout is called; it is read only when
        /// BroadCast opens the socket.
        /// </summary>
        int timeout = 10000;

        public UDPComm()
        {
        }

        public void SetTimeout(int timeout)
        {
            this.timeout = timeout;
        }

        public void BroadCast(byte[] buf, int length)
        {
            client = new UdpClient();

            client.Client.ReceiveTimeout = timeout;

            // すべての IP アドレスにブロードキャスト(再送除外)する
            endpoint = new IPEndPoint(IPAddress.Parse(Environment.GetEnvironmentVariable("GXNETCONFIG_ADDRESS") ?? "255.255.255.255"), udpPortNo);

            // ブロードキャストを有効にする
            client.EnableBroadcast = true;

            client.Send(buf, length, endpoint);
        }

        public bool Receive(out byte[] buf)
        {
            bool ret = false;

            // On any failure the method returns false and buf keeps this zeroed array. On success
            // buf is replaced by the received datagram and endpoint becomes the sender.
            buf = new byte[Const.SPSIZE_TotalData];
            try
            {
                buf = client.Receive(ref endpoint);
                ret = true;
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return ret;
        }

        public void Close()
        {
            client.Close();
        }
    }
}
