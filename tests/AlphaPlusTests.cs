/*
 * Exercises the AlphaPlus adapter's parts inventory, seeds CSV, cars XML and tyre price exports,
 * plus its static connection check. Each export gets a client from StandIns.client("AlphaPlus")
 * and a fresh temp directory. Each export method receives that directory and the Reports.report
 * callback and returns a success flag or a file count. The test then reads the written files back
 * through StandIns.lines. Several tests run an export twice on the same client object and
 * directory, changing settings in between, so the second run overwrites the first run's files and
 * later assertions see only the new result.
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
    public class AlphaPlusTests
    {
        [Fact]
        public void inventoryFiltersByStorageAndCompany()
        {
            var client = StandIns.client("AlphaPlus");
            // The all-storage flag and the mask "A*,B*" together decide which rows land in akt,
            // ueber and schrott; both are changed again before the second run below.
            client.partsAllStorageIds = true;
            client.partsSelectionMask = "A*,B*";
            string dir = StandIns.tempDir();
            var reports = new Reports();
            // The export must both return true and leave reports.errors empty; a true result alone
            // would not show that no error was reported through the callback.
            Assert.True(new AlphaPlus(client).fetchInventoryData(dir, reports.report));
            Assert.Empty(reports.errors);
            string[] akt = StandIns.lines(dir, "akt.csv");
            // Only the header prefix is compared: the ###001 marker, the DalneMex tag carrying the
            // DMS name, and the next field.
            Assert.StartsWith("###001;DalneMex1.4.2.3-AlphaPlus-;1;", akt[0]);
            // The receipt date is written without leading zeros as day.month.year, so it is
            // assembled from Day, Month and Year rather than a padded format; day 5 of month 3
            // appears as "5.3." followed by the year.
            DateTime received = DateTime.Today.AddDays(-40);
            // Quantity 6 is the stock with every storage and company included; the narrowed run
            // below expects 4 for the same part.
            Assert.Contains("A100200;Oelfilter;6;" + received.Day + "." + received.Month + "." + received.Year + ";", akt[1]);
            Assert.Contains(StandIns.lines(dir, "ueber.csv"), row => row.StartsWith("B300400;Bremsscheibe vorn;1;"));
            Assert.Contains(StandIns.lines(dir, "schrott.csv"), row => row.StartsWith("A555666;"));
            // A777000 is present only while all storages and companies are included; the second
            // run expects it gone.
            Assert.Contains(akt, row => row.StartsWith("A777000;"));

            // storage 1 of company 1 only
            client.partsAllStorageIds = false;
            // Clearing both "all" flags and naming company "1" makes the same part report 4
            // instead of 6 and drops A777000.
            client.partsAllCompanies = false;
            client.partsCompany = "1";
            // The same dir is reused, so akt.csv must be read again to see the second run's
            // output.
            Assert.True(new AlphaPlus(client).fetchInventoryData(dir, reports.report));
            akt = StandIns.lines(dir, "akt.csv");
            Assert.Contains(akt, row => row.StartsWith("A100200;Oelfilter;4;"));
            Assert.DoesNotContain(akt, row => row.StartsWith("A777000;"));
        }

        [Fact]
        public void seedsExportWithJobsAndMaintenanceDate()
        {
            var client = StandIns.client("AlphaPlus");
            // With the maintenance date switched on, Fahrzeuge.csv ends in a letzteWartung column:
            // the first car carries a date two days back and the second an empty last field.
            client.seedsTransferMaintenanceDate = true;
            // The selection is a raw SQL condition on b.AWNR handed over as a string, so its
            // quoting must stay valid SQL.
            client.seedsMaintenanceSelection = "TRIM(b.AWNR) like '0011__'";
            string dir = StandIns.tempDir();
            var reports = new Reports();
            // The first run sets serviceObject to a Seeds2 for the same client; the second run
            // below omits it and still expects success.
            var alphaPlus = new AlphaPlus(client) { serviceObject = new Seeds2(client) };
            Assert.True(alphaPlus.fetchLantatecSeedsData(dir, reports.report));
            Assert.Empty(reports.errors);
            string[] customers = StandIns.lines(dir, "Kunden.csv");
            // Three rows means the header plus two customers.
            Assert.Equal(3, customers.Length);
            // The row's last field is today's date in yyyy-MM-dd, so the expected string is built
            // from DateTime.Today.
            Assert.Equal("1;01;5001;Frau;Doris;Keller;Lindenweg 2;04109;Leipzig;D;0341 111;0172 111;doris.keller@example.org;1975-08-21;J;N;J;"
                + DateTime.Today.ToString("yyyy-MM-dd"), customers[1]);
            string[] cars = StandIns.lines(dir, "Fahrzeuge.csv");
            Assert.EndsWith(";letzteWartung", cars[0]);
            Assert.EndsWith(";" + DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd"), cars[1]);
            Assert.EndsWith(";", cars[2]);
            // the invoice of 400 days ago is below the fallback bound
            string[] invoices = StandIns.lines(dir, "Rechnungen.csv");
            // The fallback lower bound leaves only W8001/R9001 plus the header.
            Assert.Equal(2, invoices.Length);
            Assert.StartsWith("W8001;R9001;", invoices[1]);
            // Positions are compared on their first five fields only, so later columns may change
            // without breaking this check.
            Assert.Equal(new[] { "W8001;R9001;1;lohn;001101", "W8001;R9001;2;teile;A100200" },
                StandIns.lines(dir, "Rechnungspositionen.csv").Skip(1).Select(row => string.Join(";", row.Split(';').Take(5))));

            // Dropping the job-date bound, restricting to subsidiary "01" and taking the customer
            // number from b.KDNUM_RG changes the result: two customer rows instead of three, and
            // the 400-day-old invoice now makes three invoice rows.
            client.seedsIgnoreJobDateLowerBarrier = true;
            client.seedsSubsidiary = "01";
            client.seedsAlphaPlusJobsCustomerNumberFieldname = "b.KDNUM_RG";
            Assert.True(new AlphaPlus(client).fetchLantatecSeedsData(dir, reports.report));
            Assert.Equal(2, StandIns.lines(dir, "Kunden.csv").Length);
            Assert.Equal(3, StandIns.lines(dir, "Rechnungen.csv").Length);
        }

        [Fact]
        public void carsExportFullAndDelta()
        {
            var client = StandIns.client("AlphaPlus");
            client.carsClientId = "AP";
            string dir = StandIns.tempDir();
            var reports = new Reports();
            // The full (non-delta) export fits one file, so the returned count is 1.
            Assert.Equal(1, new AlphaPlus(client) { serviceObject = new Cars(client) }.fetchLantatecCarsData(dir, reports.report, false));
            Assert.Empty(reports.errors);
            LantatecCarsData data;
            using (var reader = new StreamReader(Path.Combine(dir, "semagcars1.xml")))
                data = (LantatecCarsData)new System.Xml.Serialization.XmlSerializer(typeof(LantatecCarsData)).Deserialize(reader);
            Assert.Equal("ALPHA+", data.vorsystem);
            Assert.Equal(new[] { "5001", "5002" }, data.customers.Select(c => c.kd_nr));
            Assert.Equal("Keller", data.customers[0].nachname);
            // hu_au is month precise; "0" is no DateTime format specifier, so "yyyy-MM-00" writes
            // a literal 00 as the day.
            Assert.Equal(DateTime.Today.AddDays(200).ToString("yyyy-MM-00"), data.cars[0].hu_au);
            Assert.Equal(new[] { "W8001", "W7000" }, data.jobs.Select(j => j.auftrag_nr));
            // semagcars_all.xml is written alongside the numbered files and lists both customers.
            Assert.Contains("<kd_nr>5002</kd_nr>", File.ReadAllText(Path.Combine(dir, "semagcars_all.xml")));

            // Capping entries per file at 1 makes the delta run split its output into two files.
            client.carsDataMaxEntries = 1;
            // The delta run returns 2, with customer 5001 in semagcars1.xml and the car with that
            // FIN in semagcars2.xml.
            Assert.Equal(2, new AlphaPlus(client).fetchLantatecCarsData(dir, reports.report, true));
            Assert.Contains("<kd_nr>5001</kd_nr>", File.ReadAllText(Path.Combine(dir, "semagcars1.xml")));
            Assert.Contains("TMBJJ7NE1L0000001", File.ReadAllText(Path.Combine(dir, "semagcars2.xml")));
        }

        [Fact]
        public void tyrepricesAndConnectionTest()
        {
            var client = StandIns.client("AlphaPlus");
            string dir = StandIns.tempDir();
            var reports = new Reports();
            Assert.True(new AlphaPlus(client).fetchTyrepricesData(dir, reports.report));
            // The tyre file has a header and one row per article, with a dot as the decimal
            // separator in the price column.
            Assert.Equal(new[] { "Artikelnummer;Bezeichnung;Marke;Preis;Bestand", "2055516V;Reifen 205/55 R16 91V;CO;89.90;8", "2254517W;Reifen 225/45 R17 94W;MI;129.00;4" },
                StandIns.lines(dir, "LANTATEC-Reifenbarometer.csv"));
            // Restricting to subsidiary "02" leaves the header plus one article.
            client.lantatecAllSubsidiaries = false;
            client.lantatecSubsidiary = "02";
            Assert.True(new AlphaPlus(client).fetchTyrepricesData(dir, reports.report));
            Assert.Equal(2, StandIns.lines(dir, "LANTATEC-Reifenbarometer.csv").Length);

            // The arguments are data source, user and password; a wrong password yields false
            // rather than an exception.
            Assert.True(AlphaPlus.staticTestConnection("AlphaPlus", "dms", "dms"));
            Assert.False(AlphaPlus.staticTestConnection("AlphaPlus", "dms", "falsch"));
        }
    }
}
