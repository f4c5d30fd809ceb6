/*
 * Tells XmlSerializer how an NP2025 reply maps onto objects. DznpOdpovedType is the root, its
 * mapped answer holds OdpovedData, and OdpovedData gathers the period's notices and paper cases
 * into arrays. The notice kinds extend PodaniType, while the two paper-case kinds form their own
 * small hierarchy. Where the schema allows one of several elements in one place, an Item property
 * holds the value and an ItemElementName property, typed by an ItemChoiceType enum, records which
 * element it came from. Persons and doctors use types from the IkrMessageTypes namespace.
 */
using System;
using System.Xml.Serialization;

namespace ePodani.Serialization
{
    /// <summary>
    /// Root of an NP2025 reply (DznpOdpoved). Item holds the answer; only the "list for period"
    /// answer is mapped, since that is the one ImportResponseNp reads.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    [XmlRoot("DznpOdpoved", Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1", IsNullable = false)]
    public partial class DznpOdpovedType
    {
        /// <summary>
        /// Null after reading when the reply's answer element is not the one mapped below, because
        /// XmlSerializer skips unknown elements by default.
        /// </summary>
        private object itemField;

        /// <summary>
        /// The element name selects the type: a VratDzNpZaObdobiOdpoved element becomes a
        /// DznpOdpovedTypeVratDzNpZaObdobiOdpoved, so readers cast Item to that class before using
        /// it.
        /// </summary>
        [XmlElement("VratDzNpZaObdobiOdpoved", typeof(DznpOdpovedTypeVratDzNpZaObdobiOdpoved))]
        public object Item { get { return this.itemField; } set { this.itemField = value; } }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class DznpOdpovedTypeVratDzNpZaObdobiOdpoved
    {
        /// <summary>
        /// Null when the answer carries no OdpovedData element.
        /// </summary>
        private DznpOdpovedTypeVratDzNpZaObdobiOdpovedOdpovedData odpovedDataField;

        public DznpOdpovedTypeVratDzNpZaObdobiOdpovedOdpovedData OdpovedData { get { return this.odpovedDataField; } set { this.odpovedDataField = value; } }
    }

    /// <summary>
    /// The notices of the period, one repeated element per kind. An absent kind leaves its
    /// array null.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class DznpOdpovedTypeVratDzNpZaObdobiOdpovedOdpovedData
    {
        /// <summary>
        /// Each array below collects its elements in document order with no wrapper element around
        /// them, because the properties use XmlElement rather than XmlArray.
        /// </summary>
        private PodaniPdpType[] podaniPdpField;
        private PodaniPhdzdType[] podaniPhdzdField;
        private PodaniRpopType[] podaniRpop1Field;
        private PodaniRpopType[] podaniRpop2Field;
        private PodaniRpdpType[] podaniRpdp1Field;
        private PodaniRpdpType[] podaniRpdp2Field;
        private PodaniPtNpType[] podaniPtNpField;
        private PripadRpdpType[] pripadRpdpField;
        private PodaniHolNpType[] podaniHolNpField;
        private PripadRpopType[] pripadRpopField;

        [XmlElement("PodaniPdp")]
        public PodaniPdpType[] PodaniPdp { get { return this.podaniPdpField; } set { this.podaniPdpField = value; } }

        [XmlElement("PodaniPhdzd")]
        public PodaniPhdzdType[] PodaniPhdzd { get { return this.podaniPhdzdField; } set { this.podaniPhdzdField = value; } }

        /// <summary>
        /// PodaniRpop1 and PodaniRpop2 share PodaniRpopType, so only the array a notice lands in
        /// tells the two apart; PodaniRpdp1 and PodaniRpdp2 work the same way.
        /// </summary>
        [XmlElement("PodaniRpop1")]
        public PodaniRpopType[] PodaniRpop1 { get { return this.podaniRpop1Field; } set { this.podaniRpop1Field = value; } }

        [XmlElement("PodaniRpop2")]
        public PodaniRpopType[] PodaniRpop2 { get { return this.podaniRpop2Field; } set { this.podaniRpop2Field = value; } }

        [XmlElement("PodaniRpdp1")]
        public PodaniRpdpType[] PodaniRpdp1 { get { return this.podaniRpdp1Field; } set { this.podaniRpdp1Field = value; } }

        [XmlElement("PodaniRpdp2")]
        public PodaniRpdpType[] PodaniRpdp2 { get { return this.podaniRpdp2Field; } set { this.podaniRpdp2Field = value; } }

        [XmlElement("PodaniPtNp")]
        public PodaniPtNpType[] PodaniPtNp { get { return this.podaniPtNpField; } set { this.podaniPtNpField = value; } }

        [XmlElement("PripadRpdp")]
        public PripadRpdpType[] PripadRpdp { get { return this.pripadRpdpField; } set { this.pripadRpdpField = value; } }

        [XmlElement("PodaniHolNp")]
        public PodaniHolNpType[] PodaniHolNp { get { return this.podaniHolNpField; } set { this.podaniHolNpField = value; } }

        [XmlElement("PripadRpop")]
        public PripadRpopType[] PripadRpop { get { return this.pripadRpopField; } set { this.pripadRpopField = value; } }
    }

    /// <summary>
    /// What every electronic submission carries. The kinds below extend it, so their own
    /// elements follow these.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class PodaniType
    {
        /// <summary>
        /// Properties without an XmlElement attribute use their own name as the element name, in
        /// the IkreNpMessages namespace.
        /// </summary>
        private string cisloRozhodnutiField;
        /// <summary>
        /// These are value-type fields, so an absent OpravnePodani stays false and an absent date
        /// below stays DateTime.MinValue (0001-01-01); after reading, absence looks the same as
        /// those values.
        /// </summary>
        private bool opravnePodaniField;
        private DateTime datumVystaveniField;
        private DateTime datumPrijetiField;
        private StavZpracovaniType stavZpracovaniField;
        private LekarType lekarVystavilField;

        public string CisloRozhodnuti { get { return this.cisloRozhodnutiField; } set { this.cisloRozhodnutiField = value; } }

        public bool OpravnePodani { get { return this.opravnePodaniField; } set { this.opravnePodaniField = value; } }

        /// <summary>
        /// DataType date makes the element an xs:date such as 2025-03-14. Writing drops the time of
        /// day, and reading yields midnight of that day.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime DatumVystaveni { get { return this.datumVystaveniField; } set { this.datumVystaveniField = value; } }

        [XmlElement(DataType = "date")]
        public DateTime DatumPrijeti { get { return this.datumPrijetiField; } set { this.datumPrijetiField = value; } }

        /// <summary>
        /// Null when the notice carries no StavZpracovani element.
        /// </summary>
        public StavZpracovaniType StavZpracovani { get { return this.stavZpracovaniField; } set { this.stavZpracovaniField = value; } }

        /// <summary>
        /// LekarType is declared in the IkrMessageTypes namespace, so the LekarVystavil element
        /// itself is in IkreNpMessages while the doctor's child elements are matched in
        /// IkrMessageTypes.
        /// </summary>
        public LekarType LekarVystavil { get { return this.lekarVystavilField; } set { this.lekarVystavilField = value; } }
    }

    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class StavZpracovaniType
    {
        private string stavPodaniField;
        private string poznamkaField;
        private DateTime casZmenyField;

        public string StavPodani { get { return this.stavPodaniField; } set { this.stavPodaniField = value; } }

        public string Poznamka { get { return this.poznamkaField; } set { this.poznamkaField = value; } }

        /// <summary>
        /// Unlike the dates around it, CasZmeny has no date DataType, so it maps to a full
        /// xs:dateTime and keeps the time of day.
        /// </summary>
        public DateTime CasZmeny { get { return this.casZmenyField; } set { this.casZmenyField = value; } }
    }

    /// <summary>
    /// Item is the birth date or the expected birth date; ItemElementName tells which.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class PodaniPdpType : PodaniType
    {
        private long idPodaniField;
        private OsobaType pojistenkaField;
        private DateTime itemField;
        private ItemChoiceType3 itemElementNameField;

        public long IdPodani { get { return this.idPodaniField; } set { this.idPodaniField = value; } }

        public OsobaType Pojistenka { get { return this.pojistenkaField; } set { this.pojistenkaField = value; } }

        /// <summary>
        /// Both element names fill the same DateTime. On reading, the serializer stores in
        /// ItemElementName the name of the element it met; on writing, it picks the element name
        /// from ItemElementName.
        /// </summary>
        [XmlElement("DatumOcekavanehoPorodu", typeof(DateTime), DataType = "date")]
        [XmlElement("DatumPorodu", typeof(DateTime), DataType = "date")]
        [XmlChoiceIdentifier("ItemElementName")]
        public DateTime Item { get { return this.itemField; } set { this.itemField = value; } }

        /// <summary>
        /// XmlIgnore keeps the choice marker out of the XML; it exists only on the object.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType3 ItemElementName { get { return this.itemElementNameField; } set { this.itemElementNameField = value; } }
    }

    /// <summary>
    /// Not imported yet, so none of its elements are mapped.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class PodaniPhdzdType
    {
    }

    /// <summary>
    /// PodaniRpop1 (start of care) and PodaniRpop2 (end of care, with DatumDo).
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class PodaniRpopType : PodaniType
    {
        private OsobaType osetrovanaOsobaField;
        private DateTime datumOdField;
        private DateTime datumDoField;
        private UdajeOsetrovaniPeceType udajeOsetrovaniPeceField;

        public OsobaType OsetrovanaOsoba { get { return this.osetrovanaOsobaField; } set { this.osetrovanaOsobaField = value; } }

        [XmlElement(DataType = "date")]
        public DateTime DatumOd { get { return this.datumOdField; } set { this.datumOdField = value; } }

        /// <summary>
        /// DatumDo is read only when its element is present. A PodaniRpop1 notice without DatumDo
        /// leaves it at DateTime.MinValue, since no Specified flag records its absence.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime DatumDo { get { return this.datumDoField; } set { this.datumDoField = value; } }

        public UdajeOsetrovaniPeceType UdajeOsetrovaniPece { get { return this.udajeOsetrovaniPeceField; } set { this.udajeOsetrovaniPeceField = value; } }
    }

    /// <summary>
    /// PodaniRpdp1 (start, with the hospitalization or flag named by ItemElementName) and
    /// PodaniRpdp2 (end, with DatumDo).
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class PodaniRpdpType : PodaniType
    {
        private OsobaType osetrovanaOsobaField;
        private DateTime datumOdField;
        private DateTime datumDoField;
        /// <summary>
        /// Typed as object because the choices differ in type: a Hospitalizace element yields a
        /// HospitalizaceType, and the two flag elements yield a boxed bool.
        /// </summary>
        private object itemField;
        private ItemChoiceType1 itemElementNameField;

        public OsobaType OsetrovanaOsoba { get { return this.osetrovanaOsobaField; } set { this.osetrovanaOsobaField = value; } }

        [XmlElement(DataType = "date")]
        public DateTime DatumOd { get { return this.datumOdField; } set { this.datumOdField = value; } }

        [XmlElement(DataType = "date")]
        public DateTime DatumDo { get { return this.datumDoField; } set { this.datumDoField = value; } }

        /// <summary>
        /// InkurabilniStav and NavazujiciRozhodnuti both deserialize to bool, so the value's type
        /// cannot tell them apart and ItemElementName is what separates them. When writing,
        /// ItemElementName must name an element whose type fits the value in Item.
        /// </summary>
        [XmlElement("Hospitalizace", typeof(HospitalizaceType))]
        [XmlElement("InkurabilniStav", typeof(bool))]
        [XmlElement("NavazujiciRozhodnuti", typeof(bool))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get { return this.itemField; } set { this.itemField = value; } }

        [XmlIgnore]
        public ItemChoiceType1 ItemElementName { get { return this.itemElementNameField; } set { this.itemElementNameField = value; } }
    }

    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class PodaniPtNpType : PodaniType
    {
        private OsobaType osetrovanaOsobaField;
        private DateTime datumKeDniField;

        public OsobaType OsetrovanaOsoba { get { return this.osetrovanaOsobaField; } set { this.osetrovanaOsobaField = value; } }

        [XmlElement(DataType = "date")]
        public DateTime DatumKeDni { get { return this.datumKeDniField; } set { this.datumKeDniField = value; } }
    }

    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class PodaniHolNpType : PodaniType
    {
        /// <summary>
        /// Each of the three child objects is null when its element is missing from the notice.
        /// </summary>
        private OsobaType pojistenecField;
        private ZmenaHospitalizaceType zmenaHospitalizaceField;
        private PrevzetiDoPeceNahledType prevzetiDoPeceField;

        public OsobaType Pojistenec { get { return this.pojistenecField; } set { this.pojistenecField = value; } }

        public ZmenaHospitalizaceType ZmenaHospitalizace { get { return this.zmenaHospitalizaceField; } set { this.zmenaHospitalizaceField = value; } }

        /// <summary>
        /// The element and the bool member inside its type share the name PrevzetiDoPece, so the
        /// XML nests a PrevzetiDoPece element within a PrevzetiDoPece element.
        /// </summary>
        public PrevzetiDoPeceNahledType PrevzetiDoPece { get { return this.prevzetiDoPeceField; } set { this.prevzetiDoPeceField = value; } }
    }

    /// <summary>
    /// A case started on paper (PripadRpdp). TrvaniKeDni and DatumDo are optional: their
    /// Specified flags tell whether they were present.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class PripadRpdpType
    {
        /// <summary>
        /// PripadRpdpType does not extend PodaniType, so it declares its own CisloRozhodnuti and
        /// LekarVystavil and has no StavZpracovani, DatumVystaveni or DatumPrijeti.
        /// </summary>
        private DateTime datumPapirovehoPodaniField;
        private string cisloRozhodnutiField;
        private LekarType lekarVystavilField;
        private OsobaType osetrovanaOsobaField;
        private DateTime datumOdField;
        /// <summary>
        /// The serializer sets each flag to true when it reads the matching element. On writing, it
        /// emits the element only while the flag is true, so setting TrvaniKeDni or DatumDo without
        /// its flag drops it from the output.
        /// </summary>
        private DateTime trvaniKeDniField;
        private bool trvaniKeDniFieldSpecified;
        private DateTime datumDoField;
        private bool datumDoFieldSpecified;
        /// <summary>
        /// Repeated Hospitalizace elements sit inline and are gathered into this array, which stays
        /// null when there are none.
        /// </summary>
        private HospitalizaceType[] hospitalizaceField;
        private string stavPripaduField;

        [XmlElement(DataType = "date")]
        public DateTime DatumPapirovehoPodani { get { return this.datumPapirovehoPodaniField; } set { this.datumPapirovehoPodaniField = value; } }

        public string CisloRozhodnuti { get { return this.cisloRozhodnutiField; } set { this.cisloRozhodnutiField = value; } }

        public LekarType LekarVystavil { get { return this.lekarVystavilField; } set { this.lekarVystavilField = value; } }

        public OsobaType OsetrovanaOsoba { get { return this.osetrovanaOsobaField; } set { this.osetrovanaOsobaField = value; } }

        [XmlElement(DataType = "date")]
        public DateTime DatumOd { get { return this.datumOdField; } set { this.datumOdField = value; } }

        [XmlElement(DataType = "date")]
        public DateTime TrvaniKeDni { get { return this.trvaniKeDniField; } set { this.trvaniKeDniField = value; } }

        [XmlIgnore]
        public bool TrvaniKeDniSpecified { get { return this.trvaniKeDniFieldSpecified; } set { this.trvaniKeDniFieldSpecified = value; } }

        [XmlElement(DataType = "date")]
        public DateTime DatumDo { get { return this.datumDoField; } set { this.datumDoField = value; } }

        [XmlIgnore]
        public bool DatumDoSpecified { get { return this.datumDoFieldSpecified; } set { this.datumDoFieldSpecified = value; } }

        [XmlElement("Hospitalizace")]
        public HospitalizaceType[] Hospitalizace { get { return this.hospitalizaceField; } set { this.hospitalizaceField = value; } }

        public string StavPripadu { get { return this.stavPripaduField; } set { this.stavPripaduField = value; } }
    }

    /// <summary>
    /// A care case started on paper (PripadRpop): PripadRpdp plus the reason for the care.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class PripadRpopType : PripadRpdpType
    {
        /// <summary>
        /// Members added here follow every PripadRpdpType member, so a PripadRpop element carries
        /// the base elements first and then UdajeOsetrovaniPece.
        /// </summary>
        private UdajeOsetrovaniPeceType udajeOsetrovaniPeceField;

        public UdajeOsetrovaniPeceType UdajeOsetrovaniPece { get { return this.udajeOsetrovaniPeceField; } set { this.udajeOsetrovaniPeceField = value; } }
    }

    /// <summary>
    /// One of three flag elements; ItemElementName tells which one was sent.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class UdajeOsetrovaniPeceType
    {
        /// <summary>
        /// All three choices are bool, so the value alone cannot show which element was sent. For
        /// example, reading &lt;Onemocnela&gt;true&lt;/Onemocnela&gt; gives Item true and
        /// ItemElementName Onemocnela.
        /// </summary>
        private bool itemField;
        private ItemChoiceType2 itemElementNameField;

        [XmlElement("NarizenaKarantena", typeof(bool))]
        [XmlElement("NemuzePecovatODite", typeof(bool))]
        [XmlElement("Onemocnela", typeof(bool))]
        [XmlChoiceIdentifier("ItemElementName")]
        public bool Item { get { return this.itemField; } set { this.itemField = value; } }

        [XmlIgnore]
        public ItemChoiceType2 ItemElementName { get { return this.itemElementNameField; } set { this.itemElementNameField = value; } }
    }

    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class ZmenaHospitalizaceType
    {
        private DateTime hospitalizaceOdField;
        private DateTime hospitalizaceDoField;

        /// <summary>
        /// Both ends are xs:date, and each stays DateTime.MinValue when missing, since neither has
        /// a Specified flag.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime HospitalizaceOd { get { return this.hospitalizaceOdField; } set { this.hospitalizaceOdField = value; } }

        [XmlElement(DataType = "date")]
        public DateTime HospitalizaceDo { get { return this.hospitalizaceDoField; } set { this.hospitalizaceDoField = value; } }
    }

    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class PrevzetiDoPeceNahledType
    {
        private bool prevzetiDoPeceField;
        private DateTime datumZmenyField;
        private LekarType lekarPredalField;

        /// <summary>
        /// Read as xs:boolean, which accepts true, false, 1 and 0.
        /// </summary>
        public bool PrevzetiDoPece { get { return this.prevzetiDoPeceField; } set { this.prevzetiDoPeceField = value; } }

        [XmlElement(DataType = "date")]
        public DateTime DatumZmeny { get { return this.datumZmenyField; } set { this.datumZmenyField = value; } }

        public LekarType LekarPredal { get { return this.lekarPredalField; } set { this.lekarPredalField = value; } }
    }

    /// <summary>
    /// IncludeInSchema false keeps these choice enums out of any schema exported from the types;
    /// they serve only to name elements for XmlChoiceIdentifier.
    /// </summary>
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1", IncludeInSchema = false)]
    public enum ItemChoiceType1
    {
        /// <summary>
        /// Member names must equal the element names listed on PodaniRpdpType.Item because the
        /// serializer matches them by name; renaming a member breaks reading and writing of that
        /// choice.
        /// </summary>
        Hospitalizace,
        InkurabilniStav,
        NavazujiciRozhodnuti,
    }

    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1", IncludeInSchema = false)]
    public enum ItemChoiceType2
    {
        /// <summary>
        /// Each name matches one XmlElement on UdajeOsetrovaniPeceType.Item; Onemocnela has the
        /// value 2.
        /// </summary>
        NarizenaKarantena,
        NemuzePecovatODite,
        Onemocnela,
    }

    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1", IncludeInSchema = false)]
    public enum ItemChoiceType3
    {
        /// <summary>
        /// DatumOcekavanehoPorodu has the value 0, the default for a new PodaniPdpType, so an
        /// object written without setting ItemElementName emits a DatumOcekavanehoPorodu element.
        /// </summary>
        DatumOcekavanehoPorodu,
        DatumPorodu,
    }
}
