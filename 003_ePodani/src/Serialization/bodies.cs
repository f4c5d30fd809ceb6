/*
 * Gives XmlSerializer the nested layout of a gateway reply body, from the root down to the text
 * that carries the reply. The path runs bodies, Body, Message, Body, then either
 * ProcessingResponse with its Data text or ProcessingResult with its errMsg. The two outer levels
 * are matched in the GovTalk envelope namespace and everything from Message down in the CSSZ one,
 * so a wrong namespace at any level leaves that property null.
 */
namespace ePodani.Serialization {
    using System.Xml.Serialization;

    /// <summary>
    /// Envelope of a gateway reply body. Its Message, in the CSSZ envelope namespace, holds either
    /// the encrypted reply (ProcessingResponse) or an error text (ProcessingResult).
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.govtalk.gov.uk/CM/envelope")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.govtalk.gov.uk/CM/envelope", IsNullable=false)]
    public class bodies {
        
        /// <summary>
        /// Null when the root has no Body element in the GovTalk namespace.
        /// </summary>
        private bodiesBody bodyField;
        
        public bodiesBody Body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.govtalk.gov.uk/CM/envelope")]
    public class bodiesBody {
        
        private Message messageField;
        
        /// <summary>
        /// This overrides the element namespace. Without it, the serializer would look for Message
        /// in the enclosing type's GovTalk namespace and leave this property null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.cssz.cz/XMLSchema/envelope")]
        public Message Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
    
    /// <summary>
    /// The XmlRoot here also lets a Message element be deserialized on its own, apart from the
    /// outer bodies wrapper.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cssz.cz/XMLSchema/envelope")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cssz.cz/XMLSchema/envelope", IsNullable=false)]
    public class Message {
        
        private MessageBody bodyField;
        
        public MessageBody Body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cssz.cz/XMLSchema/envelope")]
    public class MessageBody {
        
        /// <summary>
        /// These are two separate properties rather than a choice, and each is null unless its own
        /// element is present, so a reader checks both.
        /// </summary>
        private MessageBodyProcessingResponse processingResponseField;
        
        private MessageBodyProcessingResult processingResultField;
        
        public MessageBodyProcessingResponse ProcessingResponse {
            get {
                return this.processingResponseField;
            }
            set {
                this.processingResponseField = value;
            }
        }
        
        public MessageBodyProcessingResult ProcessingResult {
            get {
                return this.processingResultField;
            }
            set {
                this.processingResultField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cssz.cz/XMLSchema/envelope")]
    public class MessageBodyProcessingResponse {
        
        private MessageBodyProcessingResponseData dataField;
        
        public MessageBodyProcessingResponseData Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
    
    /// <summary>
    /// Base64 of the CMS envelope of the gzipped reply XML.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cssz.cz/XMLSchema/envelope")]
    public class MessageBodyProcessingResponseData {
        
        private string valueField;
        
        /// <summary>
        /// XmlText maps the element's character content, so Value is the Data element's text rather
        /// than a child element.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cssz.cz/XMLSchema/envelope")]
    public class MessageBodyProcessingResult {
        
        /// <summary>
        /// The element name is exactly errMsg, lowercase first letter, because the property name is
        /// used as is and XML names are case-sensitive.
        /// </summary>
        private string errMsgField;
        
        public string errMsg {
            get {
                return this.errMsgField;
            }
            set {
                this.errMsgField = value;
            }
        }
    }
}
