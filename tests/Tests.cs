/*
 * Drives the device search, the SNMP request helper, the model table, the gateway lookup and the
 * INI storage against the hosts of the network the tests run in. Parallel runs are disabled
 * because the tests share config.ini and the static lists in GlobalClass.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace csharp_snmp.Tests
{
    /// <summary>
    /// Run inside the stand-in LAN (stubs/lan) as ./test.sh does: the tests marked lan=16 with
    /// `stubs/lan up 16`, the others with `stubs/lan up 24`.
    /// </summary>
    public class Tests
    {
        /// <summary>Starts the program as Program does; it searches on Load and closes when done.</summary>
        private static string[] Search()
        {
            // Seeding a stale entry lets the assertions show that a search replaces the stored
            // list rather than adding to it, since no expected array holds OLD.
            INIFileUtil.IniWriteConfValue("a3device", "devices", "OLD(192.168.77.99);");
            Application.Run(new Form1());
            // Entries are "MODEL(ip)" joined by ';'. RemoveEmptyEntries drops the empty piece
            // after a trailing ';', and sorting removes any dependence on the order in which
            // devices answered.
            string[] devices = INIFileUtil.IniReadConfValue("a3device", "devices").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            Array.Sort(devices);
            return devices;
        }

        [Fact]
        public void SearchOfA24PingsTheSubnetAndRecordsOnlyTheKnownPrinters()
        {
            Assert.Equal(new[] { "MC2510CDN(192.168.77.22)", "MC3500CDN(192.168.77.21)" }, Search());
        }

        [Fact, Trait("lan", "16")]
        public void SearchOfA16TakesTheHostsFromArpAndRecordsOnlyTheKnownPrinters()
        {
            Assert.Equal(new[] { "MC2510CDN(192.168.77.22)", "MC3500CDN(192.168.77.21)" }, Search());
        }

        [Fact]
        public void SnmpGetAsksAnAgentAndMarksNoAnswer()
        {
            Form1 form = new Form1();
            byte[] reply = form.snmp_get("get", "192.168.77.21", "public", "1.3.6.1.2.1.1.5.0");
            // 48 is 0x30, the BER SEQUENCE tag that opens every SNMP message, so the raw reply
            // message is what comes back.
            Assert.Equal(48, reply[0]);
            Assert.Contains("MC3500CDN", Encoding.ASCII.GetString(reply));
            // getnext, with an arc above 127 that takes two bytes
            reply = form.snmp_get("getnext", "192.168.77.22", "public", "1.3.6.1.4.1.2699.1.2.1.2.1.1.3");
            Assert.Equal(48, reply[0]);
            Assert.Contains("SYDALIA\nMC2510CDN", Encoding.ASCII.GetString(reply));
            // A host with no agent gives an array starting with 0xFF instead of a message.
            Assert.Equal(0xFF, form.snmp_get("get", "192.168.77.30", "public", "1.3.6.1.2.1.1.5.0")[0]);
        }

        [Fact]
        public void SetModelsAndOIDsGivesEachModelItsOID()
        {
            new Form1().setModelsAndOIDs();
            Assert.Equal(new[] { "MC2510CDN", "MC3500CDN" }, GlobalClass.models);
            Assert.Equal(new[] { "", "1.3.6.1.4.1.297.1.11.93.1.37.23.6.2" }, GlobalClass.oids);
        }

        [Fact]
        public void GetMyGateIPGivesTheGatewayThatAnswers()
        {
            Assert.Equal(new[] { "192.168.77.1" }, Form1.getMyGateIP());
        }

        [Fact]
        public void IniValuesAreReadBackAndOtherKeysStay()
        {
            // With the file deleted first, the first read checks that reading from no file gives
            // an empty string.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini"));
            Assert.Equal("", INIFileUtil.IniReadConfValue("one", "key"));
            INIFileUtil.IniWriteConfValue("one", "key", "first");
            INIFileUtil.IniWriteConfValue("two", "key", "other");
            // Section two now follows section one. This rewrite checks in-place replacement, and
            // the next write checks that a new key lands inside section one rather than at the
            // file's end, where it would fall under [two].
            INIFileUtil.IniWriteConfValue("one", "key", "second");
            INIFileUtil.IniWriteConfValue("one", "more", "added");
            Assert.Equal("second", INIFileUtil.IniReadConfValue("one", "key"));
            Assert.Equal("added", INIFileUtil.IniReadConfValue("one", "more"));
            Assert.Equal("other", INIFileUtil.IniReadConfValue("two", "key"));
            // Keys belong to their section, so "more" from section one is not seen under two.
            Assert.Equal("", INIFileUtil.IniReadConfValue("two", "more"));
            Assert.Equal("", INIFileUtil.IniReadConfValue("three", "key"));
        }
    }
}
