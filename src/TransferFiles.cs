/*
 * Sends and receives length-prefixed blocks on a socket: a 4-byte length from BitConverter in the
 * machine's byte order, then the bytes. Both ends must use these methods so the framing matches,
 * and each side loops until its whole block has moved.
 */
using System;
using System.Net.Sockets;

namespace aIE
{
    /// <summary>
    /// 文件传输：每段数据先发 4 字节长度，再发数据
    /// </summary>
    public class TransferFiles
    {
        /// <summary>
        /// 发送一段数据（4 字节长度 + 数据），返回发出的数据字节数
        /// </summary>
        public static int SendVarData(Socket s, byte[] data)
        {
            byte[] size = BitConverter.GetBytes(data.Length);
            int sent = 0;
            while (sent < size.Length)
            {
                // Send may move fewer bytes than asked, so the loop repeats from the offset
                // reached.
                sent += s.Send(size, sent, size.Length - sent, SocketFlags.None);
            }
            sent = 0;
            while (sent < data.Length)
            {
                sent += s.Send(data, sent, data.Length - sent, SocketFlags.None);
            }
            // The count is of data bytes only; empty data sends just the 4-byte header and returns
            // 0.
            return sent;
        }

        /// <summary>
        /// 接收一段数据；对方已关闭连接时返回空数组
        /// </summary>
        public static byte[] ReceiveVarData(Socket s)
        {
            byte[] size = new byte[4];
            if (!ReceiveAll(s, size))
            {
                // A closed connection gives an empty array, the same as a block sent with length
                // 0, so callers can't tell the two apart.
                return new byte[0];
            }
            byte[] data = new byte[BitConverter.ToInt32(size, 0)];
            if (!ReceiveAll(s, data))
            {
                return new byte[0];
            }
            return data;
        }

        private static bool ReceiveAll(Socket s, byte[] buffer)
        {
            int recv = 0;
            while (recv < buffer.Length)
            {
                int n = s.Receive(buffer, recv, buffer.Length - recv, SocketFlags.None);
                // Receive returns 0 only when the peer has closed the connection, so a partial
                // block is abandoned.
                if (n == 0)
                {
                    return false;
                }
                recv += n;
            }
            return true;
        }
    }
}
