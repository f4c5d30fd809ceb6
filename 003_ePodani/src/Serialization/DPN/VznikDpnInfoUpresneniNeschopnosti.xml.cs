/*
 * Carries three strings that XmlSerializer writes as v1-qualified children of an anonymous v2
 * type. They are plain strings, not bool or enum, so whatever text arrives is kept as it is, and
 * this class enforces no allowed set of values. Any of them left null is omitted from the output.
 */
namespace ePodani.Serialization.DPN
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public class VznikDpnInfoUpresneniNeschopnosti
    {

        private string alkoholOmamneLatkyField;

        private string pracovniUrazField;

        private string urazJinaOsobaField;

        /// <summary>
        /// The declaration order PracovniUraz, UrazJinaOsoba, AlkoholOmamneLatky sets the element
        /// order, which differs from the alphabetical field order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string PracovniUraz
        {
            get
            {
                return this.pracovniUrazField;
            }
            set
            {
                this.pracovniUrazField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string UrazJinaOsoba
        {
            get
            {
                return this.urazJinaOsobaField;
            }
            set
            {
                this.urazJinaOsobaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string AlkoholOmamneLatky
        {
            get
            {
                return this.alkoholOmamneLatkyField;
            }
            set
            {
                this.alkoholOmamneLatkyField = value;
            }
        }
    }
}
