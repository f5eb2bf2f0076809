/*
 * Collects customers, cars, jobs, car offers and offer jobs into one insertion-ordered list and
 * serializes them as XML in chunks. Each add method tags an entry with the element name it is
 * written under. The array properties rebuild their arrays from that list by filtering on the tag,
 * so XmlSerializer sees ordinary arrays. save copies the header attributes into a fresh instance
 * per chunk and gives it one slice of the list. Because the list mixes all kinds in insertion
 * order, one file may hold only customers while a later one holds only cars.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace DalneMex
{
	namespace Connect
	{
		/// <summary>
		/// Root of semagcars.xml. save writes the entries into numbered files (semagcars1.xml,
		/// semagcars2.xml, ...) of at most entriesMax entries each; fileCount is how many were
		/// written, and Cars.uploadFile reads exactly those names.
		/// </summary>
		[XmlRoot ("lantatecCarsData")]
		public class LantatecCarsData
		{
			/// <summary>
			/// Static, so every instance saves under the path last set; it must be set before save,
			/// because Path.GetDirectoryName and the name parts are derived from it.
			/// </summary>
			[XmlIgnore]
			public static string savePath;

			[XmlAttribute ("kundennr")]
			public string kundennr = "";
			[XmlAttribute ("standort")]
			public string standort = "";
			[XmlAttribute ("vorsystem")]
			public string vorsystem = "ALPHA+";
			[XmlAttribute ("version")]
			public string version = "0.1";
			[XmlAttribute ("lantatecCarsVersion")]
			public string lantatecCarsVersion = "0.0.0.0";
			/// <summary>
			/// Entries per file; 0 or less puts all entries into one file.
			/// </summary>
			[XmlIgnore]
			public int entriesMax = 2000;
			/// <summary>
			/// Set by save, so it is only meaningful after save has run; it starts again from 0 on
			/// each call.
			/// </summary>
			[XmlIgnore]
			public int fileCount = 0;
			// Every entry in the order it was added, with the element name it is written under.
			private List<KeyValuePair<string, object>> entriesList = new List<KeyValuePair<string, object>> ();

			public LantatecCarsData ()
			{
			}

			/// <summary>
			/// Casts each tagged value to T; this holds because the add methods and setEntries
			/// store only values of the property's element type under each name.
			/// </summary>
			private T[] getEntries<T>(string name)
			{
				return entriesList.Where (entry => entry.Key == name).Select (entry => (T)entry.Value).ToArray ();
			}

			/// <summary>
			/// Used by XmlSerializer when reading: the old entries under this name are dropped and
			/// the new ones go to the end of the list, so the order across kinds can change; a null
			/// array leaves the entries as they are.
			/// </summary>
			private void setEntries<T>(string name, T[] value)
			{
				// Ignoring null here also means assigning null to a property cannot clear its
				// entries.
				if (value == null)
					return;
				entriesList.RemoveAll (entry => entry.Key == name);
				foreach (T entry in value)
					entriesList.Add (new KeyValuePair<string, object> (name, entry));
			}

			/// <summary>
			/// Each getter builds a new array on every call, so changing the returned array does
			/// not change the data; use the add methods instead.
			/// </summary>
			[XmlElement ("customers")]
			public LantatecCarsDataCustomer[] customers { get { return getEntries<LantatecCarsDataCustomer> ("customers"); } set { setEntries ("customers", value); } }
			[XmlElement ("cars")]
			public LantatecCarsDataCar[] cars { get { return getEntries<LantatecCarsDataCar> ("cars"); } set { setEntries ("cars", value); } }
			[XmlElement ("jobs")]
			public LantatecCarsDataJob[] jobs { get { return getEntries<LantatecCarsDataJob> ("jobs"); } set { setEntries ("jobs", value); } }
			[XmlElement ("caroffers")]
			public LantatecCarsDataCaroffer[] caroffers { get { return getEntries<LantatecCarsDataCaroffer> ("caroffers"); } set { setEntries ("caroffers", value); } }
			/// <summary>
			/// offerJobs holds the same job type as jobs but under its own tag, so the two never
			/// mix when read back.
			/// </summary>
			[XmlElement ("offerJobs")]
			public LantatecCarsDataJob[] offerJobs { get { return getEntries<LantatecCarsDataJob> ("offerJobs"); } set { setEntries ("offerJobs", value); } }

			/// <summary>
			/// The add methods return this so calls can be chained; they set parent, which
			/// setEntries does not do for entries read from XML.
			/// </summary>
			public LantatecCarsData addCustomer(LantatecCarsDataCustomer customer)
			{
				customer.parent = this;
				entriesList.Add (new KeyValuePair<string, object> ("customers", customer));
				return this;
			}

			public LantatecCarsData addCar(LantatecCarsDataCar car)
			{
				car.parent = this;
				entriesList.Add (new KeyValuePair<string, object> ("cars", car));
				return this;
			}

			public LantatecCarsData addJob(LantatecCarsDataJob job)
			{
				job.parent = this;
				entriesList.Add (new KeyValuePair<string, object> ("jobs", job));
				return this;
			}

			public LantatecCarsData addCaroffer(LantatecCarsDataCaroffer caroffer)
			{
				caroffer.parent = this;
				entriesList.Add (new KeyValuePair<string, object> ("caroffers", caroffer));
				return this;
			}

			public LantatecCarsData addOfferJob(LantatecCarsDataJob job)
			{
				job.parent = this;
				entriesList.Add (new KeyValuePair<string, object> ("offerJobs", job));
				return this;
			}

			/// <summary>
			/// Writes at least one file, also when there are no entries.
			/// </summary>
			public void save()
			{
				XmlSerializer writer = new XmlSerializer (typeof(LantatecCarsData));
				// With entriesMax 0 or less, Math.Max keeps max at 1 or more, so fileCount * max
				// grows and the loop ends; with 4500 entries max becomes 4500 and one file is
				// written.
				int max = entriesMax > 0 ? entriesMax : Math.Max (entriesList.Count, 1);
				fileCount = 0;
				do {
					// A fresh part object keeps the header attributes without serializing the
					// whole list each time.
					LantatecCarsData part = new LantatecCarsData ();
					part.kundennr = kundennr;
					part.standort = standort;
					part.vorsystem = vorsystem;
					part.version = version;
					part.lantatecCarsVersion = lantatecCarsVersion;
					// Trace with entriesMax 2000 and 4500 entries: the files get 0-1999, 2000-3999
					// and 4000-4499, and fileCount ends at 3; with no entries, one empty file is
					// written and fileCount is 1.
					part.entriesList = entriesList.Skip (fileCount * max).Take (max).ToList ();
					fileCount++;
					// fileCount has already been increased, so the numbering starts at 1: a
					// savePath ending in semagcars.xml gives semagcars1.xml in the same directory.
					TextWriter textWriter = new StreamWriter(Path.Combine(Path.GetDirectoryName(savePath), Path.GetFileNameWithoutExtension(savePath)+fileCount.ToString ()+Path.GetExtension(savePath)));
					writer.Serialize(textWriter, part);
					textWriter.Close();
				} while (fileCount * max < entriesList.Count);
			}
		}

		/// <summary>
		/// One customer record; null fields are left out of the XML by XmlSerializer, and every
		/// value is text as prepared by the caller.
		/// </summary>
		public class LantatecCarsDataCustomer
		{
			[XmlElement ("kd_nr")]
			public string kd_nr;
			[XmlElement ("anrede")]
			public string anrede;
			[XmlElement ("anredecode")]
			public string anredecode;
			[XmlElement ("briefanrede")]
			public string briefanrede;
			[XmlElement ("vorname")]
			public string vorname;
			[XmlElement ("nachname")]
			public string nachname;
			[XmlElement ("suchbegriff")]
			public string suchbegriff;
			[XmlElement ("branche")]
			public string branche;
			[XmlElement ("aquisekz")]
			public string aquisekz;
			[XmlElement ("strasse")]
			public string strasse;
			[XmlElement ("postfach")]
			public string postfach;
			[XmlElement ("land")]
			public string land;
			[XmlElement ("plz")]
			public string plz;
			[XmlElement ("ort")]
			public string ort;
			[XmlElement ("telefon")]
			public string telefon;
			[XmlElement ("telefon2")]
			public string telefon2;
			[XmlElement ("mobil")]
			public string mobil;
			[XmlElement ("fax")]
			public string fax;
			[XmlElement ("email")]
			public string email;
			[XmlElement ("geburtstag")]
			public string geburtstag;
			[XmlElement ("ust_id")]
			public string ust_id;
			[XmlElement ("dse_post")]
			public string dse_post;
			[XmlElement ("dse_telefon")]
			public string dse_telefon;
			[XmlElement ("dse_email")]
			public string dse_email;
			[XmlElement ("dse_sms")]
			public string dse_sms;
			[XmlElement ("dse_fax")]
			public string dse_fax;
			[XmlElement ("datennutzung")]
			public string datennutzung;
			[XmlElement ("datennutzung_gueltig_ab")]
			public string datennutzung_gueltig_ab;
			[XmlElement ("user_update")]
			public string user_update;
			/// <summary>
			/// Back reference set by the add methods; XmlIgnore keeps it out of the XML and so
			/// prevents a cycle during serialization.
			/// </summary>
			[XmlIgnore]
			public LantatecCarsData parent;

			public LantatecCarsDataCustomer ()
			{
			}
		}

		/// <summary>
		/// One car record; hu_au and erstzulassung are plain strings, so their date format is
		/// whatever the caller puts in.
		/// </summary>
		public class LantatecCarsDataCar
		{
			[XmlElement ("kd_nr")]
			public string kd_nr;
			[XmlElement ("fin")]
			public string fin;
			[XmlElement ("kennzeichen")]
			public string kennzeichen;
			[XmlElement ("modell")]
			public string modell;
			[XmlElement ("modell_variante")]
			public string modell_variante;
			[XmlElement ("typ")]
			public string typ;
			[XmlElement ("km")]
			public string km;
			[XmlElement ("erstzulassung")]
			public string erstzulassung;
			[XmlElement ("hu_au")]
			public string hu_au;
			[XmlElement ("letzter_kd")]
			public string letzter_kd;
			[XmlElement ("vorbesitzer")]
			public string vorbesitzer;
			[XmlElement ("user_update")]
			public string user_update;
			[XmlIgnore]
			public LantatecCarsData parent;

			public LantatecCarsDataCar ()
			{
			}
		}
	}
}
