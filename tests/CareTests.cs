/*
 * Runs the Care adapter through inventory, seeds and cars exports, brand discovery and the
 * connection check, each against the "Care" client and a fresh temp directory. Outputs are read
 * back as CSV lines or as deserialized LantatecCarsData XML. Individual fields are located by
 * their index in the semicolon-split row, so a column added or moved in an export shifts these
 * indexes. The inventory and cars tests rerun an export on the same client and directory after
 * changing settings, relying on the second run to overwrite the first run's files.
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
    public class CareTests
    {
        [Fact]
        public void inventorySortsPartsIntoAktUeberSchrott()
        {
            var client = StandIns.client("Care");
            string dir = StandIns.tempDir();
            var reports = new Reports();
            Assert.True(new Care(client).fetchInventoryData(dir, reports.report));
            Assert.Empty(reports.errors);
            // All three files are read after the single default run, before any setting is
            // changed.
            string[] akt = StandIns.lines(dir, "akt.csv"), ueber = StandIns.lines(dir, "ueber.csv"), schrott = StandIns.lines(dir, "schrott.csv");
            // Only the header prefix with the DMS name is checked.
            Assert.StartsWith("###001;DalneMex1.4.2.3-Care-;1;", akt[0]);
            // summed over subsidiaries, latest dates, semicolons stripped
            Assert.Contains(akt, row => row.StartsWith("A100200;Oelfilter Benzin;6;"));
            // A555666 goes to schrott with quantity 3 and must not also appear in akt.
            Assert.DoesNotContain(akt, row => row.StartsWith("A555666"));
            Assert.Contains(schrott, row => row.StartsWith("A555666;Zierleiste;3;"));
            Assert.Contains(ueber, row => row.StartsWith("B300400;"));
            // the selection mask A*,B* leaves C777888 out, stock 0 is never exported
            Assert.DoesNotContain(akt.Concat(ueber).Concat(schrott), row => row.StartsWith("C777888") || row.StartsWith("A999000"));

            // with "received", a part received in the window but issued recently is slow-moving too
            client.partsSelectionDateBasis = "received";
            // Both following runs use the same 30-day window, so A100200 moving in and out of
            // ueber.csv depends only on the date basis.
            client.partsUpperDateDays = 30;
            Assert.True(new Care(client).fetchInventoryData(dir, reports.report));
            Assert.Contains(StandIns.lines(dir, "ueber.csv"), row => row.StartsWith("A100200;"));
            // With the issued date as basis, A100200's recent issue keeps it out of ueber.csv.
            client.partsSelectionDateBasis = "issued";
            Assert.True(new Care(client).fetchInventoryData(dir, reports.report));
            Assert.DoesNotContain(StandIns.lines(dir, "ueber.csv"), row => row.StartsWith("A100200;"));
        }

        /// <summary>
        /// The three cases take consent from RRBPREP alone, from both tables as a comma-separated
        /// list, and from RRBUREP alone; only the RRBPREP case expects "N".
        /// </summary>
        [Theory]
        [InlineData("RRBPREP")]
        [InlineData("RRBUREP, RRBPREP")]
        [InlineData("RRBUREP")]
        public void seedsExportWritesCustomersCarsAndInvoices(string dseTable)
        {
            var client = StandIns.client("Care");
            client.seedsCareDseTable = dseTable;
            string dir = StandIns.tempDir();
            var reports = new Reports();
            var care = new Care(client) { serviceObject = new Seeds2(client) };
            Assert.True(care.fetchLantatecSeedsData(dir, reports.report));
            Assert.Empty(reports.errors);
            // The run still returns true with no errors, yet a message starting "Fehler:
            // Rückgabewert war" is expected, so this problem is reported only as a message.
            Assert.Contains(reports.messages, m => m.StartsWith("Fehler: Rückgabewert war"));

            string[] customers = StandIns.lines(dir, "Kunden.csv");
            Assert.Equal(3, customers.Length);
            string[] anna = customers[1].Split(';');
            // A customer row has exactly 32 fields; index 17 holds "Frau" and index 19 the consent
            // flag.
            Assert.Equal(32, anna.Length);
            Assert.Equal(new[] { "1", "01", "1001", "Anna", "Becker" }, anna.Take(5));
            Assert.Equal("Frau", anna[17]);
            // consent: RRBUREP's newest row, RRBPREP's row, or the newer of both
            Assert.Equal(dseTable == "RRBPREP" ? "N" : "J", anna[19]);

            string[] cars = StandIns.lines(dir, "Fahrzeuge.csv");
            string[] golf = cars.Single(row => row.Contains("WVWZZZ1KZAW000001")).Split(';');
            // A car row has exactly 43 fields; indexes 20 and 23 hold six-digit year-month values.
            Assert.Equal(43, golf.Length);
            Assert.Equal("202703", golf[20]);
            Assert.Equal("202704", golf[23]);
            Assert.Equal("Max", golf[40]);

            string[] invoices = StandIns.lines(dir, "Rechnungen.csv");
            // The header plus one invoice, and the header plus two positions.
            Assert.Equal(2, invoices.Length);
            Assert.StartsWith("A5001;7001;", invoices[1]);
            Assert.Equal(3, StandIns.lines(dir, "Rechnungspositionen.csv").Length);
        }

        [Fact]
        public void carsExportFullAndDelta()
        {
            var client = StandIns.client("Care");
            client.carsTransferCaroffers = true;
            client.carsClientId = "K1";
            string dir = StandIns.tempDir();
            var reports = new Reports();
            var care = new Care(client) { serviceObject = new Cars(client) };
            // The first flag false asks for the full export, which fits one file; the delta run
            // below passes true.
            Assert.Equal(1, care.fetchLantatecCarsData(dir, reports.report, false, false));
            Assert.Empty(reports.errors);
            LantatecCarsData data = read(Path.Combine(dir, "semagcars1.xml"));
            Assert.Equal("CARE", data.vorsystem);
            Assert.Equal("K1", data.kundennr);
            Assert.Equal(new[] { "1001", "1002" }, data.customers.Select(c => c.kd_nr));
            // external consent replaces the internal one when its comment says so
            Assert.Equal("J", data.customers[1].dse_post);
            LantatecCarsDataCar golf = data.cars.Single(c => c.fin == "WVWZZZ1KZAW000001");
            Assert.Equal("2021-03-15", golf.erstzulassung);
            // The expected value uses next year's March with day 00, derived from today's year so
            // the test does not depend on when it runs.
            Assert.Equal((DateTime.Today.Year + 1) + "-03-00", golf.hu_au);
            // six digits are yyMMdd of the 1900s
            Assert.Equal("1999-06-10", data.cars.Single(c => c.fin == "WVGZZZ5NZLW000002").erstzulassung);
            Assert.Equal("1", data.jobs.Single(j => j.auftrag_nr == "A5001").als_einnahme_einrechnen);

            // The single caroffer's fields, numbers and dates included, are strings, so every
            // comparison here is textual.
            LantatecCarsDataCaroffer offer = data.caroffers.Single();
            Assert.Equal("D", offer.FahrzeugHerkunft);
            Assert.Equal("1", offer.GfgAufbau);
            Assert.Equal("2", offer.KzUnfallfahrzeug);
            Assert.Equal("Unfallschaden hinten", offer.Vorschaeden);
            Assert.Equal("12345", offer.Neupreis);
            Assert.Equal("2024-03-05", offer.Lieferdatum);
            Assert.Equal("1", offer.Vorlauf);
            Assert.Equal("FREI", offer.StatusIntern);
            Assert.Equal("J", offer.GarantieKnz);
            Assert.Equal(new[] { "Sitzheizung", "Navigationssystem" }, offer.extras.Select(e => e.Ausstattungstext));
            // The offer's job appears in offerJobs and in semagcars_allOffers.xml under the
            // commission number.
            Assert.Equal("24/D1234", data.offerJobs.Single().kommission_nr);
            Assert.Contains("24/D1234", File.ReadAllText(Path.Combine(dir, "semagcars_allOffers.xml")));
            Assert.Contains("<kd_nr>1002</kd_nr>", File.ReadAllText(Path.Combine(dir, "semagcars_all.xml")));

            // delta: only what changed today, no jobs
            File.Delete(Path.Combine(dir, "semagcars1.xml"));
            // semagcars1.xml was deleted just before, so reading it now proves this delta run
            // wrote it and no leftover is read.
            Assert.Equal(1, new Care(client) { serviceObject = new Cars(client) }.fetchLantatecCarsData(dir, reports.report, true, false));
            data = read(Path.Combine(dir, "semagcars1.xml"));
            Assert.Equal(new[] { "1001" }, data.customers.Select(c => c.kd_nr));
            Assert.Empty(data.jobs);
        }

        [Fact]
        public void brandsAndConnectionTest()
        {
            // Brands come back as one comma-separated string; they are sorted because the test
            // does not rely on their order.
            Assert.Equal(new[] { "AU", "SK", "VW" }, Care.staticDiscoverBrands(StandIns.client("Care")).Split(',').OrderBy(b => b));
            Assert.True(Care.staticTestConnection("Care", "dms", "dms"));
            Assert.False(Care.staticTestConnection("Care", "dms", "falsch"));
        }

        /// <summary>
        /// Deserializes one cars file with XmlSerializer; the using block closes the file once the
        /// object is built.
        /// </summary>
        static LantatecCarsData read(string path)
        {
            using (var reader = new StreamReader(path))
                return (LantatecCarsData)new System.Xml.Serialization.XmlSerializer(typeof(LantatecCarsData)).Deserialize(reader);
        }
    }
}
