/*
 * Holds one address entry with a validity range; XmlSerializer writes it as an anonymous v2
 * element type whose instances repeat under VznikDpnInfo. None of the properties override the
 * namespace, so every child element stays in v2. That differs from the v1-qualified children of
 * the neighbouring Zamestnanec and Zamestnani types. All values are strings except the two date
 * bounds. No member checks that the range is ordered or that any field is filled.
 */
namespace ePodani.Serialization.DPN
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public class VznikDpnInfoAdresaMistaPobytu
    {

        /// <summary>
        /// CisloOrientacni, CisloPopisne and PostovniSmerovaciCislo are strings. Leading zeros and
        /// non-digit characters in them are therefore preserved exactly.
        /// </summary>
        private string cisloOrientacniField;

        private string cisloPopisneField;

        private System.DateTime datumAdresaDoField;

        private System.DateTime datumAdresaOdField;

        private string dodatekField;

        private string kodStatuField;

        private string nazevObceField;

        private string postovniSmerovaciCisloField;

        private string uliceField;

        /// <summary>
        /// Ulice is declared first, so its element is written first even though its field sorts
        /// last.
        /// </summary>
        public string Ulice
        {
            get
            {
                return this.uliceField;
            }
            set
            {
                this.uliceField = value;
            }
        }

        public string CisloPopisne
        {
            get
            {
                return this.cisloPopisneField;
            }
            set
            {
                this.cisloPopisneField = value;
            }
        }

        public string CisloOrientacni
        {
            get
            {
                return this.cisloOrientacniField;
            }
            set
            {
                this.cisloOrientacniField = value;
            }
        }

        public string NazevObce
        {
            get
            {
                return this.nazevObceField;
            }
            set
            {
                this.nazevObceField = value;
            }
        }

        public string Dodatek
        {
            get
            {
                return this.dodatekField;
            }
            set
            {
                this.dodatekField = value;
            }
        }

        public string PostovniSmerovaciCislo
        {
            get
            {
                return this.postovniSmerovaciCisloField;
            }
            set
            {
                this.postovniSmerovaciCisloField = value;
            }
        }

        public string KodStatu
        {
            get
            {
                return this.kodStatuField;
            }
            set
            {
                this.kodStatuField = value;
            }
        }

        /// <summary>
        /// Both bounds are date-only and non-nullable, with no Specified flag. Each is therefore
        /// always written, and an unset bound comes out as the date of DateTime.MinValue, so a
        /// range with no end cannot be expressed by leaving the element out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DatumAdresaOd
        {
            get
            {
                return this.datumAdresaOdField;
            }
            set
            {
                this.datumAdresaOdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DatumAdresaDo
        {
            get
            {
                return this.datumAdresaDoField;
            }
            set
            {
                this.datumAdresaDoField = value;
            }
        }
    }
}
