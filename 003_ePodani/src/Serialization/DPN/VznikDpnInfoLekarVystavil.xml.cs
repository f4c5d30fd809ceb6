/*
 * Declares the same three members as ZmenaDpnInfoLekar and UkonceniDpnInfoLekarRozhodl: two
 * strings and an AdresaIcpe, each written as a v1-qualified child of this anonymous v2 type. It is
 * a separate class, so data moving between those types must be copied member by member.
 */
namespace ePodani.Serialization.DPN
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public class VznikDpnInfoLekarVystavil
    {

        private AdresaIcpe adresaIcpeField;

        private string jmenoLekareField;

        private string nazevPzsField;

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

        /// <summary>
        /// A null AdresaIcpe is left out of the XML. Otherwise the referenced object's own members
        /// are serialized nested inside this element.
        /// </summary>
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
