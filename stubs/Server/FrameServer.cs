// Stand-in for the game's TCP servers' transport: frames of [u16 BE body length][u16 BE command][body] on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Google.Protobuf;

namespace ServerStandIn
{
    /// <summary>
    /// One client connection; Send may be called from any thread.
    /// </summary>
    public class FrameConnection
    {
        private static long s_nextId;
        private readonly TcpClient m_client;
        private readonly NetworkStream m_stream;
        public readonly ulong Id = (ulong)Interlocked.Increment(ref s_nextId);
        public object Tag;

        public FrameConnection(TcpClient client)
        {
            m_client = client;
            m_stream = client.GetStream();
        }

        public void Send(ushort command, IMessage message)
        {
            byte[] body = message == null ? new byte[0] : message.ToByteArray();
            byte[] frame = new byte[4 + body.Length];
            frame[0] = (byte)(body.Length >> 8);
            frame[1] = (byte)body.Length;
            frame[2] = (byte)(command >> 8);
            frame[3] = (byte)command;
            Buffer.BlockCopy(body, 0, frame, 4, body.Length);
            lock (m_stream)
            {
                try
                {
                    m_stream.Write(frame, 0, frame.Length);
                }
                catch (Exception)
                {
                    Close();
                }
            }
        }

        public void Close()
        {
            m_client.Close();
        }

        /// <summary>
        /// Reads one frame; false when the peer has gone.
        /// </summary>
        public bool Read(out ushort command, out byte[] body)
        {
            command = 0;
            body = null;
            byte[] head = new byte[4];
            if (!ReadAll(head))
            {
                return false;
            }
            int length = (head[0] << 8) | head[1];
            command = (ushort)((head[2] << 8) | head[3]);
            body = new byte[length];
            return ReadAll(body);
        }

        private bool ReadAll(byte[] buffer)
        {
            int read = 0;
            try
            {
                while (read < buffer.Length)
                {
                    int n = m_stream.Read(buffer, read, buffer.Length - read);
                    if (n <= 0)
                    {
                        return false;
                    }
                    read += n;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Accepts connections and hands each frame to Handle, one reader thread per client.
    /// </summary>
    public abstract class FrameServer
    {
        private TcpListener m_listener;
        private readonly List<FrameConnection> m_connections = new List<FrameConnection>();
        protected readonly World m_world;
        public int Port { get; private set; }

        protected FrameServer(World world)
        {
            m_world = world;
        }

        public void Start(int port)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            m_listener.Stop();
            lock (m_connections)
            {
                foreach (FrameConnection connection in m_connections)
                {
                    connection.Close();
                }
                m_connections.Clear();
            }
        }

        protected List<FrameConnection> Connections()
        {
            lock (m_connections)
            {
                return new List<FrameConnection>(m_connections);
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                client.NoDelay = true;
                FrameConnection connection = new FrameConnection(client);
                lock (m_connections)
                {
                    m_connections.Add(connection);
                }
                Thread thread = new Thread(() => ReadLoop(connection));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private void ReadLoop(FrameConnection connection)
        {
            ushort command;
            byte[] body;
            while (connection.Read(out command, out body))
            {
                // One request at a time changes the world; what it changed is saved at once.
                lock (m_world)
                {
                    try
                    {
                        Handle(connection, command, body);
                    }
                    catch (InvalidProtocolBufferException e)
                    {
                        Console.Error.WriteLine(GetType().Name + ": bad body for " + command + ": " + e.Message);
                    }
                    m_world.Save();
                }
            }
            lock (m_connections)
            {
                m_connections.Remove(connection);
            }
            connection.Close();
            lock (m_world)
            {
                Closed(connection);
                m_world.Save();
            }
        }

        protected abstract void Handle(FrameConnection connection, ushort command, byte[] body);

        protected virtual void Closed(FrameConnection connection)
        {
        }
    }
}
