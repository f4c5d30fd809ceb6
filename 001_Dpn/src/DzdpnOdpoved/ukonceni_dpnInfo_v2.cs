/*
 * Declares types that XmlSerializer maps to and from XML in the
 * urn:cz:isvs:cssz:schemas:IkrMessageTypes schemas. Three anonymous types each hold a flat group
 * of child elements, and ZmenaDpnInfo is the only type here marked as an XML root; it composes
 * nested types, repeated element arrays and an optional end date. No class holds logic: every
 * property reads or writes its private backing field, so how the XML looks comes entirely from the
 * serializer attributes.
 */
namespace Dpn.DzdpnOdpoved {
    using System.Xml.Serialization;

    /// <summary>
    /// AnonymousType=true makes the serializer treat this as an inline element type rather than a
    /// named schema type; it carries no XmlRoot attribute, unlike ZmenaDpnInfo further down.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UkonceniDpnInfoZamestnanec {
        
        private string jmenoField;
        
        private string prijmeniField;
        
        private System.DateTime datumNarozeniField;
        
        private string rodneCisloField;
        
        /// <summary>
        /// The child elements of this class are qualified with the v1 namespace while the type
        /// itself is tied to v2, so input must use v1 on these elements; an element in another
        /// namespace is skipped by default and the property keeps its default value.
        /// </summary>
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
        /// DataType="date" writes only the calendar date as xs:date, so a time of day set here is
        /// lost: 1980-05-17 14:30 is written as 1980-05-17. As a value type with no Specified
        /// companion it is always written, and an unset value produces 0001-01-01.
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
    /// Same pattern as the class above: an anonymous v2 type whose every child element is placed in
    /// the v1 namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UkonceniDpnInfoZamestnani {
        
        private string nazevZamestnavateleField;
        
        /// <summary>
        /// A ulong with no Specified companion is always emitted, as 0 when never set; input that
        /// is negative or exceeds the ulong range makes deserialization throw.
        /// </summary>
        private ulong variabilniSymbolField;
        
        private string kodDruhuCinnostiField;
        
        private string nazevDruhuCinnostiField;
        
        /// <summary>
        /// A uint element accepts 0 to 4294967295; anything outside that range, or any non-numeric
        /// text, fails deserialization.
        /// </summary>
        private uint identifikacniCisloOrganizaceField;
        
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
    /// A third anonymous v2 group whose children are v1-qualified, including a nested AdresaIcpe
    /// object.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UkonceniDpnInfoLekarRozhodl {
        
        private string nazevPzsField;
        
        private string jmenoLekareField;
        
        /// <summary>
        /// A reference-typed element: when it is null, the serializer writes no AdresaIcpe element
        /// at all rather than an empty or nil one.
        /// </summary>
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
    /// The only root type in this namespace: its element name defaults to the class name
    /// ZmenaDpnInfo in v2, and IsNullable=false means a null instance is not written as xsi:nil.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2", IsNullable=false)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ZmenaDpnInfo {
        
        private uint idNotifikaceField;
        
        private System.DateTime datumVznikuNotifikaceField;
        
        private string cisloRozhodnutiField;
        
        private ulong idPripaduField;
        
        private string poznamkaField;
        
        private ZmenaDpnInfoZamestnanec zamestnanecField;
        
        private ZmenaDpnInfoZamestnani zamestnaniField;
        
        private System.DateTime datumNeschopenOdField;
        
        private System.DateTime datumNeschopenDoField;
        
        /// <summary>
        /// Companion flag read by the serializer for DatumNeschopenDo; it is not an element of its
        /// own.
        /// </summary>
        private bool datumNeschopenDoFieldSpecified;
        
        private ZmenaDpnInfoLekar lekarField;
        
        private ZmenaDpnInfoUpresneniNeschopnosti upresneniNeschopnostiField;
        
        private ZmenaDpnInfoAdresaMistaPobytu[] adresaMistaPobytuField;
        
        private ZmenaDpnInfoVychazky[] vychazkyField;
        
        private string[] zmenaAtributuField;
        
        /// <summary>
        /// This and the following members declare no Namespace, so their elements take the v2
        /// namespace of the type, unlike the v1 children in the classes above. A uint is always
        /// written, as 0 when unset.
        /// </summary>
        public uint IdNotifikace {
            get {
                return this.idNotifikaceField;
            }
            set {
                this.idNotifikaceField = value;
            }
        }
        
        /// <summary>
        /// With no DataType this is written as a full xs:dateTime including the time, unlike the
        /// date-only fields further down.
        /// </summary>
        public System.DateTime DatumVznikuNotifikace {
            get {
                return this.datumVznikuNotifikaceField;
            }
            set {
                this.datumVznikuNotifikaceField = value;
            }
        }
        
        /// <summary>
        /// A null string is omitted from the output instead of being written as an empty element.
        /// </summary>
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
        
        public ZmenaDpnInfoZamestnanec Zamestnanec {
            get {
                return this.zamestnanecField;
            }
            set {
                this.zamestnanecField = value;
            }
        }
        
        public ZmenaDpnInfoZamestnani Zamestnani {
            get {
                return this.zamestnaniField;
            }
            set {
                this.zamestnaniField = value;
            }
        }
        
        /// <summary>
        /// Date-only and, lacking a Specified flag, always written, so an unset start date appears
        /// as 0001-01-01.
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
        
        /// <summary>
        /// Written only when DatumNeschopenDoSpecified is true. Setting this date without also
        /// setting the flag means it is silently left out. On read, the serializer sets the flag to
        /// true when the element is present and leaves it false otherwise.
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
        /// XmlIgnore keeps the flag out of the XML; the serializer still links it to
        /// DatumNeschopenDo by the name pattern PropertyName plus Specified.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatumNeschopenDoSpecified {
            get {
                return this.datumNeschopenDoFieldSpecified;
            }
            set {
                this.datumNeschopenDoFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Nested objects such as this one and UpresneniNeschopnosti are omitted from the output
        /// when null.
        /// </summary>
        public ZmenaDpnInfoLekar Lekar {
            get {
                return this.lekarField;
            }
            set {
                this.lekarField = value;
            }
        }
        
        public ZmenaDpnInfoUpresneniNeschopnosti UpresneniNeschopnosti {
            get {
                return this.upresneniNeschopnostiField;
            }
            set {
                this.upresneniNeschopnostiField = value;
            }
        }
        
        /// <summary>
        /// XmlElement on an array writes each item as a sibling AdresaMistaPobytu element with no
        /// wrapping container. On read, all matching siblings are gathered into the array. A null
        /// array writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AdresaMistaPobytu")]
        public ZmenaDpnInfoAdresaMistaPobytu[] AdresaMistaPobytu {
            get {
                return this.adresaMistaPobytuField;
            }
            set {
                this.adresaMistaPobytuField = value;
            }
        }
        
        /// <summary>
        /// Same unwrapped layout: two entries produce two consecutive Vychazky elements directly
        /// under ZmenaDpnInfo.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Vychazky")]
        public ZmenaDpnInfoVychazky[] Vychazky {
            get {
                return this.vychazkyField;
            }
            set {
                this.vychazkyField = value;
            }
        }
        
        /// <summary>
        /// Each string becomes its own ZmenaAtributu element in the v2 namespace. The list is flat,
        /// so three values give three sibling elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ZmenaAtributu")]
        public string[] ZmenaAtributu {
            get {
                return this.zmenaAtributuField;
            }
            set {
                this.zmenaAtributuField = value;
            }
        }
    }
}
