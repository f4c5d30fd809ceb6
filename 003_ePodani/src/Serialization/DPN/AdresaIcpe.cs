/*
 * Plain data classes that XmlSerializer maps onto a response document and the nested notification
 * records inside it; no class holds logic beyond storing values. DZDPNOdpoved is the root. It
 * carries an employer number, a date interval and a Notifikace holder whose five arrays collect
 * the individual record types. Each record nests its own employee and employment classes, and some
 * also nest a doctor block that contains an AdresaIcpe. Every class fixes its XML namespace
 * through attributes, and several properties switch namespace per element. A child element in a
 * namespace other than the one declared here is skipped, and its value is left at null, 0 or
 * DateTime.MinValue without any error.
 */
namespace ePodani.Serialization.DPN {
    using System.Xml.Serialization;

    /// <summary>
    /// Address block in the IkrMessageTypes v1 namespace. Because it declares a root, it can be
    /// parsed on its own. When it is nested under TrvaniDpnInfoLekarPotvrdil, that property also
    /// places the element in v1, and its six children resolve in v1 as well. All members are
    /// strings, so nothing checks their format: the postal and state codes arrive exactly as their
    /// text, with leading zeros and spaces intact, and a missing element leaves null.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", IsNullable=false)]
    public class AdresaIcpe {
        
        /// <summary>
        /// The private fields are listed alphabetically, but the properties below are in a
        /// different order. XmlSerializer ignores private fields and writes elements in the order
        /// the public properties are declared. Reordering these fields therefore has no effect on
        /// the XML, but reordering the properties changes the output order.
        /// </summary>
        private string cisloOrientacniField;
        
        private string cisloPopisneField;
        
        private string kodStatuField;
        
        private string nazevObceField;
        
        private string postovniSmerovaciCisloField;
        
        private string uliceField;
        
        public string Ulice {
            get {
                return this.uliceField;
            }
            set {
                this.uliceField = value;
            }
        }
        
        public string CisloPopisne {
            get {
                return this.cisloPopisneField;
            }
            set {
                this.cisloPopisneField = value;
            }
        }
        
        public string CisloOrientacni {
            get {
                return this.cisloOrientacniField;
            }
            set {
                this.cisloOrientacniField = value;
            }
        }
        
        public string NazevObce {
            get {
                return this.nazevObceField;
            }
            set {
                this.nazevObceField = value;
            }
        }
        
        public string PostovniSmerovaciCislo {
            get {
                return this.postovniSmerovaciCisloField;
            }
            set {
                this.postovniSmerovaciCisloField = value;
            }
        }
        
        public string KodStatu {
            get {
                return this.kodStatuField;
            }
            set {
                this.kodStatuField = value;
            }
        }
    }
    
    /// <summary>
    /// Root type read by ParseXmlResponseDpn and by ParseXmlResponse&lt;DZDPNOdpoved&gt;. The root
    /// element must be DZDPNOdpoved in the DZDPN20-V2 namespace, otherwise Deserialize throws. Its
    /// three child elements declare no namespace of their own, so they are expected in DZDPN20-V2
    /// too. Zamestnavatel, IntervalNotifikaci and Notifikace are reference types and stay null when
    /// their element is absent, so any caller walking into them needs a null check first.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.cssz.cz/nem/DZDPN20-V2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.cssz.cz/nem/DZDPN20-V2", IsNullable=false)]
    public class DZDPNOdpoved {
        
        private DZDPNOdpovedIntervalNotifikaci intervalNotifikaciField;
        
        private DZDPNOdpovedNotifikace notifikaceField;
        
        private decimal verzeField;
        
        private DZDPNOdpovedZamestnavatel zamestnavatelField;
        
        public DZDPNOdpovedZamestnavatel Zamestnavatel {
            get {
                return this.zamestnavatelField;
            }
            set {
                this.zamestnavatelField = value;
            }
        }
        
        public DZDPNOdpovedIntervalNotifikaci IntervalNotifikaci {
            get {
                return this.intervalNotifikaciField;
            }
            set {
                this.intervalNotifikaciField = value;
            }
        }
        
        public DZDPNOdpovedNotifikace Notifikace {
            get {
                return this.notifikaceField;
            }
            set {
                this.notifikaceField = value;
            }
        }
        
        /// <summary>
        /// Read from the verze attribute using invariant XML number rules. Text such as 2.0 parses,
        /// while a comma as the decimal separator makes the whole Deserialize call fail. A missing
        /// attribute leaves 0, and because decimal is a value type with no Specified companion,
        /// that 0 is still written when the object is serialized.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal verze {
            get {
                return this.verzeField;
            }
            set {
                this.verzeField = value;
            }
        }
    }
    
    /// <summary>
    /// Interval of two timestamps. DataType dateTime keeps both the date and the time of day,
    /// unlike the date-typed members of the record classes, which drop the time. Nothing here
    /// checks that DatumOd is not after DatumDo, and a missing element reads as DateTime.MinValue.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.cssz.cz/nem/DZDPN20-V2")]
    public class DZDPNOdpovedIntervalNotifikaci {
        
        private System.DateTime datumDoField;
        
        private System.DateTime datumOdField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="dateTime")]
        public System.DateTime DatumOd {
            get {
                return this.datumOdField;
            }
            set {
                this.datumOdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="dateTime")]
        public System.DateTime DatumDo {
            get {
                return this.datumDoField;
            }
            set {
                this.datumDoField = value;
            }
        }
    }
    
    /// <summary>
    /// Holder for the notification records. XmlElement on an array makes it unwrapped: every
    /// matching element directly under Notifikace becomes one array item, in document order, with
    /// no wrapper element. The records must be in the IkrMessageTypes v2 namespace rather than this
    /// holder's DZDPN20-V2 namespace. If a record type does not occur, its array can be null rather
    /// than empty.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.cssz.cz/nem/DZDPN20-V2")]
    public class DZDPNOdpovedNotifikace {
        
        private TrvaniDpnInfo[] trvaniDpnInfoField;
        
        private UkonceniDpnInfo[] ukonceniDpnInfoField;
        
        private VznikDpnInfo[] vznikDpnInfoField;
        
        private ZmenaDpnInfo[] zmenaDpnInfoField;
        
        private StornoDpnInfo[] stornoDpnInfoField;
        
        /// <summary>
        /// Records of different types may be interleaved in the input. Reading keeps the order only
        /// within each array. Writing emits all VznikDpnInfo items first, then the other arrays in
        /// the property order below, so the original interleaving is not reproduced.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("VznikDpnInfo", Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
        public VznikDpnInfo[] VznikDpnInfo {
            get {
                return this.vznikDpnInfoField;
            }
            set {
                this.vznikDpnInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TrvaniDpnInfo", Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
        public TrvaniDpnInfo[] TrvaniDpnInfo {
            get {
                return this.trvaniDpnInfoField;
            }
            set {
                this.trvaniDpnInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UkonceniDpnInfo", Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
        public UkonceniDpnInfo[] UkonceniDpnInfo {
            get {
                return this.ukonceniDpnInfoField;
            }
            set {
                this.ukonceniDpnInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ZmenaDpnInfo", Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
        public ZmenaDpnInfo[] ZmenaDpnInfo {
            get {
                return this.zmenaDpnInfoField;
            }
            set {
                this.zmenaDpnInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StornoDpnInfo", Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
        public StornoDpnInfo[] StornoDpnInfo {
            get {
                return this.stornoDpnInfoField;
            }
            set {
                this.stornoDpnInfoField = value;
            }
        }
    }
    
    /// <summary>
    /// The single VS element is parsed as ulong. Leading zeros in the text are lost, and a sign, a
    /// non-digit or a value above 18446744073709551615 makes Deserialize fail for the whole
    /// document. An absent element gives 0.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.cssz.cz/nem/DZDPN20-V2")]
    public class DZDPNOdpovedZamestnavatel {
        
        private ulong vsField;
        
        public ulong VS {
            get {
                return this.vsField;
            }
            set {
                this.vsField = value;
            }
        }
    }
    
    /// <summary>
    /// Pair of times of day in the v1 namespace, parseable on its own as a root. DataType time
    /// means only the time portion is read and written, so the date part of CasOd and CasDo carries
    /// nothing from the document. Nothing checks that CasOd precedes CasDo.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", IsNullable=false)]
    public class IntervalVychazek {
        
        private System.DateTime casDoField;
        
        private System.DateTime casOdField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime CasOd {
            get {
                return this.casOdField;
            }
            set {
                this.casOdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime CasDo {
            get {
                return this.casDoField;
            }
            set {
                this.casDoField = value;
            }
        }
    }
    
    /// <summary>
    /// Record in the v2 namespace. Its own scalar children are qualified in v2, while the nested
    /// Zamestnanec and Zamestnani classes put their children in v1 through per-property namespaces.
    /// It shares member names and types with TrvaniDpnInfo and UkonceniDpnInfo but has no common
    /// base type with them. Code handling all three must treat each separately, and a change to the
    /// shared members has to be repeated in each class.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2", IsNullable=false)]
    public class StornoDpnInfo {
        
        private string cisloRozhodnutiField;
        
        private System.DateTime datumVznikuNotifikaceField;
        
        /// <summary>
        /// Parsed as uint. Text above 4294967295, or text with a minus sign, fails the entire
        /// Deserialize call, not just this record. An absent element gives 0, which cannot be told
        /// apart from a real 0.
        /// </summary>
        private uint idNotifikaceField;
        
        private ulong idPripaduField;
        
        private StornoDpnInfoZamestnani zamestnaniField;
        
        private StornoDpnInfoZamestnanec zamestnanecField;
        
        private string poznamkaField;
        
        public uint IdNotifikace {
            get {
                return this.idNotifikaceField;
            }
            set {
                this.idNotifikaceField = value;
            }
        }
        
        /// <summary>
        /// With no DataType, this DateTime is read and written as xs:dateTime, keeping the time of
        /// day. The date-typed members of the sibling record classes drop the time instead.
        /// </summary>
        public System.DateTime DatumVznikuNotifikace {
            get {
                return this.datumVznikuNotifikaceField;
            }
            set {
                this.datumVznikuNotifikaceField = value;
            }
        }
        
        public string CisloRozhodnuti {
            get {
                return this.cisloRozhodnutiField;
            }
            set {
                this.cisloRozhodnutiField = value;
            }
        }
        
        /// <summary>
        /// Parsed as ulong, with the same all-or-nothing failure on out-of-range or signed text as
        /// IdNotifikace. A missing element gives 0.
        /// </summary>
        public ulong IdPripadu {
            get {
                return this.idPripaduField;
            }
            set {
                this.idPripaduField = value;
            }
        }
        
        public string Poznamka {
            get {
                return this.poznamkaField;
            }
            set {
                this.poznamkaField = value;
            }
        }
        
        public StornoDpnInfoZamestnanec Zamestnanec {
            get {
                return this.zamestnanecField;
            }
            set {
                this.zamestnanecField = value;
            }
        }
        
        public StornoDpnInfoZamestnani Zamestnani {
            get {
                return this.zamestnaniField;
            }
            set {
                this.zamestnaniField = value;
            }
        }
    }
    
    /// <summary>
    /// Employee block whose type is in v2 but whose four elements are each declared in v1. A
    /// document that puts these elements in v2 leaves all four unset without raising an error.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public class StornoDpnInfoZamestnanec {
        
        private System.DateTime datumNarozeniField;
        
        private string jmenoField;
        
        private string prijmeniField;
        
        private string rodneCisloField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string Jmeno {
            get {
                return this.jmenoField;
            }
            set {
                this.jmenoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string Prijmeni {
            get {
                return this.prijmeniField;
            }
            set {
                this.prijmeniField = value;
            }
        }
        
        /// <summary>
        /// DataType date reads a date-only value into a DateTime at midnight and writes only the
        /// date, dropping any time of day set on the property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", DataType="date")]
        public System.DateTime DatumNarozeni {
            get {
                return this.datumNarozeniField;
            }
            set {
                this.datumNarozeniField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string RodneCislo {
            get {
                return this.rodneCisloField;
            }
            set {
                this.rodneCisloField = value;
            }
        }
    }
    
    /// <summary>
    /// Employment block following the same one-namespace-per-element pattern. VariabilniSymbol is a
    /// ulong and IdentifikacniCisloOrganizace is a uint, so text outside their range or carrying a
    /// sign fails Deserialize. KodDruhuCinnosti stays a string, which keeps any leading zeros.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public class StornoDpnInfoZamestnani {
        
        private uint identifikacniCisloOrganizaceField;
        
        private string kodDruhuCinnostiField;
        
        private string nazevDruhuCinnostiField;
        
        private string nazevZamestnavateleField;
        
        private ulong variabilniSymbolField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevZamestnavatele {
            get {
                return this.nazevZamestnavateleField;
            }
            set {
                this.nazevZamestnavateleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public ulong VariabilniSymbol {
            get {
                return this.variabilniSymbolField;
            }
            set {
                this.variabilniSymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string KodDruhuCinnosti {
            get {
                return this.kodDruhuCinnostiField;
            }
            set {
                this.kodDruhuCinnostiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevDruhuCinnosti {
            get {
                return this.nazevDruhuCinnostiField;
            }
            set {
                this.nazevDruhuCinnostiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public uint IdentifikacniCisloOrganizace {
            get {
                return this.identifikacniCisloOrganizaceField;
            }
            set {
                this.identifikacniCisloOrganizaceField = value;
            }
        }
    }
    
    /// <summary>
    /// Shares its first seven members with StornoDpnInfo, then adds two date-only fields and the
    /// LekarPotvrdil block. Elements follow property order, so DatumNeschopenOd and
    /// DatumVystaveniKeDni are written before LekarPotvrdil, even though LekarPotvrdil's field is
    /// declared ahead of the two date fields.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2", IsNullable=false)]
    public class TrvaniDpnInfo {
        
        private string cisloRozhodnutiField;
        
        private System.DateTime datumVznikuNotifikaceField;
        
        private uint idNotifikaceField;
        
        private ulong idPripaduField;
        
        private TrvaniDpnInfoZamestnani zamestnaniField;
        
        private TrvaniDpnInfoZamestnanec zamestnanecField;
        
        private string poznamkaField;
        
        private TrvaniDpnInfoLekarPotvrdil lekarPotvrdilField;
        
        private System.DateTime datumNeschopenOdField;
        
        private System.DateTime datumVystaveniKeDniField;
        
        public uint IdNotifikace {
            get {
                return this.idNotifikaceField;
            }
            set {
                this.idNotifikaceField = value;
            }
        }
        
        public System.DateTime DatumVznikuNotifikace {
            get {
                return this.datumVznikuNotifikaceField;
            }
            set {
                this.datumVznikuNotifikaceField = value;
            }
        }
        
        public string CisloRozhodnuti {
            get {
                return this.cisloRozhodnutiField;
            }
            set {
                this.cisloRozhodnutiField = value;
            }
        }
        
        public ulong IdPripadu {
            get {
                return this.idPripaduField;
            }
            set {
                this.idPripaduField = value;
            }
        }
        
        public string Poznamka {
            get {
                return this.poznamkaField;
            }
            set {
                this.poznamkaField = value;
            }
        }
        
        public TrvaniDpnInfoZamestnanec Zamestnanec {
            get {
                return this.zamestnanecField;
            }
            set {
                this.zamestnanecField = value;
            }
        }
        
        public TrvaniDpnInfoZamestnani Zamestnani {
            get {
                return this.zamestnaniField;
            }
            set {
                this.zamestnaniField = value;
            }
        }
        
        /// <summary>
        /// Date-only. The time of day of the DateTime is not written, and a parsed value lands at
        /// midnight.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumNeschopenOd {
            get {
                return this.datumNeschopenOdField;
            }
            set {
                this.datumNeschopenOdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumVystaveniKeDni {
            get {
                return this.datumVystaveniKeDniField;
            }
            set {
                this.datumVystaveniKeDniField = value;
            }
        }
        
        /// <summary>
        /// Reference-typed, so it is null when the element is missing. Check it before reaching
        /// AdresaIcpe.
        /// </summary>
        public TrvaniDpnInfoLekarPotvrdil LekarPotvrdil {
            get {
                return this.lekarPotvrdilField;
            }
            set {
                this.lekarPotvrdilField = value;
            }
        }
    }
    
    /// <summary>
    /// Doctor block inside TrvaniDpnInfo, with all three elements in v1. The AdresaIcpe element
    /// name and namespace here match the root declared on the AdresaIcpe class itself. The same
    /// class therefore reads the address whether it is nested here or parsed alone.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public class TrvaniDpnInfoLekarPotvrdil {
        
        private string nazevPzsField;
        
        private string jmenoLekareField;
        
        private AdresaIcpe adresaIcpeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevPzs {
            get {
                return this.nazevPzsField;
            }
            set {
                this.nazevPzsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string JmenoLekare {
            get {
                return this.jmenoLekareField;
            }
            set {
                this.jmenoLekareField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public AdresaIcpe AdresaIcpe {
            get {
                return this.adresaIcpeField;
            }
            set {
                this.adresaIcpeField = value;
            }
        }
    }
    
    /// <summary>
    /// Member for member the same as StornoDpnInfoZamestnanec, with identical namespaces and
    /// DataType, but a separate type. Moving data between the two means copying each property.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public class TrvaniDpnInfoZamestnanec {
        
        private System.DateTime datumNarozeniField;
        
        private string jmenoField;
        
        private string prijmeniField;
        
        private string rodneCisloField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string Jmeno {
            get {
                return this.jmenoField;
            }
            set {
                this.jmenoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string Prijmeni {
            get {
                return this.prijmeniField;
            }
            set {
                this.prijmeniField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", DataType="date")]
        public System.DateTime DatumNarozeni {
            get {
                return this.datumNarozeniField;
            }
            set {
                this.datumNarozeniField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string RodneCislo {
            get {
                return this.rodneCisloField;
            }
            set {
                this.rodneCisloField = value;
            }
        }
    }
    
    /// <summary>
    /// Identical in shape to StornoDpnInfoZamestnani, with the same unsigned range limits on
    /// VariabilniSymbol and IdentifikacniCisloOrganizace. A separate type, so it cannot be assigned
    /// across.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public class TrvaniDpnInfoZamestnani {
        
        private uint identifikacniCisloOrganizaceField;
        
        private string kodDruhuCinnostiField;
        
        private string nazevDruhuCinnostiField;
        
        private string nazevZamestnavateleField;
        
        private ulong variabilniSymbolField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevZamestnavatele {
            get {
                return this.nazevZamestnavateleField;
            }
            set {
                this.nazevZamestnavateleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public ulong VariabilniSymbol {
            get {
                return this.variabilniSymbolField;
            }
            set {
                this.variabilniSymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string KodDruhuCinnosti {
            get {
                return this.kodDruhuCinnostiField;
            }
            set {
                this.kodDruhuCinnostiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevDruhuCinnosti {
            get {
                return this.nazevDruhuCinnostiField;
            }
            set {
                this.nazevDruhuCinnostiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public uint IdentifikacniCisloOrganizace {
            get {
                return this.identifikacniCisloOrganizaceField;
            }
            set {
                this.identifikacniCisloOrganizaceField = value;
            }
        }
    }
    
    /// <summary>
    /// Shares its first seven members with the other records, then adds a date-only start and end
    /// and a LekarRozhodl block. Nothing here relates DatumNeschopenDo to DatumNeschopenOd.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2", IsNullable=false)]
    public class UkonceniDpnInfo {
        
        private string cisloRozhodnutiField;
        
        private System.DateTime datumVznikuNotifikaceField;
        
        private uint idNotifikaceField;
        
        private ulong idPripaduField;
        
        private UkonceniDpnInfoZamestnani zamestnaniField;
        
        private UkonceniDpnInfoZamestnanec zamestnanecField;
        
        private string poznamkaField;
        
        private UkonceniDpnInfoLekarRozhodl lekarRozhodlField;
        
        private System.DateTime datumNeschopenOdField;
        
        private System.DateTime datumNeschopenDoField;
        
        public uint IdNotifikace {
            get {
                return this.idNotifikaceField;
            }
            set {
                this.idNotifikaceField = value;
            }
        }
        
        public System.DateTime DatumVznikuNotifikace {
            get {
                return this.datumVznikuNotifikaceField;
            }
            set {
                this.datumVznikuNotifikaceField = value;
            }
        }
        
        public string CisloRozhodnuti {
            get {
                return this.cisloRozhodnutiField;
            }
            set {
                this.cisloRozhodnutiField = value;
            }
        }
        
        public ulong IdPripadu {
            get {
                return this.idPripaduField;
            }
            set {
                this.idPripaduField = value;
            }
        }
        
        public string Poznamka {
            get {
                return this.poznamkaField;
            }
            set {
                this.poznamkaField = value;
            }
        }
        
        public UkonceniDpnInfoZamestnanec Zamestnanec {
            get {
                return this.zamestnanecField;
            }
            set {
                this.zamestnanecField = value;
            }
        }
        
        public UkonceniDpnInfoZamestnani Zamestnani {
            get {
                return this.zamestnaniField;
            }
            set {
                this.zamestnaniField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumNeschopenOd {
            get {
                return this.datumNeschopenOdField;
            }
            set {
                this.datumNeschopenOdField = value;
            }
        }
        
        /// <summary>
        /// An absent end date reads as DateTime.MinValue, which compares earlier than any real
        /// start date. Range checks therefore need to detect that value before comparing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumNeschopenDo {
            get {
                return this.datumNeschopenDoField;
            }
            set {
                this.datumNeschopenDoField = value;
            }
        }
        
        /// <summary>
        /// Reference-typed member, null when its element is missing. Its contents are defined by
        /// the LekarRozhodl type, not by this class.
        /// </summary>
        public UkonceniDpnInfoLekarRozhodl LekarRozhodl {
            get {
                return this.lekarRozhodlField;
            }
            set {
                this.lekarRozhodlField = value;
            }
        }
    }
}
