/*
 * Defines a second root message in the IkrMessageTypes v2 namespace, built from its own
 * ZmenaDpnInfo nested classes, with the same core layout as VznikDpnInfo. It adds an optional end
 * date controlled by a Specified flag and a repeated list of strings under ZmenaAtributu. Its
 * AdresaIcpe-bearing element is named Lekar instead of LekarVystavil. The root's direct children
 * stay in v2, while the nested types switch their own children to v1. Values are only stored:
 * nothing relates the end date to the start date or checks the attribute list.
 */
namespace ePodani.Serialization.DPN
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2", IsNullable = false)]
    public class ZmenaDpnInfo
    {

        private ZmenaDpnInfoAdresaMistaPobytu[] adresaMistaPobytuField;

        private string cisloRozhodnutiField;

        /// <summary>
        /// Paired with datumNeschopenDoFieldSpecified, because DateTime is a value type and the
        /// date alone cannot signal that it is absent.
        /// </summary>
        private System.DateTime datumNeschopenDoField;

        /// <summary>
        /// Starts false, so a new instance omits DatumNeschopenDo even after a date is assigned.
        /// Callers must also set DatumNeschopenDoSpecified to true for the date to be written.
        /// </summary>
        private bool datumNeschopenDoFieldSpecified;

        private System.DateTime datumNeschopenOdField;

        private System.DateTime datumVznikuNotifikaceField;

        private uint idNotifikaceField;

        private ulong idPripaduField;

        private ZmenaDpnInfoLekar lekarField;

        private string poznamkaField;

        private ZmenaDpnInfoUpresneniNeschopnosti upresneniNeschopnostiField;

        private ZmenaDpnInfoVychazky[] vychazkyField;

        private ZmenaDpnInfoZamestnanec zamestnanecField;

        private ZmenaDpnInfoZamestnani zamestnaniField;

        private string[] zmenaAtributuField;

        /// <summary>
        /// IdNotifikace and IdPripadu are unsigned and have no Specified flag, so they are always
        /// written, as 0 when unassigned.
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
        /// Written as a full xs:dateTime including the time. DatumNeschopenOd and DatumNeschopenDo,
        /// by contrast, are date-only.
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

        public ZmenaDpnInfoZamestnanec Zamestnanec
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

        public ZmenaDpnInfoZamestnani Zamestnani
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
        /// The start date is always written as a date only. Unlike the end date it has no Specified
        /// flag, so an unset value appears as the date of DateTime.MinValue.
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

        /// <summary>
        /// Written date-only, and only when DatumNeschopenDoSpecified is true. When XmlSerializer
        /// reads XML that contains this element, it sets that flag to true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DatumNeschopenDo
        {
            get
            {
                return this.datumNeschopenDoField;
            }
            set
            {
                this.datumNeschopenDoField = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. XmlSerializer links it to
        /// DatumNeschopenDo through the Specified suffix on the name, so renaming either member
        /// breaks the pairing.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatumNeschopenDoSpecified
        {
            get
            {
                return this.datumNeschopenDoFieldSpecified;
            }
            set
            {
                this.datumNeschopenDoFieldSpecified = value;
            }
        }

        public ZmenaDpnInfoLekar Lekar
        {
            get
            {
                return this.lekarField;
            }
            set
            {
                this.lekarField = value;
            }
        }

        public ZmenaDpnInfoUpresneniNeschopnosti UpresneniNeschopnosti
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
        /// Each item becomes its own AdresaMistaPobytu element under the root, with no wrapper, in
        /// array order. A null array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AdresaMistaPobytu")]
        public ZmenaDpnInfoAdresaMistaPobytu[] AdresaMistaPobytu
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
        /// Flattened like AdresaMistaPobytu, with one Vychazky element per array item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Vychazky")]
        public ZmenaDpnInfoVychazky[] Vychazky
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

        /// <summary>
        /// Each string becomes a separate ZmenaAtributu element in array order, with no wrapping
        /// element. A null or empty array writes no ZmenaAtributu elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ZmenaAtributu")]
        public string[] ZmenaAtributu
        {
            get
            {
                return this.zmenaAtributuField;
            }
            set
            {
                this.zmenaAtributuField = value;
            }
        }
    }
}
