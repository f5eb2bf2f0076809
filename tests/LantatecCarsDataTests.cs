/*
 * Checks that LantatecCarsData.save splits its entries into numbered files named after savePath,
 * that an empty export still yields one file, and that LantatecCarsDataAllCustomers writes a bare
 * file name into the working directory. The savePath fields are static, so setting them here
 * changes where every later save in the process writes.
 */
using System;
using System.IO;
using DalneMex.Connect;
using Xunit;

namespace DalneMex.Tests
{
    public class LantatecCarsDataTests
    {
        [Fact]
        public void saveSplitsEntriesIntoTheNumberedFilesThatCarsReads()
        {
            // A GUID-named directory keeps this test's files apart from other runs; it is deleted
            // at the end.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "semagcars-" + Guid.NewGuid())).FullName;
            LantatecCarsData.savePath = Path.Combine(dir, "semagcars.xml");
            // With entriesMax 2 the five entries fill three files in this order: customer and car,
            // then job and caroffer, then the offer job alone.
            var data = new LantatecCarsData { kundennr = "K1", standort = "S1", vorsystem = "CARE", entriesMax = 2 };
            data.addCustomer(new LantatecCarsDataCustomer { kd_nr = "100" });
            data.addCar(new LantatecCarsDataCar { fin = "WVW1" });
            data.addJob(new LantatecCarsDataJob { auftrag_nr = "A1" });
            data.addCaroffer(new LantatecCarsDataCaroffer { KommissionsNr = "K7" });
            data.addOfferJob(new LantatecCarsDataJob { auftrag_nr = "R9" });
            data.save();

            Assert.Equal(3, data.fileCount);
            // Nothing is written beyond fileCount.
            Assert.False(File.Exists(Path.Combine(dir, "semagcars4.xml")));
            var first = read(Path.Combine(dir, "semagcars1.xml"));
            // The first file carries the header fields kundennr and vorsystem.
            Assert.Equal("K1", first.kundennr);
            Assert.Equal("CARE", first.vorsystem);
            Assert.Equal("100", first.customers[0].kd_nr);
            Assert.Equal("WVW1", first.cars[0].fin);
            var second = read(Path.Combine(dir, "semagcars2.xml"));
            Assert.Equal("A1", second.jobs[0].auftrag_nr);
            Assert.Equal("K7", second.caroffers[0].KommissionsNr);
            var third = read(Path.Combine(dir, "semagcars3.xml"));
            Assert.Equal("R9", third.offerJobs[0].auftrag_nr);
            Assert.Empty(third.jobs);

            // An empty export still writes one file.
            var empty = new LantatecCarsData { entriesMax = 2 };
            empty.save();
            Assert.Equal(1, empty.fileCount);
            // This overwrites the semagcars1.xml written above, which now holds no customers.
            Assert.Empty(read(Path.Combine(dir, "semagcars1.xml")).customers);

            // A bare file name is saved in the working directory.
            string workingDirectory = Environment.CurrentDirectory;
            // CurrentDirectory is process-wide, so it is restored in finally even if an assertion
            // throws.
            Environment.CurrentDirectory = dir;
            try
            {
                LantatecCarsDataAllCustomers.savePath = "semagcars_all.xml";
                new LantatecCarsDataAllCustomers { kundennr = "K1" }.save();
                Assert.Equal("K1", LantatecCarsDataAllCustomers.loadStrict(Path.Combine(dir, "semagcars_all.xml")).kundennr);
            }
            finally
            {
                Environment.CurrentDirectory = workingDirectory;
            }
            Directory.Delete(dir, true);
        }

        static LantatecCarsData read(string path)
        {
            using (var reader = new StreamReader(path))
                return (LantatecCarsData)new System.Xml.Serialization.XmlSerializer(typeof(LantatecCarsData)).Deserialize(reader);
        }
    }
}
