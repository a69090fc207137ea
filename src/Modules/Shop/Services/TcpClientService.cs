/*
 * Blocking IPv4 TCP client that holds one connection at a time. Connect opens it, SendMessage
 * writes ASCII text and waits for one reply, and CloseConnection closes the client. Sending and
 * receiving return an empty string when Connect was never called.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.Services
{
    public class TcpClientService : ITcpClientService
    {
        private TcpClient client;

        public void Connect(string host, int port)
        {
            client = new TcpClient(AddressFamily.InterNetwork);
            // IPAddress.Parse needs a numeric address, and a host name throws FormatException.
            var address = IPAddress.Parse(host);
            var location = new IPEndPoint(address, port);
            client.Connect(location);
        }

        public string GetResponse()
        {
            return GetResponse(256);
        }

        public string GetResponse(uint bufferSize)
        {
            if (client == null) return string.Empty;

            string data;
            var stream = client.GetStream();
            Byte[] buffer = new Byte[bufferSize];
            // A single Read returns whatever has arrived, up to bufferSize bytes, so a longer
            // reply is cut off at that size.
            int count = stream.Read(buffer, 0, buffer.Length);
            data = Encoding.ASCII.GetString(buffer, 0, count);

            Debug.Log("[TcpClientService] Received: " + data);
            return data;
        }


        public string SendMessage(string message)
        {
            if (client == null) return string.Empty;

            // ASCII encoding turns each non-ASCII character into '?'.
            Byte[] data = Encoding.ASCII.GetBytes(message);
            var stream = client.GetStream();
            stream.Write(data, 0, data.Length);

            Debug.Log("[TcpClientService] Sent: " + message);
            var response = GetResponse();
            stream.Close();
            return response;
        }

        public void CloseConnection()
        {
            if (client != null)
            {
                client.Close();
            }
        }
    }
}
