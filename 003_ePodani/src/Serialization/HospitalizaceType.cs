using System;
using System.Xml.Serialization;

namespace ePodani.Serialization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1")]
    public partial class HospitalizaceType
    {

        private System.DateTime datumOdField;

        private System.DateTime datumDoField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DatumOd
        {
            get
            {
                return this.datumOdField;
            }
            set
            {
                this.datumOdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DatumDo
        {
            get
            {
                return this.datumDoField;
            }
            set
            {
                this.datumDoField = value;
            }
        }
    }
}
