/*
 * Finds devices on the local IPv4 subnet that answer SNMP as a particular kind of printer, and
 * records them in an INI file. On load, the form parses localized ipconfig output into shared
 * static fields. For a mask of /24 or longer it pings every address in the last-octet range
 * asynchronously; otherwise it reads the dynamic entries in the ARP cache. Replying addresses
 * collect in GlobalClass.ok_ip. A label1 text containing "完成" then hands control to the SNMP
 * phase, which queries each address, appends matching device names under section "a3device", key
 * "devices", and closes the form. A hand-built SNMP request encoder and address-math helpers sit
 * alongside.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using SnmpSharpNet;

namespace csharp_snmp
{
    public class Form1 : Form
    {
        /// <summary>
        /// Shared network facts written only by getMyIPmsg and read by findHosts, getBroadcastIP
        /// and the ping handler. They stay "" and 0 until getMyIPmsg has run, so it must be called
        /// first.
        /// </summary>
        private static string myip = "";

        private static string mygateway = "";

        private static string mymask = "";

        /// <summary>
        /// Count of one-bits in the subnet mask, which equals the prefix length when the mask is
        /// contiguous.
        /// </summary>
        private static int mymaskbits = 0;

        /// <summary>
        /// Full path to cmd.exe in the Windows system folder, used to run ipconfig and arp with
        /// redirected streams.
        /// </summary>
        private static string cmdpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\cmd.exe";

        private static string[] maskog = new string[] {"00000000","00000000","00000000","00000000"};

        /// <summary>
        /// Number of ping completions seen so far. The completion handler compares it with
        /// GlobalClass.maskNum to detect the last reply.
        /// </summary>
        private int completedPings;

        public static string oid_2510 = "1.3.6.1.6.3.1.1.4.3";

        public static string oid_3500 = "iso.3.6.1.4.1.53303.5.0.1";

        private IContainer components;

        private Label label1;

        private Button button1;

        private ProgressBar progressBar1;

        /// <summary>
        /// Runs ipconfig through a hidden cmd.exe and reads its standard output line by line. It
        /// fills myip, mygateway, mymask and mymaskbits from the lines whose labels match.
        /// </summary>
        public static void getMyIPmsg()
        {
            Process process = new Process();
            process.StartInfo.FileName = cmdpath;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.Start();
            process.StandardInput.WriteLine("ipconfig");
            process.StandardInput.AutoFlush = true;
            // The trailing exit ends the shell, so the output stream closes and ReadLine
            // eventually returns null, which ends the loop below.
            process.StandardInput.WriteLine("exit");
            StreamReader standardOutput = process.StandardOutput;
            for (string line = ""; (line = standardOutput.ReadLine()) != null; )
            {
                if (line != "")
                {
                    // The labels match Chinese-localized ipconfig output. If nothing matches, the
                    // fields keep their previous values. Each later matching line overwrites the
                    // earlier one, so with several adapters the last one listed wins.
                    if (line.Contains("IPv4 地址"))
                    {
                        string[] parts = line.Split(new char[] { ':' });
                        myip = parts[1].Trim();
                    }
                    else if (line.Contains("默认网关"))
                    {
                        string[] parts = line.Split(new char[] { ':' });
                        mygateway = parts[1].Trim();
                    }
                    else if (line.Contains("子网掩码"))
                    {
                        string[] parts = line.Split(new char[] { ':' });
                        mymask = parts[1].Trim();
                        int bits = 0;
                        string[] octets = mymask.Split(new char[] { '.' });
                        foreach (string octet in octets)
                        {
                            for (byte b = byte.Parse(octet); b != 0; b >>= 1)
                            {
                                bits += b & 1;
                            }
                        }
                        mymaskbits = bits;
                    }
                }
            }
            // The wait comes after the whole output has been read, so the child cannot block on a
            // full output pipe while the parent waits.
            process.WaitForExit();
            process.Close();
        }

        /// <summary>
        /// Pings each gateway of every network interface synchronously with one Ping object, reused
        /// because the sends run one after another. It returns only the gateways that replied, as
        /// strings, possibly none.
        /// </summary>
        public static List<string> getMyGateIP()
        {
            List<string> gateways = new List<string>();
            gateways.Clear();
            NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            Ping ping = new Ping();
            PingReply pingReply;
            foreach (NetworkInterface networkInterface in allNetworkInterfaces)
            {
                foreach (GatewayIPAddressInformation gateway in networkInterface.GetIPProperties().GatewayAddresses)
                {
                    pingReply = ping.Send(gateway.Address.ToString());
                    if (pingReply.Status == IPStatus.Success)
                    {
                        gateways.Add(gateway.Address.ToString());
                    }
                }
            }
            return gateways;
        }

        /// <summary>
        /// Resets the shared lists and the stored device list, then starts discovery. Because
        /// findHosts runs here, the whole scan begins as soon as the form loads.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            GlobalClass.oids = new List<string>();
            GlobalClass.models = new List<string>();
            // Empties the stored device list so that getNameTypeByIP appends to a fresh value in
            // this run.
            INIFileUtil.IniWriteConfValue("a3device", "devices", "");
            GlobalClass.ok_ip.Clear();
            GlobalClass.a3_ip.Clear();
            progressBar1.Maximum = 100;
            progressBar1.Minimum = 1;
            progressBar1.Value = 1;
            findHosts();
        }
        public Form1()
        {
            InitializeComponent();
        }

        public void setModelsAndOIDs()
        {
            GlobalClass.models.Clear();
            GlobalClass.oids.Clear();
            GlobalClass.models.Add("MC2510CDN");
            GlobalClass.oids.Add("");
            GlobalClass.models.Add("MC3500CDN");
            GlobalClass.oids.Add("1.3.6.1.4.1.297.1.11.93.1.37.23.6.2");
        }

        /// <summary>
        /// Runs "arp -a" through a hidden cmd.exe and returns the first address-like field of every
        /// dynamic ARP entry.
        /// </summary>
        private List<string> getNetAllIP()
        {
            List<string> hosts = new List<string>();
            hosts.Clear();
            Process process = new Process();
            process.StartInfo.FileName = cmdpath;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.Start();
            process.StandardInput.WriteLine("arp -a");
            process.StandardInput.AutoFlush = true;
            process.StandardInput.WriteLine("exit");
            StreamReader standardOutput = process.StandardOutput;
            for (string line = ""; (line = standardOutput.ReadLine()) != null; )
            {
                if (line != "")
                {
                    // Only dynamic entries (labelled "动态" in Chinese output) are kept, which skips
                    // headers and static or broadcast entries.
                    if (!line.Contains("动态"))
                    {
                        continue;
                    }
                    int found = 0;
                    string[] fields = line.Split(new char[] { ' ' });
                    for (int i = 0; i < fields.Length; i++)
                    {
                        if (fields[i].Length > 2 && found == 0)
                        {
                            hosts.Add(fields[i]);
                            found++;
                        }
                    }
                }
            }
            process.WaitForExit();
            process.Close();
            return hosts;
        }

        private void snmpCheck()
        {
        }

        private void findHosts()
        {
            // Must run first, because the mask and address used below are only filled in by
            // getMyIPmsg.
            getMyIPmsg();
            GlobalClass.a3_ip.Clear();
            GlobalClass.ok_ip.Clear();
            byte[] maskBytes = ipstr2ipbyte(mymask);
            byte[] ipBytes = ipstr2ipbyte(myip);
            byte[] network = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                network[i] = (byte)(maskBytes[i] & ipBytes[i]);
            }
            int hostCount;
            // hostCount is the number of addresses covered by the host bits inside the last octet.
            // For /24, (32 - 24) % 8 == 0 gives 256; for /26, 6 bits give 64. Only subnets of /24
            // or smaller are pinged one by one; larger ones take the addresses already in the ARP
            // cache.
            if ((32 - mymaskbits) % 8 == 0)
            {
                hostCount = (int)System.Math.Pow(2.0, 8.0);
            }
            else
            {
                hostCount = (int)System.Math.Pow(2.0, ((32 - mymaskbits) % 8));
            }
            // Stored so that myping_PingCompleted knows how many completions mark the end of the
            // scan.
            GlobalClass.maskNum = hostCount;
            if (mymaskbits >= 24)
            {
                // One progress step per completion, so the bar is full exactly when the last ping
                // finishes.
                progressBar1.Maximum = hostCount;
                progressBar1.Minimum = 0;
                progressBar1.Value = 0;
                for (int j = 0; j < hostCount; j++)
                {
                    string hostNameOrAddress = (network[0] & 255) + "." + (network[1] & 255) + "." + (network[2] & 255) + "." + (network[3] + j);
                    // Each address gets its own Ping, because one Ping object allows only one
                    // outstanding asynchronous send. Each Ping is disposed in the completion
                    // handler, and each send waits at most 200 ms.
                    Ping ping = new Ping();
                    ping.PingCompleted += myping_PingCompleted;
                    ping.SendAsync(hostNameOrAddress, 200, null);
                }
            }
            else
            {
                // Setting the label here fires label1_TextChanged synchronously, so the SNMP phase
                // and the form's closing happen before Form1_Load returns.
                GlobalClass.ok_ip = getNetAllIP();
                label1.Text = "查找完成";
            }
        }

        /// <summary>
        /// Sends one synchronous ping with a 100 ms timeout and logs the address with a timestamp,
        /// whatever the outcome. The argument is typed object and must be a string.
        /// </summary>
        private void pingips(object obj)
        {
            string hostNameOrAddress = obj as string;
            Ping ping = new Ping();
            ping.Send(hostNameOrAddress, 100);
            System.Console.WriteLine("[" + System.DateTime.Now.ToString("HH:mm:ss ffffff") + "] " + hostNameOrAddress + " end");
        }

        private string getBroadcastIP(int ind, int ind2)
        {
            string hostBits = "";
            for (int i = 0; i < mymaskbits; i++)
            {
                hostBits += "0";
            }

            for (int j = mymaskbits; j < 32; j++)
            {
                hostBits += "1";
            }

            string[] hostOctets = new string[4] { "", "", "", "" };
            for (int i = 0; i < 4; i++)
            {
                hostOctets[i] = hostBits.Substring(i * 8, 8);
            }

            byte[] maskBytes = ipstr2ipbyte(mymask);
            byte[] ipBytes = ipstr2ipbyte(myip);
            byte[] network = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                network[i] = (byte)(maskBytes[i] & ipBytes[i]);
            }

            // The network bits and host bits never overlap, so adding them equals a bitwise OR and
            // cannot overflow a byte.
            byte b = (byte)(network[0] + System.Convert.ToByte(hostOctets[0], 2));
            byte b2 = (byte)(network[1] + System.Convert.ToByte(hostOctets[1], 2));
            byte b3 = (byte)(network[2] + System.Convert.ToByte(hostOctets[2], 2));
            byte b4 = (byte)(network[3] + System.Convert.ToByte(hostOctets[3], 2));
            return b.ToString() + "." + b2 + "." + b3 + "." + b4;
        }

        /// <summary>
        /// Parses a dotted IPv4 string into four bytes. Input without exactly four parts returns
        /// four zero bytes, and a part that is not 0 to 255 makes Convert.ToByte throw.
        /// </summary>
        private byte[] ipstr2ipbyte(string ip)
        {
            byte[] bytes = new byte[4];
            string[] parts = ip.Split(new char[] { '.' });
            if (4 == parts.Length)
            {
                for (int i = 0; i < 4; i++)
                {
                    bytes[i] = System.Convert.ToByte(parts[i]);
                }
            }

            return bytes;
        }

        /// <summary>
        /// Completions arrive on the UI thread because SendAsync was started from it, so the
        /// progress bar and label can be touched here. completedPings counts every completion,
        /// successful or not. When it reaches maskNum, the label change starts the SNMP phase,
        /// after this completion's own address is recorded.
        /// </summary>
        private void myping_PingCompleted(object sender, PingCompletedEventArgs e)
        {
            completedPings++;
            progressBar1.Value += 1;
            if (1 == completedPings)
            {
                System.Console.WriteLine("[" + System.DateTime.Now.ToString("HH:mm:ss ffffff") + "] 1st reply");
            }
            else if (GlobalClass.maskNum == completedPings)
            {
                System.Console.WriteLine("[" + System.DateTime.Now.ToString("HH:mm:ss ffffff") + "] last reply");
            }
            else if (completedPings > 1 && completedPings < GlobalClass.maskNum)
            {
                System.Console.WriteLine("[" + System.DateTime.Now.ToString("HH:mm:ss ffffff") + "] mid reply");
            }

            // A ping that fails with an error, as for the broadcast address, completes with no Reply.
            if (e.Reply != null && IPStatus.Success == e.Reply.Status)
            {
                string address = e.Reply.Address.ToString();
                // Skips the machine itself, the gateway and addresses already collected, so ok_ip
                // holds each other responding host once.
                if (!address.Equals(myip) && !address.Equals(mygateway) && !GlobalClass.ok_ip.Contains(address))
                {
                    System.Console.WriteLine("[" + System.DateTime.Now.ToString() + "] " + e.Reply.Address + " success");
                    GlobalClass.ok_ip.Add(address);
                }
            }

            ((Ping)sender).Dispose();
            if (GlobalClass.maskNum == completedPings)
            {
                label1.Text = "查找完成";
            }
        }

        /// <summary>
        /// Enumerates the WMI Win32_NetworkAdapterConfiguration instances and writes every property
        /// name to the console. It returns an empty string in every case.
        /// </summary>
        public string getgate()
        {
            ManagementObjectCollection instances = new ManagementClass("Win32_NetworkAdapterConfiguration").GetInstances();
            foreach (ManagementObject item in instances)
            {
                foreach (PropertyData property in item.Properties)
                {
                    System.Console.WriteLine(property.Name);
                    if (!property.Name.Equals("DefaultIPGateway") || property.Value == null)
                    {
                        continue;
                    }

                    string[] gateways = property.Value as string[];
                    foreach (string gateway in gateways)
                    {
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Builds an SNMPv1 request by hand in BER encoding, sends it over UDP to port 161, and
        /// returns the buffer after one receive attempt. mibstring must be a dotted numeric OID
        /// starting with "1.3". Every length is a single byte, so Convert.ToByte throws once a
        /// length exceeds 255.
        /// </summary>
        public byte[] snmp_get(string request, string host, string community, string mibstring)
        {
            byte[] packet = new byte[1024];
            byte[] oidBytes = new byte[1024];
            int communityLength = community.Length;
            string[] arcs = mibstring.Split(new char[] { '.' });
            int oidLength = arcs.Length;
            int next = 0;
            int arcCount = oidLength;
            // OID components above 127 take two bytes, 128 + n/128 followed by n % 128. For
            // example, 297 becomes 130, 41. This covers values up to 16383; larger values make
            // Convert.ToByte throw. oidLength grows by one for each two-byte component.
            for (int i = 0; i < arcCount; i++)
            {
                int arc = System.Convert.ToInt16(arcs[i]);
                if (arc > 127)
                {
                    oidBytes[next] = System.Convert.ToByte(128 + arc / 128);
                    oidBytes[next + 1] = System.Convert.ToByte(arc - arc / 128 * 128);
                    next += 2;
                    oidLength++;
                }
                else
                {
                    oidBytes[next] = System.Convert.ToByte(arc);
                    next++;
                }
            }

            // Total message length. The fixed parts add up to 29 bytes plus the community length
            // plus the OID content bytes (oidLength - 1, because "1.3" packs into one byte). For
            // community "public" and a six-component OID with no component above 127: 29 + 6 + 5 =
            // 40.
            int messageLength = 29 + communityLength + oidLength - 1;
            int pos = 0;
            // 48 is the BER SEQUENCE tag that opens the message, followed by version INTEGER 0
            // (SNMPv1) and the community as an OCTET STRING.
            packet[pos++] = 48;
            packet[pos++] = System.Convert.ToByte(messageLength - 2);
            packet[pos++] = 2;
            packet[pos++] = 1;
            packet[pos++] = 0;
            packet[pos++] = 4;
            packet[pos++] = System.Convert.ToByte(communityLength);
            byte[] communityBytes = System.Text.Encoding.ASCII.GetBytes(community);
            for (int i = 0; i < communityBytes.Length; i++)
            {
                packet[pos++] = communityBytes[i];
            }

            // 160 is the GetRequest PDU tag. Any other request value sends 161, GetNextRequest.
            if (request == "get")
            {
                packet[pos++] = 160;
            }
            else
            {
                packet[pos++] = 161;
            }

            packet[pos++] = System.Convert.ToByte(20 + oidLength - 1);
            // Request ID is a 4-byte INTEGER with value 1, and error status and error index are
            // both INTEGER 0.
            packet[pos++] = 2;
            packet[pos++] = 4;
            packet[pos++] = 0;
            packet[pos++] = 0;
            packet[pos++] = 0;
            packet[pos++] = 1;
            packet[pos++] = 2;
            packet[pos++] = 1;
            packet[pos++] = 0;
            packet[pos++] = 2;
            packet[pos++] = 1;
            packet[pos++] = 0;
            // Opens the varbind list and the single varbind; each length excludes its own two
            // header bytes.
            packet[pos++] = 48;
            packet[pos++] = System.Convert.ToByte(6 + oidLength - 1);
            packet[pos++] = 48;
            packet[pos++] = System.Convert.ToByte(6 + oidLength - 1 - 2);
            packet[pos++] = 6;
            packet[pos++] = System.Convert.ToByte(oidLength - 1);
            // 43 is the BER packing of the first two arcs, 40 × 1 + 3. The copy loop therefore
            // starts at index 2 and skips "1" and "3".
            packet[pos++] = 43;
            for (int i = 2; i < oidLength; i++)
            {
                packet[pos++] = oidBytes[i];
            }

            // The varbind value is NULL (tag 5, length 0), as a get request carries no value.
            packet[pos++] = 5;
            packet[pos++] = 0;
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 5000);
            // Resolves the host name and sends to its first resolved address on SNMP port 161.
            IPHostEntry hostEntry = Dns.Resolve(host);
            IPEndPoint agentEndPoint = new IPEndPoint(hostEntry.AddressList[0], 161);
            EndPoint endPoint = agentEndPoint;
            // Only the first messageLength bytes of the 1024-byte buffer are sent.
            socket.SendTo(packet, messageLength, SocketFlags.None, agentEndPoint);
            try
            {
                // The reply overwrites the same buffer in place. If the receive throws, the buffer
                // still holds the request bytes.
                socket.ReceiveFrom(packet, ref endPoint);
            }
            catch (SocketException)
            {
                // A first byte of 255 marks a timeout or socket error; a real reply starts with
                // the SEQUENCE tag 48.
                packet[0] = byte.MaxValue;
            }

            socket.Close();
            return packet;
        }

        /// <summary>
        /// Joins the OID arcs with dots, for example {1, 3, 6} becomes "1.3.6". An empty array
        /// gives "".
        /// </summary>
        private string InstanceToString(uint[] inst)
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            foreach (uint arc in inst)
            {
                if (stringBuilder.Length == 0)
                {
                    stringBuilder.Append(arc);
                }
                else
                {
                    stringBuilder.AppendFormat(".{0}", arc);
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Sends one SNMPv2c Get with community "public" and three variables. When the host
        /// matches, it appends an entry to the stored device list. It returns "" for no reply or an
        /// error status, null if the request throws, and string.Empty otherwise, so the return
        /// value does not show whether a device was recorded.
        /// </summary>
        private string getNameTypeByIP(string strIP)
        {
            OctetString community = new OctetString("public");
            AgentParameters aparams = new AgentParameters(community);
            aparams.Version = SnmpVersion.Ver2;
            IpAddress address = new IpAddress(strIP);
            // Agent port 161, 1000 ms timeout and 1 retry.
            UdpTarget udpTarget = new UdpTarget((IPAddress)address, 161, 1000, 1);
            Pdu pdu = new Pdu(PduType.Get);
            // The reply's VbList keeps this order, which the index-based reads below rely on.
            pdu.VbList.Add("1.3.6.1.2.1.25.3.2.1.2.1");
            pdu.VbList.Add("1.3.6.1.4.1.2699.1.2.1.2.1.1.3.1");
            pdu.VbList.Add(".1.3.6.1.2.1.1.5.0");
            try
            {
                SnmpV2Packet snmpV2Packet = (SnmpV2Packet)udpTarget.Request(pdu, aparams);
                if (snmpV2Packet == null)
                {
                    return "";
                }

                if (snmpV2Packet.Pdu.ErrorStatus != 0)
                {
                    return "";
                }

                // The list is read before checking, and the whole updated string is written back
                // on a match.
                string devices = INIFileUtil.IniReadConfValue("a3device", "devices");
                // 1.3.6.1.2.1.25.3.1.5 is the HOST-RESOURCES-MIB printer device type. A host is
                // recorded only if it is a printer, its second value splits into exactly two lines
                // with the first ending in "SYDALIA", and its sysName equals a known device name
                // that also ends the second line.
                if ("1.3.6.1.2.1.25.3.1.5".Equals(snmpV2Packet.Pdu.VbList[0].Value.ToString()))
                {
                    string sysName = snmpV2Packet.Pdu.VbList[2].Value.ToString();
                    string[] lines = snmpV2Packet.Pdu.VbList[1].Value.ToString().Split(new char[] { '\n' });
                    if (2 == lines.Length && lines[0].EndsWith("SYDALIA"))
                    {
                        int count = GlobalClass.device_names.Length;
                        for (int i = 0; i < count; i++)
                        {
                            if (sysName.Equals(GlobalClass.device_names[i]) && lines[1].EndsWith(GlobalClass.device_names[i]))
                            {
                                devices = devices + GlobalClass.device_names[i] + "(" + strIP + ");";
                                INIFileUtil.IniWriteConfValue("a3device", "devices", devices);
                                // Pushing i past count ends the loop after the first matching
                                // name.
                                i = count + 2;
                            }
                        }
                    }
                }
            }
            catch
            {
                udpTarget.Dispose();
                return null;
            }

            udpTarget.Dispose();
            return string.Empty;
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Setting label1 to text containing "完成" is what starts the SNMP phase: both the ARP
        /// branch of findHosts and the last ping completion set it. Each collected address is
        /// then queried in turn, and the form closes even when no host answered.
        /// </summary>
        private void label1_TextChanged(object sender, System.EventArgs e)
        {
            if (!label1.Text.Contains("完成"))
            {
                return;
            }

            System.Console.WriteLine("[" + System.DateTime.Now.ToString("HH:mm:ss ffffff") + "] ping end");
            // Queries run one at a time on the UI thread, each bounded by the SNMP target's
            // timeout, with the bar advancing after each host.
            if (GlobalClass.ok_ip.Count > 0)
            {
                int count = GlobalClass.ok_ip.Count;
                progressBar1.Maximum = count;
                progressBar1.Minimum = 0;
                progressBar1.Value = 0;
                for (int i = 0; i < count; i++)
                {
                    getNameTypeByIP(GlobalClass.ok_ip[i]);
                    progressBar1.Value += 1;
                }
            }

            // Closes the form once all queries are done; the results are left in the INI file.
            Close();
        }

        /// <summary>
        /// Disposes designer-created components when the form is disposed explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. label1's initial text is set before its TextChanged handler is
        /// attached, so it does not trigger the SNMP phase. Hooking Load is what starts discovery.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            button1 = new Button();
            progressBar1 = new ProgressBar();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(53, 88);
            label1.Name = "label1";
            label1.Size = new Size(143, 12);
            label1.TabIndex = 1;
            label1.Text = "正在搜索设备，请稍候...";
            label1.TextChanged += label1_TextChanged;
            button1.Location = new Point(293, 87);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 2;
            button1.Text = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Visible = false;
            button1.Click += button1_Click;
            progressBar1.Location = new Point(54, 26);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(302, 40);
            progressBar1.TabIndex = 3;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.LightCyan;
            base.ClientSize = new System.Drawing.Size(401, 130);
            base.Controls.Add(progressBar1);
            base.Controls.Add(button1);
            base.Controls.Add(label1);
            MaximizeBox = false;
            MinimizeBox = false;
            base.Name = "Form1";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "查找设备";
            base.Load += Form1_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
