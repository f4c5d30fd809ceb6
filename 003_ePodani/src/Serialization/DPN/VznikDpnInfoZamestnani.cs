/*
 * Groups five values placed under VznikDpnInfo.Zamestnani: three strings and two unsigned numbers,
 * all written as v1-qualified children of an anonymous v2 type. The uint and ulong members map to
 * unsignedInt and unsignedLong and are always written, as 0 when unassigned. Null strings are
 * omitted. It has the same shape as UkonceniDpnInfoZamestnani and ZmenaDpnInfoZamestnani but is a
 * separate type.
 */
namespace ePodani.Serialization.DPN
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public class VznikDpnInfoZamestnani
    {

        /// <summary>
        /// The value is limited to 0 to uint.MaxValue. A negative or larger number in incoming XML
        /// makes deserialization fail instead of wrapping around.
        /// </summary>
        private uint identifikacniCisloOrganizaceField;

        private string kodDruhuCinnostiField;

        private string nazevDruhuCinnostiField;

        private string nazevZamestnavateleField;

        /// <summary>
        /// The value is limited to 0 to ulong.MaxValue, and anything outside that range is rejected
        /// when the XML is read.
        /// </summary>
        private ulong variabilniSymbolField;

        /// <summary>
        /// Output element order follows this property order, which starts with NazevZamestnavatele,
        /// not the alphabetical order of the fields.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevZamestnavatele
        {
            get
            {
                return this.nazevZamestnavateleField;
            }
            set
            {
                this.nazevZamestnavateleField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public ulong VariabilniSymbol
        {
            get
            {
                return this.variabilniSymbolField;
            }
            set
            {
                this.variabilniSymbolField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string KodDruhuCinnosti
        {
            get
            {
                return this.kodDruhuCinnostiField;
            }
            set
            {
                this.kodDruhuCinnostiField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevDruhuCinnosti
        {
            get
            {
                return this.nazevDruhuCinnostiField;
            }
            set
            {
                this.nazevDruhuCinnostiField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public uint IdentifikacniCisloOrganizace
        {
            get
            {
                return this.identifikacniCisloOrganizaceField;
            }
            set
            {
                this.identifikacniCisloOrganizaceField = value;
            }
        }
    }
}
