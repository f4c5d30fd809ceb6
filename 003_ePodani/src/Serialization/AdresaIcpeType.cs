using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ePodani.Serialization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:cz:isvs:jalsaren:schemas:IkrMessageTypes:v1")]
    public partial class AdresaIcpeType
    {

        private string uliceField;

        private string cisloPopisneField;

        private string cisloOrientacniField;

        private string nazevObceField;

        private string postovniSmerovaciCisloField;

        private string kodStatuField;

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
    }
}
