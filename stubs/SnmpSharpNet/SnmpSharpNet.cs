// Stand-in for the SnmpSharpNet library, with the members csharp_snmp calls: an SNMPv2c Get
// request, BER-encoded, sent over UDP, and its GetResponse decoded. Written from its caller.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SnmpSharpNet
{
    public enum SnmpVersion { Ver2 = 1 }

    public enum PduType { Get = 0xA0, Response = 0xA2 }

    public class OctetString
    {
        internal readonly byte[] Data;

        public OctetString(string text)
        {
            Data = Encoding.UTF8.GetBytes(text);
        }
    }

    public class AgentParameters
    {
        internal readonly OctetString Community;

        public SnmpVersion Version { get; set; }

        public AgentParameters(OctetString community)
        {
            Community = community;
        }
    }

    public class IpAddress
    {
        private readonly IPAddress address;

        public IpAddress(string text)
        {
            address = IPAddress.Parse(text);
        }

        public static explicit operator IPAddress(IpAddress ip)
        {
            return ip.address;
        }
    }

    /// <summary>
    /// A variable binding. Value is a string for an OBJECT IDENTIFIER (dotted, no leading dot), an
    /// OCTET STRING (its text), Null and the noSuch markers (their names); a long for an INTEGER.
    /// </summary>
    public class Vb
    {
        internal string Oid;

        /// <summary>
        /// In this stub Value is a plain string or long. In SnmpSharpNet it is an AsnType object
        /// (such as OctetString or Integer32), whose ToString gives the text.
        /// </summary>
        public object Value { get; internal set; }
    }

    public class VbCollection : List<Vb>
    {
        public void Add(string oid)
        {
            Add(new Vb { Oid = oid.TrimStart('.') });
        }
    }

    public class Pdu
    {
        internal readonly PduType Type;

        public VbCollection VbList { get; } = new VbCollection();

        public int ErrorStatus { get; internal set; }

        public Pdu(PduType type)
        {
            Type = type;
        }
    }

    public class SnmpV2Packet
    {
        public Pdu Pdu { get; internal set; }
    }

    public class UdpTarget : IDisposable
    {
        private static readonly Random random = new Random();

        private readonly Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

        private readonly IPEndPoint agent;

        private readonly int timeout;

        private readonly int retry;

        public UdpTarget(IPAddress address, int port, int timeout, int retry)
        {
            agent = new IPEndPoint(address, port);
            this.timeout = timeout;
            this.retry = retry;
        }

        /// <summary>
        /// Sends the request, waits timeout ms for the response with its request id, and sends
        /// again up to retry more times; throws when none came.
        /// </summary>
        public SnmpV2Packet Request(Pdu pdu, AgentParameters parameters)
        {
            int id = random.Next(1, int.MaxValue);
            List<byte[]> varbinds = new List<byte[]>();
            foreach (Vb vb in pdu.VbList)
            {
                varbinds.Add(Tlv(0x30, Tlv(6, EncodeOid(vb.Oid)), Tlv(5)));
            }
            byte[] message = Tlv(0x30, EncodeInt((int)parameters.Version), Tlv(4, parameters.Community.Data),
                Tlv((int)pdu.Type, EncodeInt(id), EncodeInt(0), EncodeInt(0), Tlv(0x30, varbinds.ToArray())));
            byte[] buffer = new byte[65535];
            for (int attempt = 0; attempt <= retry; attempt++)
            {
                socket.SendTo(message, agent);
                DateTime deadline = DateTime.Now.AddMilliseconds(timeout);
                int left;
                while ((left = (int)(deadline - DateTime.Now).TotalMilliseconds) > 0 && socket.Poll(left * 1000, SelectMode.SelectRead))
                {
                    EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    socket.ReceiveFrom(buffer, ref from);
                    SnmpV2Packet packet = Decode(buffer, id);
                    if (packet != null)
                    {
                        return packet;
                    }
                }
            }
            throw new TimeoutException("No answer from " + agent);
        }

        public void Dispose()
        {
            socket.Close();
        }

        private static byte[] Tlv(int tag, params byte[][] parts)
        {
            MemoryStream content = new MemoryStream();
            foreach (byte[] part in parts)
            {
                content.Write(part, 0, part.Length);
            }
            MemoryStream tlv = new MemoryStream();
            tlv.WriteByte((byte)tag);
            long length = content.Length;
            if (length < 128)
            {
                tlv.WriteByte((byte)length);
            }
            else
            {
                tlv.WriteByte(0x82);
                tlv.WriteByte((byte)(length >> 8));
                tlv.WriteByte((byte)length);
            }
            content.WriteTo(tlv);
            return tlv.ToArray();
        }

        private static byte[] EncodeInt(long value)
        {
            List<byte> bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)value);
                value >>= 8;
            }
            while (!(value == 0 && bytes[0] < 0x80 || value == -1 && bytes[0] >= 0x80));
            return Tlv(2, bytes.ToArray());
        }

        private static byte[] EncodeOid(string oid)
        {
            string[] arcs = oid.Split('.');
            List<uint> ids = new List<uint> { 40 * uint.Parse(arcs[0]) + uint.Parse(arcs[1]) };
            for (int i = 2; i < arcs.Length; i++)
            {
                ids.Add(uint.Parse(arcs[i]));
            }
            List<byte> bytes = new List<byte>();
            foreach (uint id in ids)
            {
                int at = bytes.Count;
                bytes.Add((byte)(id & 0x7F));
                for (uint n = id >> 7; n != 0; n >>= 7)
                {
                    bytes.Insert(at, (byte)(0x80 | n & 0x7F));
                }
            }
            return bytes.ToArray();
        }

        /// <summary>Reads a tag and its length; pos moves to the first content byte.</summary>
        private static int Read(byte[] b, ref int pos, out int length)
        {
            int tag = b[pos++];
            length = b[pos++];
            if (length >= 0x80)
            {
                int count = length & 0x7F;
                for (length = 0; count > 0; count--)
                {
                    length = length << 8 | b[pos++];
                }
            }
            return tag;
        }

        private static long ReadInt(byte[] b, ref int pos)
        {
            int length;
            Read(b, ref pos, out length);
            pos += length;
            return ToLong(b, pos - length, length);
        }

        private static long ToLong(byte[] b, int pos, int length)
        {
            long value = b[pos] >= 0x80 ? -1 : 0;
            for (int i = pos; i < pos + length; i++)
            {
                value = value << 8 | b[i];
            }
            return value;
        }

        /// <summary>The GetResponse in buffer, or null when it is another message.</summary>
        private static SnmpV2Packet Decode(byte[] b, int id)
        {
            int pos = 0, length;
            Read(b, ref pos, out length);
            ReadInt(b, ref pos);
            Read(b, ref pos, out length);
            pos += length;
            if (Read(b, ref pos, out length) != (int)PduType.Response || ReadInt(b, ref pos) != id)
            {
                return null;
            }
            Pdu pdu = new Pdu(PduType.Response);
            pdu.ErrorStatus = (int)ReadInt(b, ref pos);
            ReadInt(b, ref pos);
            Read(b, ref pos, out length);
            for (int end = pos + length; pos < end; )
            {
                Read(b, ref pos, out length);
                Read(b, ref pos, out length);
                Vb vb = new Vb { Oid = DecodeOid(b, pos, length) };
                pos += length;
                switch (Read(b, ref pos, out length))
                {
                    case 2: vb.Value = ToLong(b, pos, length); break;
                    case 4: vb.Value = Encoding.UTF8.GetString(b, pos, length); break;
                    case 6: vb.Value = DecodeOid(b, pos, length); break;
                    case 5: vb.Value = "Null"; break;
                    case 0x80: vb.Value = "noSuchObject"; break;
                    case 0x81: vb.Value = "noSuchInstance"; break;
                    case 0x82: vb.Value = "endOfMibView"; break;
                    default: vb.Value = BitConverter.ToString(b, pos, length); break;
                }
                pos += length;
                pdu.VbList.Add(vb);
            }
            return new SnmpV2Packet { Pdu = pdu };
        }

        private static string DecodeOid(byte[] b, int pos, int length)
        {
            List<string> arcs = new List<string>();
            ulong n = 0;
            for (int i = pos; i < pos + length; i++)
            {
                n = n << 7 | (uint)(b[i] & 0x7F);
                if (b[i] < 0x80)
                {
                    if (arcs.Count == 0)
                    {
                        arcs.Add((n < 80 ? n / 40 : 2).ToString());
                        n = n < 80 ? n % 40 : n - 80;
                    }
                    arcs.Add(n.ToString());
                    n = 0;
                }
            }
            return string.Join(".", arcs);
        }
    }
}
