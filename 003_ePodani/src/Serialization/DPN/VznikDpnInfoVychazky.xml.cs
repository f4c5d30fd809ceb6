/*
 * Represents one item of VznikDpnInfo.Vychazky: a date range plus a nested array of
 * IntervalVychazek items. XmlSerializer writes all of them as v1-qualified children of this
 * anonymous v2 type. The class only stores values; it does not check that the range is ordered or
 * that the intervals fall inside it.
 */
namespace ePodani.Serialization.DPN
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public class VznikDpnInfoVychazky
    {

        private System.DateTime datumVychazkyDoField;

        private System.DateTime datumVychazkyOdField;

        private IntervalVychazek[] intervalVychazekField;

        /// <summary>
        /// Both range ends are date-only with no Specified flag, so each is always written. An
        /// unset end appears as the date of DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", DataType = "date")]
        public System.DateTime DatumVychazkyOd
        {
            get
            {
                return this.datumVychazkyOdField;
            }
            set
            {
                this.datumVychazkyOdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", DataType = "date")]
        public System.DateTime DatumVychazkyDo
        {
            get
            {
                return this.datumVychazkyDoField;
            }
            set
            {
                this.datumVychazkyDoField = value;
            }
        }

        /// <summary>
        /// Each interval becomes a separate v1 IntervalVychazek element, with no wrapper and in
        /// array order. A null or empty array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IntervalVychazek", Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public IntervalVychazek[] IntervalVychazek
        {
            get
            {
                return this.intervalVychazekField;
            }
            set
            {
                this.intervalVychazekField = value;
            }
        }
    }
}
