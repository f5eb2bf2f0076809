/*
 * Defines XML-serializable records for car offers, customers, offer extras and properties, and
 * jobs, mapped to elements and attributes through XmlSerializer attributes. Two container types,
 * one for car entries and one for customer entries, each keep their items in a private ArrayList
 * exposed as an array property, and load from or save to a file path held in a static field. load
 * swallows any failure and returns an empty container, while loadStrict lets exceptions reach the
 * caller. Child records carry a non-serialized parent link that the array setters fill when items
 * are assigned or deserialized. The offer type keeps extras and properties in dictionaries keyed
 * either by PosNr or by an internal counter.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;

namespace DalneMex
{
	namespace Connect
	{
		/// <summary>
		/// One numbered text entry of an offer. PosNr becomes its dictionary key when it arrives
		/// through the properties setter; addProperty ignores it.
		/// </summary>
		public class LantatecCarsDataCarofferProperty
		{
			[XmlElement("PosNr")]
			public string PosNr;
			[XmlElement("Text")]
			public string Text;
			[XmlIgnore]
			public LantatecCarsDataCaroffer parent;
			public LantatecCarsDataCarofferProperty ()
			{
			}
		}

		/// <summary>
		/// Root container of car entries. It uses the same root element name as
		/// LantatecCarsDataAllCustomers, so the root name alone doesn't tell which of the two a
		/// file holds.
		/// </summary>
		[XmlRoot ("lantatecCarsData")]
		public class LantatecCarsDataAllCaroffers
		{
			/// <summary>
			/// Static, so one path is shared by every instance of this type; load(string) and
			/// loadStrict(string) overwrite it, and save on any instance then writes there. It must
			/// be set before load(), loadStrict() or save() are used.
			/// </summary>
			[XmlIgnore]
			public static string savePath;

			[XmlAttribute ("kundennr")]
			public string kundennr = "";
			[XmlAttribute ("standort")]
			public string standort = "";
			/// <summary>
			/// These defaults are written on save; when a loaded file carries the attribute, its
			/// value replaces the default.
			/// </summary>
			[XmlAttribute ("vorsystem")]
			public string vorsystem = "ALPHA+";
			[XmlAttribute ("version")]
			public string version = "0.1";
			[XmlAttribute ("lantatecCarsVersion")]
			public string lantatecCarsVersion = "0.0.0.0";
			/// <summary>
			/// Backing store for the cars; the cars property only hands out copies of it.
			/// </summary>
			private ArrayList carsList;

			public LantatecCarsDataAllCaroffers ()
			{
				carsList = new ArrayList ();
			}

			/// <summary>
			/// The getter builds a new array on every call, so replacing a slot in the returned
			/// array doesn't change the list, though the car objects themselves are shared. The
			/// setter replaces the contents and points each car's parent at this container.
			/// </summary>
			[XmlElement ("cars")]
			public LantatecCarsDataAllCaroffersCar[] cars
			{
				get
				{
					LantatecCarsDataAllCaroffersCar[] carsArray = new LantatecCarsDataAllCaroffersCar [carsList.Count];
					carsList.CopyTo (carsArray);
					return carsArray;
				}
				set
				{
					// Null is ignored, so the existing cars stay in place rather than being
					// cleared.
					if (value == null)
						return;
					carsList.Clear ();
					foreach (LantatecCarsDataAllCaroffersCar car in value)
					{
						car.parent = this;
						carsList.Add (car);
					}
				}
			}

			/// <summary>
			/// Grows the list on demand so any non-negative index is valid: missing slots are
			/// filled with new cars numbered by their position. Example: with 2 cars, getCar(4)
			/// adds cars with KommissionsNr "2", "3" and "4" and returns the last; getCar(1) adds
			/// nothing. A negative index adds nothing and the array access throws.
			/// </summary>
			public LantatecCarsDataAllCaroffersCar getCar(int index)
			{
				// cars.Length is read once at loop start; the return below reads cars again, so
				// each call builds at least two full copies of the list.
				for (int i = cars.Length; i < index+1; i++) {
					LantatecCarsDataAllCaroffersCar carOffer = new LantatecCarsDataAllCaroffersCar ();
					carOffer.KommissionsNr = i.ToString ();
					carOffer.parent = this;
					addCar (carOffer);
				}
				return cars [index];
			}

			/// <summary>
			/// Appends without setting parent or KommissionsNr; returns this so calls can be
			/// chained.
			/// </summary>
			public LantatecCarsDataAllCaroffers addCar(LantatecCarsDataAllCaroffersCar car)
			{
				carsList.Add (car);
				return this;
			}

			/// <summary>
			/// RemoveAt throws ArgumentOutOfRangeException for an index outside the list.
			/// Afterwards every remaining car's KommissionsNr is rewritten to its new position,
			/// replacing whatever value it had. Example: cars numbered "0", "1", "2" and
			/// removeCar(1) leaves two cars numbered "0" and "1".
			/// </summary>
			public void removeCar(int index)
			{
				carsList.RemoveAt (index);
				for (int i = 0; i < carsList.Count; i++) {
					((LantatecCarsDataAllCaroffersCar)carsList [i]).KommissionsNr = i.ToString();
				}
			}

			/// <summary>
			/// The path is stored before loading, so later save() calls on any instance target it
			/// even if loading fails.
			/// </summary>
			public static LantatecCarsDataAllCaroffers load(string savePath)
			{
				LantatecCarsDataAllCaroffers.savePath = savePath;
				return load ();
			}

			/// <summary>
			/// Any exception from loadStrict, such as a missing file, malformed XML or a null
			/// savePath, yields a new container with default attributes and no cars, so callers
			/// can't tell a failure from a file that holds no cars.
			/// </summary>
			public static LantatecCarsDataAllCaroffers load()
			{
				try
				{
					return loadStrict ();
				}
				catch
				{
					return new LantatecCarsDataAllCaroffers ();
				}

			}

			/// <summary>
			/// Same path handling as load(string), but exceptions reach the caller.
			/// </summary>
			public static LantatecCarsDataAllCaroffers loadStrict(string savePath)
			{
				LantatecCarsDataAllCaroffers.savePath = savePath;
				return loadStrict ();
			}

			/// <summary>
			/// Opens savePath for reading and deserializes it; the reader is disposed both on
			/// return and on exception.
			/// </summary>
			public static LantatecCarsDataAllCaroffers loadStrict()
			{
				XmlSerializer reader = new XmlSerializer (typeof(LantatecCarsDataAllCaroffers));
				using (TextReader fileReader = new StreamReader (savePath)) {
					return (LantatecCarsDataAllCaroffers)reader.Deserialize (fileReader);
				}
			}

			/// <summary>
			/// Serializes this instance, its attributes and all cars, to the static savePath.
			/// </summary>
			public void save()
			{
				XmlSerializer writer = new XmlSerializer (typeof(LantatecCarsDataAllCaroffers));
				// StreamWriter overwrites the file at savePath.
				using (TextWriter textWriter = new StreamWriter(savePath)) {
					writer.Serialize(textWriter, this);
				}
			}
		}

		/// <summary>
		/// One car entry; only KommissionsNr is serialized.
		/// </summary>
		public class LantatecCarsDataAllCaroffersCar
		{
			[XmlElement ("KommissionsNr")]
			public string KommissionsNr;
			[XmlIgnore]
			public LantatecCarsDataAllCaroffers parent;
			public LantatecCarsDataAllCaroffersCar ()
			{
			}
		}

		/// <summary>
		/// Customer entry; only kd_nr is serialized, and parent is set by the customers setter or
		/// getCustomer.
		/// </summary>
		public class LantatecCarsDataAllCustomersCustomer
		{
			[XmlElement ("kd_nr")]
			public string kd_nr;
			[XmlIgnore]
			public LantatecCarsDataAllCustomers parent;
			public LantatecCarsDataAllCustomersCustomer ()
			{
			}
		}

		/// <summary>
		/// Customer counterpart of LantatecCarsDataAllCaroffers, with the same root element name,
		/// attributes, static path and load/save rules, working on a list of customers.
		/// </summary>
		[XmlRoot ("lantatecCarsData")]
		public class LantatecCarsDataAllCustomers
		{
			/// <summary>
			/// Static and separate from the car container's path; load(string) and
			/// loadStrict(string) here overwrite it for every instance of this type.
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
			private ArrayList customersList;

			public LantatecCarsDataAllCustomers ()
			{
				customersList = new ArrayList ();
			}

			/// <summary>
			/// The getter returns a fresh copy; the setter ignores null, otherwise replaces the
			/// list and sets each customer's parent.
			/// </summary>
			[XmlElement ("customers")]
			public LantatecCarsDataAllCustomersCustomer[] customers
			{
				get
				{
					LantatecCarsDataAllCustomersCustomer[] customersArray = new LantatecCarsDataAllCustomersCustomer [customersList.Count];
					customersList.CopyTo (customersArray);
					return customersArray;
				}
				set
				{
					if (value == null)
						return;
					customersList.Clear ();
					foreach (LantatecCarsDataAllCustomersCustomer customer in value)
					{
						customer.parent = this;
						customersList.Add (customer);
					}
				}

			}

			/// <summary>
			/// Fills gaps up to index with new customers whose kd_nr is their position, then
			/// returns the one at index. Example: with no customers, getCustomer(1) creates kd_nr
			/// "0" and "1" and returns the second.
			/// </summary>
			public LantatecCarsDataAllCustomersCustomer getCustomer(int index)
			{
				for (int i = customers.Length; i < index+1; i++) {
					LantatecCarsDataAllCustomersCustomer car = new LantatecCarsDataAllCustomersCustomer ();
					car.kd_nr = i.ToString ();
					car.parent = this;
					addCustomer (car);
				}
				return customers [index];
			}

			/// <summary>
			/// Appends as given; parent and kd_nr are left untouched. Returns this for chaining.
			/// </summary>
			public LantatecCarsDataAllCustomers addCustomer(LantatecCarsDataAllCustomersCustomer customer)
			{
				customersList.Add (customer);
				return this;
			}

			/// <summary>
			/// Throws for an out-of-range index; then renumbers the kd_nr of every remaining
			/// customer to its position, overwriting numbers that came from a loaded file.
			/// </summary>
			public void removeCustomer(int index)
			{
				customersList.RemoveAt (index);
				for (int i = 0; i < customersList.Count; i++) {
					((LantatecCarsDataAllCustomersCustomer)customersList [i]).kd_nr = i.ToString();
				}
			}

			public static LantatecCarsDataAllCustomers load(string savePath)
			{
				LantatecCarsDataAllCustomers.savePath = savePath;
				return load ();
			}

			/// <summary>
			/// Swallows every exception and returns an empty container with default attributes.
			/// </summary>
			public static LantatecCarsDataAllCustomers load()
			{
				try
				{
					return loadStrict ();
				}
				catch
				{
					return new LantatecCarsDataAllCustomers ();
				}
			}

			public static LantatecCarsDataAllCustomers loadStrict(string savePath)
			{
				LantatecCarsDataAllCustomers.savePath = savePath;
				return loadStrict ();
			}

			/// <summary>
			/// Exceptions from opening or parsing the file reach the caller.
			/// </summary>
			public static LantatecCarsDataAllCustomers loadStrict()
			{
				XmlSerializer reader = new XmlSerializer (typeof(LantatecCarsDataAllCustomers));
				using (TextReader fileReader = new StreamReader (savePath)) {
					return (LantatecCarsDataAllCustomers)reader.Deserialize (fileReader);
				}
			}

			/// <summary>
			/// Writes this container to the static savePath, replacing the file's contents.
			/// </summary>
			public void save()
			{
				XmlSerializer writer = new XmlSerializer (typeof(LantatecCarsDataAllCustomers));
				using (TextWriter textWriter = new StreamWriter(savePath)) {
					writer.Serialize(textWriter, this);
				}
			}
		}

		/// <summary>
		/// One equipment line of an offer. PosNr is the key used by the extras setter and
		/// updateExtraText; the other fields are stored as given.
		/// </summary>
		public class LantatecCarsDataCarofferExtra
		{
			[XmlElement ("PosNr")]
			public string PosNr;
			[XmlElement ("AusstattungsCode")]
			public string AusstattungsCode;
			[XmlElement ("AusstattungsArt")]
			public string AusstattungsArt;
			[XmlElement ("Ausstattungstext")]
			public string Ausstattungstext;
			[XmlElement ("Reihenfolge")]
			public string Reihenfolge;
			[XmlIgnore]
			public LantatecCarsDataCaroffer parent;
			public LantatecCarsDataCarofferExtra ()
			{
			}
		}

		/// <summary>
		/// Offer record with many string fields and two keyed collections. Extras and properties
		/// assigned through their array setters are keyed by PosNr, while addExtra and addProperty
		/// key by a running counter, so both kinds of key can end up in one dictionary.
		/// </summary>
		public class LantatecCarsDataCaroffer
		{
			/// <summary>
			/// Counters start at 0 and are only incremented, so the first key handed out is "1".
			/// The setters don't reset them when they replace the dictionaries.
			/// </summary>
			private int counter = 0;
			private int counterProperty = 0;
			/// <summary>
			/// One entry per key: a later entry with the same key replaces the earlier one.
			/// </summary>
			private Dictionary<string, LantatecCarsDataCarofferExtra> extrasList;
			private Dictionary<string, LantatecCarsDataCarofferProperty> propertyList;



			/******* Kopfsatz *******/
			[XmlElement ("KommissionsNr")]
			public string KommissionsNr;
			[XmlElement ("FahrgestellNr")]
			public string FahrgestellNr;
			[XmlElement ("Kommissionsart")]
			public string Kommissionsart;
			[XmlElement ("Kommissionstyp")]
			public string Kommissionstyp;
			[XmlElement ("StatusIntern")]
			public string StatusIntern;
			[XmlElement ("Verkaufsdatum")]
			public string Verkaufsdatum;
			[XmlElement ("FahrzeugTyp")]
			public string FahrzeugTyp;
			[XmlElement ("FahrzeugHerkunft")]
			public string FahrzeugHerkunft;
			[XmlElement ("Karosserietyp")]
			public string Karosserietyp;
			[XmlElement ("Baujahr")]
			public string Baujahr;
			[XmlElement ("BaujahrMonat")]
			public string BaujahrMonat;
			[XmlElement ("KzDiffBesteuerung")]
			public string KzDiffBesteuerung;
			[XmlElement ("KzUnfallfahrzeug")]
			public string KzUnfallfahrzeug;
			[XmlElement ("Unfallbeschreibung")]
			public string Unfallbeschreibung;
			[XmlElement ("VkBasisNetto")]
			public string VkBasisNetto;
			[XmlElement ("VkBasisBrutto")]
			public string VkBasisBrutto;
			[XmlElement ("Verkaufspreis")]
			public string Verkaufspreis;
			[XmlElement ("EndbetragNetto")]
			public string EndbetragNetto;
			[XmlElement ("EndbetragBrutto")]
			public string EndbetragBrutto;
			[XmlElement ("EinkaufspreisGesamt")]
			public string EinkaufspreisGesamt;
			[XmlElement ("Neupreis")]
			public string Neupreis;
			[XmlElement ("Kilometerstand")]
			public string Kilometerstand;
			[XmlElement ("Farbcode")]
			public string Farbcode;
			[XmlElement ("Farbe")]
			public string Farbe;
			[XmlElement ("Farbart")]
			public string Farbart;
			[XmlElement ("Polstercode")]
			public string Polstercode;
			[XmlElement ("Polster")]
			public string Polster;
			[XmlElement ("Polsterart")]
			public string Polsterart;
			[XmlElement ("AnzahlTueren")]
			public string AnzahlTueren;
			[XmlElement ("PS")]
			public string PS;
			[XmlElement ("KW")]
			public string KW;
			[XmlElement ("CCM")]
			public string CCM;
			[XmlElement ("Zulassungsdatum")]
			public string Zulassungsdatum;
			[XmlElement ("KatFahrzeug")]
			public string KatFahrzeug;
			[XmlElement ("TreibstoffartFzg")]
			public string TreibstoffartFzg;
			[XmlElement ("AnzahlVorbesitzer")]
			public string AnzahlVorbesitzer;
			[XmlElement ("Fahrzeuggruppe")]
			public string Fahrzeuggruppe;
			[XmlElement ("Getriebeart")]
			public string Getriebeart;
			[XmlElement ("Briefnr")]
			public string Briefnr;
			[XmlElement ("GarantieKnz")]
			public string GarantieKnz;
			[XmlElement ("Filiale")]
			public string Filiale;
			[XmlElement ("ErsatzMietFz")]
			public string ErsatzMietFz;
			[XmlElement ("Vorlauf")]
			public string Vorlauf;
			[XmlElement ("VerfuegbarAb")]
			public string VerfuegbarAb;
			[XmlElement ("Verkaufsstatus")]
			public string Verkaufsstatus;
			[XmlElement ("Einkaeufer")]
			public string Einkaeufer;
			[XmlElement ("Verkaeufer")]
			public string Verkaeufer;
			[XmlElement ("KaeuferKdNr")]
			public string KaeuferKdnr;
			[XmlElement ("KaeuferKdArt")]
			public string KaeuferKdArt;
			[XmlElement ("RechnungsEmpfKdNr")]
			public string RechnungsEmpfKdNr;
			[XmlElement ("RechnungsDatum")]
			public string RechnungsDatum;
			[XmlElement ("RechnungsNummer")]
			public string RechnungsNummer;
			[XmlElement ("RechnungsSummeBrutto")]
			public string RechnungsSummeBrutto;
			[XmlElement ("RechnungsSummeNetto")]
			public string RechnungsSummeNetto;
			[XmlElement ("Angebotspreis")]
			public string Angebotspreis;
			[XmlElement ("Lieferdatum")]
			public string Lieferdatum;
			[XmlElement ("GfgBewertung")]
			public string GfgBewertung;
			[XmlElement ("GfgSparte")]
			public string GfgSparte;
			[XmlElement ("GfgEinsatzart")]
			public string GfgEinsatzart;
			[XmlElement ("GfgAufbau")]
			public string GfgAufbau;
			[XmlElement ("Vorschaeden")]
			public string Vorschaeden;
			[XmlElement ("Kennzeichen")]
			public string Kennzeichen;
			[XmlElement ("Einkaufsstatus")]
			public string Einkaufsstatus;
			[XmlElement ("VkBasisSteuersatz")]
			public string VkBasisSteuersatz;
			[XmlElement ("EinkaufspreisGesamtBrutto")]
			public string EinkaufspreisGesamtBrutto;
			[XmlElement ("HSN")]
			public string HSN;
			[XmlElement ("TSN")]
			public string TSN;
			[XmlElement ("Co2Emission")]
			public string Co2Emission;
			[XmlElement ("ZulGesamtgewicht")]
			public string ZulGesamtgewicht;
			[XmlElement ("Nutzlast")]
			public string Nutzlast;
			[XmlElement ("Motorart")]
			public string Motorart;
			[XmlElement ("Marke")]
			public string Marke;
			[XmlElement ("Modell")]
			public string Modell;
			[XmlElement ("Hubraum")]
			public string Hubraum;
			[XmlElement ("Fahrzeugart")]
			public string Fahrzeugart;
			[XmlElement ("Fahrzeugunterart")]
			public string Fahrzeugunterart;
			[XmlElement ("Garantiedauer")]
			public string Garantiedauer;
			[XmlElement ("Siegel")]
			public string Siegel;
			[XmlElement ("Fahrerkabine")]
			public string Fahrerkabine;
			[XmlElement ("Erstzulassung")]
			public string Erstzulassung;
			[XmlElement ("Standort")]
			public string Standort;
			[XmlElement ("Radstand")]
			public string Radstand;
			[XmlElement ("HU")]
			public string HU;
			[XmlElement ("Bereich")]
			public string Bereich;
			[XmlElement ("AufbauNFZ")]
			public string AufbauNFZ;
			[XmlElement ("AufbauNFZCode")]
			public string AufbauNFZCode;
			[XmlElement ("AufbauAllgemein")]
			public string AufbauAllgemein;
			[XmlElement ("AufbauAllgemeinCode")]
			public string AufbauAllgemeinCode;
			[XmlElement ("Schadstoffklasse")]
			public string Schadstoffklasse;
			[XmlElement ("Umweltplakette")]
			public string Umweltplakette;
			[XmlElement ("Laderaumvolumen")]
			public string Laderaumvolumen;
			[XmlElement ("Laderaumlaenge")]
			public string Laderaumlaenge;
			[XmlElement ("Laderaumbreite")]
			public string Laderaumbreite;
			[XmlElement ("Laderaumhoehe")]
			public string Laderaumhoehe;
			[XmlElement ("Verkaufsbereit")]
			public string Verkaufsbereit;
			[XmlElement ("Zylinder")]
			public string Zylinder;
			[XmlElement ("Metallic")]
			public string Metallic;
			[XmlElement ("Interieurfarbe")]
			public string Interieurfarbe;
			[XmlElement ("Leergewicht")]
			public string Leergewicht;
			[XmlElement ("Landesversion")]
			public string Landesversion;
			[XmlElement ("FinanzierungMonatsrate")]
			public string FinanzierungMonatsrate;
			[XmlElement ("FinanzierungLaufzeit")]
			public string FinanzierungLaufzeit;
			[XmlElement ("FinanzierungAnzahlung")]
			public string FinanzierungAnzahlung;
			[XmlElement ("FinanzierungEffJahreszins")]
			public string FinanzierungEffJahreszins;
			[XmlElement ("FinanzierungGesamtbetrag")]
			public string FinanzierungGesamtbetrag;
			[XmlElement ("FinanzierungBank")]
			public string FinanzierungBank;
			[XmlElement ("FinanzierungGesamtkreditbetrag")]
			public string FinanzierungGesamtkreditbetrag;
			[XmlElement ("BallonfinanzierungMonatsrate")]
			public string BallonfinanzierungMonatsrate;
			[XmlElement ("BallonfinanzierungLaufzeit")]
			public string BallonfinanzierungLaufzeit;
			[XmlElement ("BallonfinanzierungAnzahlung")]
			public string BallonfinanzierungAnzahlung;
			[XmlElement ("BallonfinanzierungEffJahreszins")]
			public string BallonfinanzierungEffJahreszins;
			[XmlElement ("BallonfinanzierungSollzins")]
			public string BallonfinanzierungSollzins;
			[XmlElement ("BallonfinanzierungGesamtbetrag")]
			public string BallonfinanzierungGesamtbetrag;
			[XmlElement ("BallonfinanzierungBank")]
			public string BallonfinanzierungBank;
			[XmlElement ("BallonfinanzierungGesamtkreditbetrag")]
			public string BallonfinanzierungGesamtkreditbetrag;
			[XmlElement ("BallonfinanzierungSchlussrate")]
			public string BallonfinanzierungSchlussrate;
			[XmlElement ("BallonFinanzierungLaufleistung")]
			public string BallonFinanzierungLaufleistung;
			[XmlElement ("Headline")]
			public string Headline;
			[XmlElement ("Exmietwagen")]
			public string Exmietwagen;
			[XmlElement ("Farbbezeichnung")]
			public string Farbbezeichnung;
			[XmlElement ("Energieeffizienzklasse")]
			public string Energieeffizienzklasse;
			[XmlElement ("GfgKunde")]
			public string GfgKunde;
			[XmlElement ("MobileKategorie")]
			public string MobileKategorie;
			[XmlElement ("MobileBereich")]
			public string MobileBereich;
			[XmlElement ("VseFahrzeugKategorie")]
			public string VseFahrzeugKategorie;
			[XmlElement ("Fahrzeuglaenge")]
			public string Fahrzeuglaenge;
			[XmlElement ("Fahrzeugbreite")]
			public string Fahrzeugbreite;
			[XmlElement ("Fahrzeughoehe")]
			public string Fahrzeughoehe;
			[XmlElement ("Reifen")]
			public string Reifen;
			[XmlElement ("ReifenAnzahl")]
			public string ReifenAnzahl;
			[XmlElement ("DatECode")]
			public string DatECode;
			[XmlElement ("DatECodeContainer")]
			public string DatECodeContainer;
			[XmlElement ("AnzahlGaenge")]
			public string AnzahlGaenge;
			[XmlElement ("Hoechstgeschwindigkeit")]
			public string Hoechstgeschwindigkeit;
			[XmlElement ("Klima")]
			public string Klima;
			[XmlElement ("Tempomat")]
			public string Tempomat;
			[XmlElement ("Tagfahrlicht")]
			public string Tagfahrlicht;
			[XmlElement ("Kurvenlicht")]
			public string Kurvenlicht;
			[XmlElement ("Klimazonen")]
			public string Klimazonen;
			[XmlElement ("Radio")]
			public string Radio;
			[XmlElement ("AutonomesFahren")]
			public string AutonomesFahren;
			[XmlElement ("Schiebetuer")]
			public string Schiebetuer;
			[XmlElement ("Pannendienst")]
			public string Pannendienst;
			[XmlElement ("Anhaengekupplung")]
			public string Anhaengekupplung;
			[XmlElement ("AnhaengegewichtGebremst")]
			public string AnhaengegewichtGebremst;
			[XmlElement ("AnhaengegewichtUngebremst")]
			public string AnhaengegewichtUngebremst;
			[XmlElement ("AnhaengerkupplungTyp")]
			public string AnhaengerkupplungTyp;
			[XmlElement ("Hintertuer")]
			public string Hintertuer;
			[XmlElement ("Hochdach")]
			public string Hochdach;
			[XmlElement ("Schlafkabine")]
			public string Schlafkabine;
			[XmlElement ("Hydraulik")]
			public string Hydraulik;
			[XmlElement ("Hereinnahmedatum")]
			public string Hereinnahmedatum;
			[XmlElement ("Boersenexport")]
			public string Boersenexport;
			[XmlElement ("VSEExport")]
			public string VSEExport;
			[XmlElement ("VerbrauchKombiniert")]
			public string VerbrauchKombiniert;
			[XmlElement ("VerbrauchInnerorts")]
			public string VerbrauchInnerorts;
			[XmlElement ("VerbrauchAusserorts")]
			public string VerbrauchAusserorts;
			[XmlElement ("Stromverbrauch")]
			public string Stromverbrauch;
			[XmlElement ("HaendlerpreisNetto")]
			public string HaendlerpreisNetto;
			[XmlElement ("HaendlerpreisBrutto")]
			public string HaendlerpreisBrutto;
			[XmlElement ("Nutzung")]
			public string Nutzung;
			[XmlElement ("AnzahlSitze")]
			public string AnzahlSitze;
			[XmlElement ("Baumuster")]
			public string Baumuster;
			/// <summary>
			/// Not serialized; nothing in this class assigns it.
			/// </summary>
			[XmlIgnore]
			public LantatecCarsData parent;

			/// <summary>
			/// Both dictionaries are created here, so the setters and add methods work on any
			/// instance, including ones built by the serializer.
			/// </summary>
			public LantatecCarsDataCaroffer()
			{
				extrasList = new Dictionary<string, LantatecCarsDataCarofferExtra>();
				propertyList = new Dictionary<string, LantatecCarsDataCarofferProperty>();
			}

			/// <summary>
			/// The getter returns a new array of the current values; no sorting by PosNr is
			/// applied.
			/// </summary>
			[XmlElement ("extras")]
			public LantatecCarsDataCarofferExtra[] extras { 
				get 
				{
					return extrasList.Values.ToArray();
				}
				set
				{
					// Null is ignored; otherwise the dictionary is cleared and refilled keyed by
					// PosNr, with later duplicates replacing earlier ones. An extra whose PosNr is
					// null makes the Dictionary indexer throw ArgumentNullException.
					if (value == null)
						return;
					extrasList.Clear ();
					foreach (LantatecCarsDataCarofferExtra extra in value)
					{
						extra.parent = this;
						extrasList [extra.PosNr] = extra;
					}
				}
			}

			/// <summary>
			/// Ignores extra.PosNr and stores under the next counter value: the first call uses
			/// "1", the second "2". If an extra with PosNr "1" was assigned through the setter, the
			/// first call replaces it. Parent isn't set.
			/// </summary>
			public LantatecCarsDataCaroffer addExtra(LantatecCarsDataCarofferExtra extra)
			{
				counter++;
				extrasList [counter.ToString ()] = extra;
				return this;
			}

			/// <summary>
			/// Merges text for a PosNr already present instead of replacing: existing "Sitz" plus
			/// incoming "heizung" becomes "Sitz heizung", and the incoming object's other fields
			/// are dropped. An unknown PosNr stores the incoming extra as given. A null PosNr
			/// throws ArgumentNullException from ContainsKey.
			/// </summary>
			public LantatecCarsDataCaroffer updateExtraText(LantatecCarsDataCarofferExtra extra)
			{
				if (extrasList.ContainsKey (extra.PosNr)) {
					extrasList [extra.PosNr].Ausstattungstext = extrasList [extra.PosNr].Ausstattungstext + " " + extra.Ausstattungstext;
				} else {
					extrasList [extra.PosNr] = extra;
				}
				return this;
			}

			/// <summary>
			/// Same rules as extras: the getter copies the values, the setter ignores null, keys by
			/// PosNr, sets parent and throws on a null PosNr.
			/// </summary>
			[XmlElement ("properties")]
			public LantatecCarsDataCarofferProperty[] properties { 
				get 
				{
					return propertyList.Values.ToArray();
				}
				set
				{
					if (value == null)
						return;
					propertyList.Clear ();
					foreach (LantatecCarsDataCarofferProperty property in value)
					{
						property.parent = this;
						propertyList [property.PosNr] = property;
					}
				}
			}

			/// <summary>
			/// Stores under the next counterProperty value ("1", "2", …) regardless of PosNr,
			/// replacing any entry already at that key; parent isn't set.
			/// </summary>
			public LantatecCarsDataCaroffer addProperty(LantatecCarsDataCarofferProperty property)
			{
				counterProperty++;
				propertyList [counterProperty.ToString ()] = property;
				return this;
			}


		}

		/// <summary>
		/// Job record whose string fields map one-to-one to lower-case elements; parent is not
		/// serialized and nothing here assigns it.
		/// </summary>
		public class LantatecCarsDataJob
		{
			[XmlElement ("fin")]
			public string fin;
			[XmlElement ("fahrzeug_nr")]
			public string fahrzeug_nr;
			[XmlElement ("kommission_nr")]
			public string kommission_nr;
			[XmlElement ("auftrag_datum")]
			public string auftrag_datum;
			[XmlElement ("auftrag_nr")]
			public string auftrag_nr;
			[XmlElement ("auftrag_typ")]
			public string auftrag_typ;
			[XmlElement ("satzart")]
			public string satzart;
			[XmlElement ("wagenbuch")]
			public string wagenbuch;
			[XmlElement ("beschreibung")]
			public string beschreibung;
			[XmlElement ("rechnung_nr")]
			public string rechnung_nr;
			[XmlElement ("rechnung_datum")]
			public string rechnung_datum;
			[XmlElement ("rechnung_druck_datum")]
			public string rechnung_druck_datum;
			[XmlElement ("rechnung_betrag")]
			public string rechnung_betrag;
			[XmlElement ("rechnung_betrag_netto")]
			public string rechnung_betrag_netto;
			[XmlElement ("als_einnahme_einrechnen")]
			public string als_einnahme_einrechnen;
			[XmlElement ("reparaturannehmer")]
			public string reparaturannehmer;
			[XmlElement ("kunde_nr")]
			public string kunde_nr;
			[XmlElement ("kunde_nr_rg")]
			public string kunde_nr_rg;
			[XmlElement ("kennzeichen")]
			public string kennzeichen;
			[XmlElement ("km")]
			public string km;
			[XmlElement ("fwhc")]
			public string fwhc;
			[XmlElement ("baum")]
			public string baum;
			[XmlElement ("endn")]
			public string endn;
			[XmlElement ("vin")]
			public string vin;
			[XmlIgnore]
			public LantatecCarsData parent;

			public LantatecCarsDataJob ()
			{
			}
		}


	}
}
