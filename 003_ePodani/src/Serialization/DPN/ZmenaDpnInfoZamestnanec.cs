/*
 * Holds the four values placed under ZmenaDpnInfo.Zamestnanec, written by XmlSerializer as
 * v1-qualified children of an anonymous v2 type. It matches VznikDpnInfoZamestnanec and
 * UkonceniDpnInfoZamestnanec member for member, but it is a distinct type, so moving data between
 * them needs explicit copying. The accessors pass values through untouched.
 */
namespace ePodani.Serialization.DPN
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public class ZmenaDpnInfoZamestnanec
    {

        private System.DateTime datumNarozeniField;

        private string jmenoField;

        private string prijmeniField;

        private string rodneCisloField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string Jmeno
        {
            get
            {
                return this.jmenoField;
            }
            set
            {
                this.jmenoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string Prijmeni
        {
            get
            {
                return this.prijmeniField;
            }
            set
            {
                this.prijmeniField = value;
            }
        }

        /// <summary>
        /// Serialized as a date only, so any time of day is lost. The property cannot be null and
        /// is always written, and an unset value appears as the date of DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", DataType = "date")]
        public System.DateTime DatumNarozeni
        {
            get
            {
                return this.datumNarozeniField;
            }
            set
            {
                this.datumNarozeniField = value;
            }
        }

        /// <summary>
        /// A string preserves leading zeros and every character across a round trip. A null value
        /// leaves the element out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string RodneCislo
        {
            get
            {
                return this.rodneCisloField;
            }
            set
            {
                this.rodneCisloField = value;
            }
        }
    }
}
