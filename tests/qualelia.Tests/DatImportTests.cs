using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using qualelia.HD.Client.Files;
using qualelia.HD.Common;
using qualelia.nordaVo;
using Xunit;

namespace qualelia.Tests
{
    public class DatImportTests
    {
        internal static string WriteDat(string dir, string name, string start, string end, bool complete = true)
        {
            var text = new MemoryStream();
            var w = new BinaryWriter(text);
            w.Write(5L * 1000000); w.Write(2); w.Write(Encoding.UTF8.GetBytes("on"));
            byte[] texts = text.ToArray();
            string header = "QDAT 1\nstarttime=" + start + "\nendtime=" + end + "\n$PDA_UtcOffset=+01:00\nclk=0.001\n[module 1]\nname=Press\n"
                + "[channel]\nmodule=1\nnumber=1\nname=Force\nunit=kN\n$PDA_Typ=nr_real\nxbase=0.5\nbytes=12\n"
                + "[channel]\nmodule=1\nnumber=2\nname=Note\n$PDA_Typ=text\nbytes=" + texts.Length + "\n" + (complete ? "END\n" : "");
            string path = Path.Combine(dir, name);
            using (var file = new BinaryWriter(File.Create(path)))
            {
                file.Write(Encoding.UTF8.GetBytes(header));
                foreach (float f in new[] { 1.5f, 2.5f, 3.5f })
                    file.Write(f);
                file.Write(texts);
            }
            return path;
        }

        private static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "datimport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // the importer reaches the block reads of a channel by reflection, as the test does
        private static object Call(QualeliaFileChannelReader channel, string method, object[] args)
        {
            return channel.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(channel, args);
        }

        [Fact]
        public void ReaderReadsChannelsInfoFieldsAndSamples()
        {
            string path = WriteDat(NewDir(), "a.dat", "2024-01-02 10:00:00", "2024-01-02 10:00:01.5");
            using (var reader = new QualeliaFileReader())
            {
                reader.Open(path, null);
                Assert.Equal("0.001", reader.InfoFields["clk"]);
                Assert.Equal("Press", reader.Modules[1].InfoFields["name"]);
                var channels = reader.Channels.Cast<QualeliaFileChannelReader>().ToList();
                Assert.Equal(new[] { "Force", "Note" }, channels.Select(c => c.Name));
                Assert.Equal("[1:1]", channels[0].GetID().ToString());
                Assert.True(channels[0].Analog && channels[1].Text);
                Assert.Equal(0.5f, channels[0].GetXBase(XBaseType.Time));

                var buffer = new byte[64];
                GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                try
                {
                    Assert.Equal(12UL, Call(channels[0], "InitIncrementalBlobRead", new object[] { XBaseType.Time, false, 0f, 0f }));
                    var block = new object[] { pin.AddrOfPinnedObject(), 64, 0, 0L };
                    Call(channels[0], "IncrementalBlobRead", block);
                    Assert.Equal(12, block[2]);
                    Assert.Equal(new[] { 1.5f, 2.5f, 3.5f }, Enumerable.Range(0, 3).Select(i => BitConverter.ToSingle(buffer, i * 4)));

                    Call(channels[1], "InitIncrementalBlobRead", new object[] { XBaseType.Time, true, 0f, 0f });
                    block = new object[] { pin.AddrOfPinnedObject(), 64, 0, 0L };
                    Call(channels[1], "IncrementalBlobRead", block);
                    Assert.Equal("on", Encoding.UTF8.GetString(buffer, 0, (int)block[2]));
                    Assert.Equal(5000000L, block[3]);
                }
                finally
                {
                    pin.Free();
                }
            }
        }

        [Fact]
        public void ScanListsDatFilesWithTheirTimeRanges()
        {
            string dir = NewDir();
            WriteDat(dir, "a.dat", "2024-01-02 10:00:00", "2024-01-02 10:00:01.5");
            WriteDat(dir, "b.dat", "2024-01-02 11:00:00", "2024-01-02 11:30:00");
            WriteDat(dir, "busy.dat", "2024-01-02 12:00:00", "2024-01-02 12:00:00", false);
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not a measurement");

            var items = new DirectoryInfo(dir).EnumerateFiles("*.dat").OrderBy(f => f.Name)
                .Select(f => new DatItem(f, null, TimeRangeUtc.Invalid, null)).ToList();
            foreach (DatItem item in items)
                item.Range = hdcfj.hdcfq(new UncPath(item.File.DirectoryName), item.File.Name);

            Assert.Equal(new[] { "a.dat", "b.dat", "busy.dat" }, items.Select(i => i.File.Name));
            Assert.Equal(new DateTime(2024, 1, 2, 9, 0, 0).Ticks, items[0].Range.StartTicks);
            Assert.Equal(new DateTime(2024, 1, 2, 10, 30, 0).Ticks, items[1].Range.StopTicks);
            Assert.False(items[2].Range.IsValid());
        }

        [Fact]
        public void HdReaderConnectRefusesWithoutLicence()
        {
            using (var reader = new QualeliaHDReader())
            {
                var error = Assert.Throws<Exception>(() => reader.Connect("localhost", 9180));
                Assert.Equal("No license for qualeliaHD access.", error.Message);
            }
        }
    }
}
