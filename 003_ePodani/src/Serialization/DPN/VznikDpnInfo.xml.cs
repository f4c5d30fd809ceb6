/*
 * Defines a root XML message in the IkrMessageTypes v2 namespace, together with the object graph
 * that XmlSerializer reads it into and writes it from. Identifiers, dates and strings sit directly
 * on the root, and grouped data is delegated to the nested VznikDpnInfo classes. Blocks that
 * repeat are held in arrays. The root's own properties carry no namespace override, so its direct
 * children stay in v2, while the nested types switch their own children to v1. No member validates
 * or links values; each property is a plain field accessor.
 */
namespace ePodani.Serialization.DPN
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2", IsNullable = false)]
    public class VznikDpnInfo
    {

        /// <summary>
        /// The fields are listed alphabetically, but the element sequence in the XML follows the
        /// order of the properties below.
        /// </summary>
        private VznikDpnInfoAdresaMistaPobytu[] adresaMistaPobytuField;

        private string cisloRozhodnutiField;

        private System.DateTime datumNeschopenOdField;

        private System.DateTime datumVznikuNotifikaceField;

        private uint idNotifikaceField;

        private ulong idPripaduField;

        private VznikDpnInfoLekarVystavil lekarVystavilField;

        private string poznamkaField;

        private VznikDpnInfoUpresneniNeschopnosti upresneniNeschopnostiField;

        private VznikDpnInfoVychazky[] vychazkyField;

        private VznikDpnInfoZamestnanec zamestnanecField;

        private VznikDpnInfoZamestnani zamestnaniField;

        /// <summary>
        /// IdNotifikace is unsigned and IdPripadu is too, so they map to unsignedInt and
        /// unsignedLong. Both are always emitted, as 0 if never set.
        /// </summary>
        public uint IdNotifikace
        {
            get
            {
                return this.idNotifikaceField;
            }
            set
            {
                this.idNotifikaceField = value;
            }
        }

        /// <summary>
        /// This DateTime has no DataType override, so it keeps its time part and is written as a
        /// full xs:dateTime. That differs from DatumNeschopenOd, which is date-only.
        /// </summary>
        public System.DateTime DatumVznikuNotifikace
        {
            get
            {
                return this.datumVznikuNotifikaceField;
            }
            set
            {
                this.datumVznikuNotifikaceField = value;
            }
        }

        public string CisloRozhodnuti
        {
            get
            {
                return this.cisloRozhodnutiField;
            }
            set
            {
                this.cisloRozhodnutiField = value;
            }
        }

        public ulong IdPripadu
        {
            get
            {
                return this.idPripaduField;
            }
            set
            {
                this.idPripaduField = value;
            }
        }

        public string Poznamka
        {
            get
            {
                return this.poznamkaField;
            }
            set
            {
                this.poznamkaField = value;
            }
        }

        public VznikDpnInfoZamestnanec Zamestnanec
        {
            get
            {
                return this.zamestnanecField;
            }
            set
            {
                this.zamestnanecField = value;
            }
        }

        public VznikDpnInfoZamestnani Zamestnani
        {
            get
            {
                return this.zamestnaniField;
            }
            set
            {
                this.zamestnaniField = value;
            }
        }

        /// <summary>
        /// DataType date drops the time of day on output. There is no Specified flag, so an unset
        /// value is written as the date of DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DatumNeschopenOd
        {
            get
            {
                return this.datumNeschopenOdField;
            }
            set
            {
                this.datumNeschopenOdField = value;
            }
        }

        public VznikDpnInfoLekarVystavil LekarVystavil
        {
            get
            {
                return this.lekarVystavilField;
            }
            set
            {
                this.lekarVystavilField = value;
            }
        }

        public VznikDpnInfoUpresneniNeschopnosti UpresneniNeschopnosti
        {
            get
            {
                return this.upresneniNeschopnostiField;
            }
            set
            {
                this.upresneniNeschopnostiField = value;
            }
        }

        /// <summary>
        /// Each array item becomes its own AdresaMistaPobytu element directly under the root, with
        /// no wrapping element, in array order. A null array writes no such elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AdresaMistaPobytu")]
        public VznikDpnInfoAdresaMistaPobytu[] AdresaMistaPobytu
        {
            get
            {
                return this.adresaMistaPobytuField;
            }
            set
            {
                this.adresaMistaPobytuField = value;
            }
        }

        /// <summary>
        /// This array is flattened the same way as AdresaMistaPobytu, giving one Vychazky element
        /// per item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Vychazky")]
        public VznikDpnInfoVychazky[] Vychazky
        {
            get
            {
                return this.vychazkyField;
            }
            set
            {
                this.vychazkyField = value;
            }
        }
    }
}
