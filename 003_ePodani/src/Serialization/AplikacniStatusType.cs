using System;
using System.Xml.Serialization;

namespace ePodani.Serialization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:cz:isvs:jalsaren:schemas:IkrMessageTypes:v1")]
    [System.Xml.Serialization.XmlRootAttribute("AplikacniStatus", Namespace = "urn:cz:isvs:jalsaren:schemas:IkrMessageTypes:v1", IsNullable = false)]
    public partial class AplikacniStatusType
    {

        private AplikacniStatusKodType vysledekKodField;

        private VysledekDetailType[] vysledekDetailField;

        public AplikacniStatusKodType VysledekKod
        {
            get
            {
                return this.vysledekKodField;
            }
            set
            {
                this.vysledekKodField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("VysledekDetail")]
        public VysledekDetailType[] VysledekDetail
        {
            get
            {
                return this.vysledekDetailField;
            }
            set
            {
                this.vysledekDetailField = value;
            }
        }
    }
}
