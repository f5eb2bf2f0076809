/*
 * Covers the Cidcar, CustomerOne and OneDealer adapters in a common way. Each builds the client,
 * runs a seeds or cars export into a temp directory, expects no reported errors, and checks
 * selected CSV fields or deserialized XML. The seeds runs set a Seeds2 as serviceObject, and the
 * CustomerOne full cars run sets a Cars. Each adapter writes its own column layout, so Cidcar
 * fields are taken by position while CustomerOne and OneDealer rows are matched by quoted values.
 * A final test calls each adapter's staticTestConnection with a right and a wrong password.
 */
using System;
using System.IO;
using System.Linq;
using DalneMex.Connect;
using DalneMex.Connect.Dms;
using DalneMex.Connect.Service;
using Xunit;

namespace DalneMex.Tests
{
    /// <summary>
    /// cidcar, CustomerOne and OneDealer against their stand-in databases.
    /// </summary>
    public class OtherDmsTests
    {
        /// <summary>
        /// Both flags switch together: true,true adds the contract column and the view's date,
        /// while false,false leaves both out.
        /// </summary>
        [Theory]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public void cidcarSeedsExportWritesKFRRecords(bool terminLetzter, bool fzgVertrag)
        {
            var client = StandIns.client("Cidcar");
            client.seedsCidcarUseViewTerminLetzter = terminLetzter;
            client.seedsCidcarUseFzgVertrag = fzgVertrag;
            string dir = StandIns.tempDir();
            var reports = new Reports();
            Assert.True(new Cidcar(client) { serviceObject = new Seeds2(client) }.fetchLantatecSeedsData(dir, reports.report));
            Assert.Empty(reports.errors);

            string[] customers = StandIns.lines(dir, "Kunden.csv");
            // deleted customers stay out
            Assert.Equal(3, customers.Length);
            string[] lorenz = customers[1].Split(';');
            Assert.Equal(new[] { "K", "A", "1001", "Herr", "Dr.", "Gerd", "Lorenz" }, lorenz.Take(7));
            Assert.Equal("1968-05-02", lorenz[17]);
            // the manufacturer's consent wins while it has a marketing consent, also without a letter flag ...
            Assert.Equal(new[] { "J", "", "J", "N", "N", "N", "1", "Hersteller" }, lorenz.Skip(25));
            // ... else the latest consent of any kind
            Assert.Equal(new[] { "3", "Autohaus" }, customers[2].Split(';').Skip(31));

            string[] car = StandIns.lines(dir, "Fahrzeuge.csv")[1].Split(';');
            // The contract flag adds exactly one column, 31 fields instead of 30, and its value
            // sits at index 30.
            Assert.Equal(fzgVertrag ? 31 : 30, car.Length);
            Assert.Equal("HB2", car[18]);
            // last workshop visit: the latest order, and the view's date only when the view is used
            Assert.Equal(DateTime.Today.AddDays(-5).ToString("yyyy-MM-dd"), car[16]);
            // Without the view, index 17 is left empty rather than filled from another date.
            Assert.Equal(terminLetzter ? DateTime.Today.AddDays(-12).ToString("yyyy-MM-dd") : "", car[17]);
            if (fzgVertrag)
                Assert.Equal(DateTime.Today.AddDays(400).ToString("yyyy-MM-dd"), car[30]);
            // the 1901-01-01 placeholder is an empty date
            Assert.Equal("", StandIns.lines(dir, "Fahrzeuge.csv")[2].Split(';')[11]);

            string[] invoices = StandIns.lines(dir, "Rechnungen.csv");
            Assert.Equal(2, invoices.Length);
            Assert.StartsWith("R;0004711/01;RE00000815;", invoices[1]);
        }

        [Fact]
        public void customerOneSeedsAndCarsExports()
        {
            var client = StandIns.client("CustomerOne");
            // This flag makes the export write Fahrzeugkaeufe.csv, checked below.
            client.seedsTransferVehicleorders = true;
            string dir = StandIns.tempDir();
            var reports = new Reports();
            Assert.True(new CustomerOne(client) { serviceObject = new Seeds2(client) }.fetchLantatecSeedsData(dir, reports.report));
            Assert.Empty(reports.errors);
            string[] customers = StandIns.lines(dir, "Kunden.csv");
            // CustomerOne keeps a header of source column names and quotes every value, so rows
            // are matched by quoted substrings.
            Assert.StartsWith("GGUID;GWISCONTACT;", customers[0]);
            // the company carries its first contact person
            Assert.Contains(customers, row => row.StartsWith("\"C-100\"") && row.Contains("\"P-101\";\"Petersen\";\"Jan\""));
            Assert.Contains(StandIns.lines(dir, "Fahrzeuge.csv"), row => row.Contains("\"WDB9634031L000011\"") && row.Contains("\"30100\"") && row.Contains("\"Petersen\""));
            Assert.Contains(StandIns.lines(dir, "Fahrzeugkaeufe.csv"), row => row.StartsWith("\"V-1\"") && row.Contains("\"30200\""));

            // current and recently sold offers, not the one sold 90 days ago
            Assert.Equal(1, new CustomerOne(client) { serviceObject = new Cars(client) }.fetchLantatecCarsData(dir, reports.report, false, false));
            LantatecCarsData data = read(Path.Combine(dir, "semagcars1.xml"));
            // The two remaining offers come out in this order.
            Assert.Equal(new[] { "G-1001", "G-1002" }, data.caroffers.Select(o => o.KommissionsNr));
            // a trailing incomplete group after complete ones is added too
            Assert.Equal(new[] { "Sitzheizung", "Navigationssystem Comand", "Klimaanlage" }, data.caroffers[0].extras.Select(e => e.Ausstattungstext));
            Assert.Equal(new[] { "Scheckheft", "Nichtraucher" }, data.caroffers[0].properties.Select(p => p.Text));

            // delta: changed within carsDeltaExport minutes
            client.carsDeltaExport = 10;
            // Only G-1001 passes the 10-minute window; this run sets no serviceObject and still
            // returns one file.
            Assert.Equal(1, new CustomerOne(client).fetchLantatecCarsData(dir, reports.report, true, false));
            Assert.Equal(new[] { "G-1001" }, read(Path.Combine(dir, "semagcars1.xml")).caroffers.Select(o => o.KommissionsNr));
            Assert.Empty(reports.errors);
        }

        [Fact]
        public void oneDealerSeedsRowsQuoteTextAndHexBytes()
        {
            var client = StandIns.client("OneDealer");
            string dir = StandIns.tempDir();
            var reports = new Reports();
            Assert.True(new OneDealer(client) { serviceObject = new Seeds2(client) }.fetchLantatecSeedsData(dir, reports.report));
            Assert.Empty(reports.errors);
            string[] customers = StandIns.lines(dir, "Kunden.csv");
            Assert.StartsWith("CustomerID;CustomerType;", customers[0]);
            // one row per customer, with its first contact
            Assert.Equal(3, customers.Length);
            // OneDealer quotes text values; the fifth field is an empty quoted string.
            Assert.StartsWith("\"C0001\";\"P\";\"F\";\"Frau\";\"\";\"Mia\";\"Roth\";", customers[1]);
            Assert.Contains("\"K1\"", customers[1]);
            // A quote inside a value is doubled within the quoted field, so Werkstatt "Blitz" KG
            // is written as "Werkstatt ""Blitz"" KG".
            Assert.Contains("\"Werkstatt \"\"Blitz\"\" KG\"", customers[2]);
            string car = StandIns.lines(dir, "Fahrzeuge.csv")[1];
            Assert.StartsWith("\"V1\";\"C0001\";\"WDD1180121N000051\";", car);
            // The byte field is written unquoted as hex digits, unlike the quoted text fields
            // around it.
            Assert.Contains(";0710ABC1;", car);
        }

        [Fact]
        public void connectionTests()
        {
            // Each adapter returns true for the matching password and false for a wrong one,
            // without throwing.
            Assert.True(Cidcar.staticTestConnection("Cidcar", "dms", "dms"));
            Assert.False(Cidcar.staticTestConnection("Cidcar", "dms", "falsch"));
            Assert.True(CustomerOne.staticTestConnection("CustomerOne", "dms", "dms"));
            Assert.False(CustomerOne.staticTestConnection("CustomerOne", "dms", "falsch"));
            Assert.True(OneDealer.staticTestConnection("OneDealer", "dms", "dms"));
            Assert.False(OneDealer.staticTestConnection("OneDealer", "dms", "falsch"));
        }

        /// <summary>
        /// Same XmlSerializer read as in the other test classes; the file is closed once the object
        /// is built.
        /// </summary>
        static LantatecCarsData read(string path)
        {
            using (var reader = new StreamReader(path))
                return (LantatecCarsData)new System.Xml.Serialization.XmlSerializer(typeof(LantatecCarsData)).Deserialize(reader);
        }
    }
}
