/*
 * Holds two strings and an AdresaIcpe object that XmlSerializer writes as the children of an
 * anonymous element type in the IkrMessageTypes v2 namespace. Each property overrides its element
 * namespace to v1, so v1-qualified children appear inside a v2 parent. The properties only read
 * and write their backing fields and check nothing.
 */
namespace ePodani.Serialization.DPN
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public class UkonceniDpnInfoLekarRozhodl
    {

        private AdresaIcpe adresaIcpeField;

        private string jmenoLekareField;

        private string nazevPzsField;

        /// <summary>
        /// A null string makes XmlSerializer leave this element out instead of writing an empty
        /// one. The same holds for JmenoLekare and for a null AdresaIcpe.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevPzs
        {
            get
            {
                return this.nazevPzsField;
            }
            set
            {
                this.nazevPzsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string JmenoLekare
        {
            get
            {
                return this.jmenoLekareField;
            }
            set
            {
                this.jmenoLekareField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public AdresaIcpe AdresaIcpe
        {
            get
            {
                return this.adresaIcpeField;
            }
            set
            {
                this.adresaIcpeField = value;
            }
        }
    }
}
