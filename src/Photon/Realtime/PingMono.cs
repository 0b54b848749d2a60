namespace Photon.Realtime
{
    using System;
    using System.Net.Sockets;

    /// <summary>
    /// Provides a simple way to test the network roundtrip time (RTT) by using UDP messages.
    /// </summary>
    public class PingMono : PhotonPing
    {
        private Socket sock;

        /// <summary>Starts a ping attempt to the given ip.</summary>
        /// <param name="ip">Address in IPv4 or IPv6 format.</param>
        /// <returns></returns>
        public override bool StartPing(string ip)
        {
            Init();

            try
            {
                // Any address without a dot, including a dotless host name, takes the IPv6 path.
                if (!ip.Contains("."))
                {
                    this.sock = new System.Net.Sockets.Socket(AddressFamily.InterNetworkV6, SocketType.Dgram, ProtocolType.Udp);
                }
                else
                {
                    this.sock = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                }

                // Bounds the blocking Receive to 5000 ms.
                this.sock.ReceiveTimeout = 5000;
                this.sock.Connect(ip, 5055);

                PingBytes[PingBytes.Length - 1] = PingId;
                this.sock.Send(PingBytes);

                // After sending, the buffer no longer holds PingId, so only a fresh reply can
                // match. With PingId 0 this wraps to 255.
                PingBytes[PingBytes.Length - 1] = (byte)(PingId - 1); // buffer check is useful in case an old result was on the wire and returns now
            }
            catch (Exception e)
            {
                // A null socket makes Done report completion with Successful left unset.
                if (this.sock != null)
                {
                    this.sock.Close();
                }
                this.sock = null;

                System.Console.WriteLine(e);
            }

            return false;   // this is not "sync" so it always returns false. otherwise, the following code will never be able to run
        }

        /// <summary>If the ping to the address completed or failed.</summary>
        public override bool Done()
        {
            if (this.GotResult || this.sock == null)
            {
                return true;
            }
            // Available is checked first so that Receive never blocks while polling.
            if (this.sock.Available <= 0)
            {
                return false;
            }
            int read = this.sock.Receive(PingBytes, SocketFlags.None);

            // This only adds to DebugString. The result is decided below.
            bool replyMatch = PingBytes[PingBytes.Length - 1] == PingId && read == PingLength;
            if (!replyMatch)
            {
                this.DebugString += " ReplyMatch is false! ";
            }

            this.Successful = read == PingBytes.Length && PingBytes[PingBytes.Length - 1] == PingId;
            this.GotResult = true;
            return true;
        }

        /// <summary>Disposes the ping code and releases the low level socket.</summary>
        public override void Dispose()
        {
            try
            {
                // After a failed start sock is null and Close throws. The catch lets Dispose run
                // anyway.
                this.sock.Close();
            }
            catch
            {
                // ignored
            }
            this.sock = null;
        }
    }
}
