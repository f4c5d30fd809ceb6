using System;
using System.Xml.Serialization;

namespace ePodani.Serialization
{
    /// <summary>
    /// A doctor: the one who issued a notice, or the one who handed the care over.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkrMessageTypes:v1")]
    public partial class LekarType
    {
        private string jmenoLekareField;
        private string nazevPzsField;
        private AdresaIcpeType adresaIcpeField;

        public string JmenoLekare { get { return this.jmenoLekareField; } set { this.jmenoLekareField = value; } }

        public string NazevPzs { get { return this.nazevPzsField; } set { this.nazevPzsField = value; } }

        public AdresaIcpeType AdresaIcpe { get { return this.adresaIcpeField; } set { this.adresaIcpeField = value; } }
    }

    /// <summary>
    /// A person named in a notice. Item is the birth date (DateTime) or the birth number
    /// (string), whichever element was sent.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkrMessageTypes:v1")]
    public partial class OsobaType
    {
        private string jmenoField;
        private string prijmeniField;
        private object itemField;

        public string Jmeno { get { return this.jmenoField; } set { this.jmenoField = value; } }

        public string Prijmeni { get { return this.prijmeniField; } set { this.prijmeniField = value; } }

        [XmlElement("DatumNarozeni", typeof(DateTime), DataType = "date")]
        [XmlElement("RodneCislo", typeof(string))]
        public object Item { get { return this.itemField; } set { this.itemField = value; } }
    }

    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkrMessageTypes:v1")]
    public enum AplikacniStatusKodType
    {
        OK,
        CHYBA,
    }

    /// <summary>
    /// Nothing reads a result detail yet, so none of its elements are mapped.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:cz:isvs:jalsaren:schemas:IkrMessageTypes:v1")]
    public partial class VysledekDetailType
    {
    }
}
