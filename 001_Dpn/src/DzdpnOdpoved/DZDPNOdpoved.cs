namespace Dpn.DzdpnOdpoved {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.cssz.cz/nem/DZDPN20-V2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.cssz.cz/nem/DZDPN20-V2", IsNullable=false)]
    public partial class DZDPNOdpoved {
        
        private DZDPNOdpovedZamestnavatel zamestnavatelField;
        
        private DZDPNOdpovedIntervalNotifikaci intervalNotifikaciField;
        
        private DZDPNOdpovedNotifikace notifikaceField;
        
        private decimal verzeField;
        
        public DZDPNOdpovedZamestnavatel Zamestnavatel {
            get {
                return this.zamestnavatelField;
            }
            set {
                this.zamestnavatelField = value;
            }
        }
        
        public DZDPNOdpovedIntervalNotifikaci IntervalNotifikaci {
            get {
                return this.intervalNotifikaciField;
            }
            set {
                this.intervalNotifikaciField = value;
            }
        }
        
        public DZDPNOdpovedNotifikace Notifikace {
            get {
                return this.notifikaceField;
            }
            set {
                this.notifikaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal verze {
            get {
                return this.verzeField;
            }
            set {
                this.verzeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.cssz.cz/nem/DZDPN20-V2")]
    public partial class DZDPNOdpovedZamestnavatel {
        
        private ulong vsField;
        
        public ulong VS {
            get {
                return this.vsField;
            }
            set {
                this.vsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.cssz.cz/nem/DZDPN20-V2")]
    public partial class DZDPNOdpovedIntervalNotifikaci {
        
        private System.DateTime datumOdField;
        
        private System.DateTime datumDoField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumOd {
            get {
                return this.datumOdField;
            }
            set {
                this.datumOdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumDo {
            get {
                return this.datumDoField;
            }
            set {
                this.datumDoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.cssz.cz/nem/DZDPN20-V2")]
    public partial class DZDPNOdpovedNotifikace {
        
        private VznikDpnInfo[] vznikDpnInfoField;
        
        private TrvaniDpnInfo[] trvaniDpnInfoField;
        
        private UkonceniDpnInfo[] ukonceniDpnInfoField;
        
        private ZmenaDpnInfo[] zmenaDpnInfoField;
        
        private StornoDpnInfo[] stornoDpnInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute("VznikDpnInfo", Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
        public VznikDpnInfo[] VznikDpnInfo {
            get {
                return this.vznikDpnInfoField;
            }
            set {
                this.vznikDpnInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TrvaniDpnInfo", Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
        public TrvaniDpnInfo[] TrvaniDpnInfo {
            get {
                return this.trvaniDpnInfoField;
            }
            set {
                this.trvaniDpnInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UkonceniDpnInfo", Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
        public UkonceniDpnInfo[] UkonceniDpnInfo {
            get {
                return this.ukonceniDpnInfoField;
            }
            set {
                this.ukonceniDpnInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ZmenaDpnInfo", Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
        public ZmenaDpnInfo[] ZmenaDpnInfo {
            get {
                return this.zmenaDpnInfoField;
            }
            set {
                this.zmenaDpnInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StornoDpnInfo", Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
        public StornoDpnInfo[] StornoDpnInfo {
            get {
                return this.stornoDpnInfoField;
            }
            set {
                this.stornoDpnInfoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2", IsNullable=false)]
    public partial class VznikDpnInfo {
        
        private uint idNotifikaceField;
        
        private System.DateTime datumVznikuNotifikaceField;
        
        private string cisloRozhodnutiField;
        
        private ulong idPripaduField;
        
        private string poznamkaField;
        
        private VznikDpnInfoZamestnanec zamestnanecField;
        
        private VznikDpnInfoZamestnani zamestnaniField;
        
        private System.DateTime datumNeschopenOdField;
        
        private VznikDpnInfoLekarVystavil lekarVystavilField;
        
        private VznikDpnInfoUpresneniNeschopnosti upresneniNeschopnostiField;
        
        private VznikDpnInfoAdresaMistaPobytu[] adresaMistaPobytuField;
        
        private VznikDpnInfoVychazky[] vychazkyField;
        
        public uint IdNotifikace {
            get {
                return this.idNotifikaceField;
            }
            set {
                this.idNotifikaceField = value;
            }
        }
        
        public System.DateTime DatumVznikuNotifikace {
            get {
                return this.datumVznikuNotifikaceField;
            }
            set {
                this.datumVznikuNotifikaceField = value;
            }
        }
        
        public string CisloRozhodnuti {
            get {
                return this.cisloRozhodnutiField;
            }
            set {
                this.cisloRozhodnutiField = value;
            }
        }
        
        public ulong IdPripadu {
            get {
                return this.idPripaduField;
            }
            set {
                this.idPripaduField = value;
            }
        }
        
        public string Poznamka {
            get {
                return this.poznamkaField;
            }
            set {
                this.poznamkaField = value;
            }
        }
        
        public VznikDpnInfoZamestnanec Zamestnanec {
            get {
                return this.zamestnanecField;
            }
            set {
                this.zamestnanecField = value;
            }
        }
        
        public VznikDpnInfoZamestnani Zamestnani {
            get {
                return this.zamestnaniField;
            }
            set {
                this.zamestnaniField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumNeschopenOd {
            get {
                return this.datumNeschopenOdField;
            }
            set {
                this.datumNeschopenOdField = value;
            }
        }
        
        public VznikDpnInfoLekarVystavil LekarVystavil {
            get {
                return this.lekarVystavilField;
            }
            set {
                this.lekarVystavilField = value;
            }
        }
        
        public VznikDpnInfoUpresneniNeschopnosti UpresneniNeschopnosti {
            get {
                return this.upresneniNeschopnostiField;
            }
            set {
                this.upresneniNeschopnostiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AdresaMistaPobytu")]
        public VznikDpnInfoAdresaMistaPobytu[] AdresaMistaPobytu {
            get {
                return this.adresaMistaPobytuField;
            }
            set {
                this.adresaMistaPobytuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Vychazky")]
        public VznikDpnInfoVychazky[] Vychazky {
            get {
                return this.vychazkyField;
            }
            set {
                this.vychazkyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public partial class VznikDpnInfoZamestnanec {
        
        private string jmenoField;
        
        private string prijmeniField;
        
        private System.DateTime datumNarozeniField;
        
        private string rodneCisloField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string Jmeno {
            get {
                return this.jmenoField;
            }
            set {
                this.jmenoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string Prijmeni {
            get {
                return this.prijmeniField;
            }
            set {
                this.prijmeniField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", DataType="date")]
        public System.DateTime DatumNarozeni {
            get {
                return this.datumNarozeniField;
            }
            set {
                this.datumNarozeniField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string RodneCislo {
            get {
                return this.rodneCisloField;
            }
            set {
                this.rodneCisloField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public partial class VznikDpnInfoZamestnani {
        
        private string nazevZamestnavateleField;
        
        private ulong variabilniSymbolField;
        
        private string kodDruhuCinnostiField;
        
        private string nazevDruhuCinnostiField;
        
        private uint identifikacniCisloOrganizaceField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevZamestnavatele {
            get {
                return this.nazevZamestnavateleField;
            }
            set {
                this.nazevZamestnavateleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public ulong VariabilniSymbol {
            get {
                return this.variabilniSymbolField;
            }
            set {
                this.variabilniSymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string KodDruhuCinnosti {
            get {
                return this.kodDruhuCinnostiField;
            }
            set {
                this.kodDruhuCinnostiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevDruhuCinnosti {
            get {
                return this.nazevDruhuCinnostiField;
            }
            set {
                this.nazevDruhuCinnostiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public uint IdentifikacniCisloOrganizace {
            get {
                return this.identifikacniCisloOrganizaceField;
            }
            set {
                this.identifikacniCisloOrganizaceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public partial class VznikDpnInfoLekarVystavil {
        
        private string nazevPzsField;
        
        private string jmenoLekareField;
        
        private AdresaIcpe adresaIcpeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevPzs {
            get {
                return this.nazevPzsField;
            }
            set {
                this.nazevPzsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string JmenoLekare {
            get {
                return this.jmenoLekareField;
            }
            set {
                this.jmenoLekareField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public AdresaIcpe AdresaIcpe {
            get {
                return this.adresaIcpeField;
            }
            set {
                this.adresaIcpeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", IsNullable=false)]
    public partial class AdresaIcpe {
        
        private string uliceField;
        
        private string cisloPopisneField;
        
        private string cisloOrientacniField;
        
        private string nazevObceField;
        
        private string postovniSmerovaciCisloField;
        
        private string kodStatuField;
        
        public string Ulice {
            get {
                return this.uliceField;
            }
            set {
                this.uliceField = value;
            }
        }
        
        public string CisloPopisne {
            get {
                return this.cisloPopisneField;
            }
            set {
                this.cisloPopisneField = value;
            }
        }
        
        public string CisloOrientacni {
            get {
                return this.cisloOrientacniField;
            }
            set {
                this.cisloOrientacniField = value;
            }
        }
        
        public string NazevObce {
            get {
                return this.nazevObceField;
            }
            set {
                this.nazevObceField = value;
            }
        }
        
        public string PostovniSmerovaciCislo {
            get {
                return this.postovniSmerovaciCisloField;
            }
            set {
                this.postovniSmerovaciCisloField = value;
            }
        }
        
        public string KodStatu {
            get {
                return this.kodStatuField;
            }
            set {
                this.kodStatuField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public partial class VznikDpnInfoUpresneniNeschopnosti {
        
        private string pracovniUrazField;
        
        private string urazJinaOsobaField;
        
        private string alkoholOmamneLatkyField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string PracovniUraz {
            get {
                return this.pracovniUrazField;
            }
            set {
                this.pracovniUrazField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string UrazJinaOsoba {
            get {
                return this.urazJinaOsobaField;
            }
            set {
                this.urazJinaOsobaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string AlkoholOmamneLatky {
            get {
                return this.alkoholOmamneLatkyField;
            }
            set {
                this.alkoholOmamneLatkyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public partial class VznikDpnInfoAdresaMistaPobytu {
        
        private string uliceField;
        
        private string cisloPopisneField;
        
        private string cisloOrientacniField;
        
        private string nazevObceField;
        
        private string dodatekField;
        
        private string postovniSmerovaciCisloField;
        
        private string kodStatuField;
        
        private System.DateTime datumAdresaOdField;
        
        private System.DateTime datumAdresaDoField;
        
        public string Ulice {
            get {
                return this.uliceField;
            }
            set {
                this.uliceField = value;
            }
        }
        
        public string CisloPopisne {
            get {
                return this.cisloPopisneField;
            }
            set {
                this.cisloPopisneField = value;
            }
        }
        
        public string CisloOrientacni {
            get {
                return this.cisloOrientacniField;
            }
            set {
                this.cisloOrientacniField = value;
            }
        }
        
        public string NazevObce {
            get {
                return this.nazevObceField;
            }
            set {
                this.nazevObceField = value;
            }
        }
        
        public string Dodatek {
            get {
                return this.dodatekField;
            }
            set {
                this.dodatekField = value;
            }
        }
        
        public string PostovniSmerovaciCislo {
            get {
                return this.postovniSmerovaciCisloField;
            }
            set {
                this.postovniSmerovaciCisloField = value;
            }
        }
        
        public string KodStatu {
            get {
                return this.kodStatuField;
            }
            set {
                this.kodStatuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumAdresaOd {
            get {
                return this.datumAdresaOdField;
            }
            set {
                this.datumAdresaOdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumAdresaDo {
            get {
                return this.datumAdresaDoField;
            }
            set {
                this.datumAdresaDoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public partial class VznikDpnInfoVychazky {
        
        private System.DateTime datumVychazkyOdField;
        
        private System.DateTime datumVychazkyDoField;
        
        private IntervalVychazek[] intervalVychazekField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", DataType="date")]
        public System.DateTime DatumVychazkyOd {
            get {
                return this.datumVychazkyOdField;
            }
            set {
                this.datumVychazkyOdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", DataType="date")]
        public System.DateTime DatumVychazkyDo {
            get {
                return this.datumVychazkyDoField;
            }
            set {
                this.datumVychazkyDoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IntervalVychazek", Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public IntervalVychazek[] IntervalVychazek {
            get {
                return this.intervalVychazekField;
            }
            set {
                this.intervalVychazekField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", IsNullable=false)]
    public partial class IntervalVychazek {
        
        private System.DateTime casOdField;
        
        private System.DateTime casDoField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime CasOd {
            get {
                return this.casOdField;
            }
            set {
                this.casOdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime CasDo {
            get {
                return this.casDoField;
            }
            set {
                this.casDoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2", IsNullable=false)]
    public partial class TrvaniDpnInfo {
        
        private uint idNotifikaceField;
        
        private System.DateTime datumVznikuNotifikaceField;
        
        private string cisloRozhodnutiField;
        
        private ulong idPripaduField;
        
        private string poznamkaField;
        
        private TrvaniDpnInfoZamestnanec zamestnanecField;
        
        private TrvaniDpnInfoZamestnani zamestnaniField;
        
        private System.DateTime datumNeschopenOdField;
        
        private System.DateTime datumVystaveniKeDniField;
        
        private TrvaniDpnInfoLekarPotvrdil lekarPotvrdilField;
        
        public uint IdNotifikace {
            get {
                return this.idNotifikaceField;
            }
            set {
                this.idNotifikaceField = value;
            }
        }
        
        public System.DateTime DatumVznikuNotifikace {
            get {
                return this.datumVznikuNotifikaceField;
            }
            set {
                this.datumVznikuNotifikaceField = value;
            }
        }
        
        public string CisloRozhodnuti {
            get {
                return this.cisloRozhodnutiField;
            }
            set {
                this.cisloRozhodnutiField = value;
            }
        }
        
        public ulong IdPripadu {
            get {
                return this.idPripaduField;
            }
            set {
                this.idPripaduField = value;
            }
        }
        
        public string Poznamka {
            get {
                return this.poznamkaField;
            }
            set {
                this.poznamkaField = value;
            }
        }
        
        public TrvaniDpnInfoZamestnanec Zamestnanec {
            get {
                return this.zamestnanecField;
            }
            set {
                this.zamestnanecField = value;
            }
        }
        
        public TrvaniDpnInfoZamestnani Zamestnani {
            get {
                return this.zamestnaniField;
            }
            set {
                this.zamestnaniField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumNeschopenOd {
            get {
                return this.datumNeschopenOdField;
            }
            set {
                this.datumNeschopenOdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumVystaveniKeDni {
            get {
                return this.datumVystaveniKeDniField;
            }
            set {
                this.datumVystaveniKeDniField = value;
            }
        }
        
        public TrvaniDpnInfoLekarPotvrdil LekarPotvrdil {
            get {
                return this.lekarPotvrdilField;
            }
            set {
                this.lekarPotvrdilField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public partial class TrvaniDpnInfoZamestnanec {
        
        private string jmenoField;
        
        private string prijmeniField;
        
        private System.DateTime datumNarozeniField;
        
        private string rodneCisloField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string Jmeno {
            get {
                return this.jmenoField;
            }
            set {
                this.jmenoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string Prijmeni {
            get {
                return this.prijmeniField;
            }
            set {
                this.prijmeniField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1", DataType="date")]
        public System.DateTime DatumNarozeni {
            get {
                return this.datumNarozeniField;
            }
            set {
                this.datumNarozeniField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string RodneCislo {
            get {
                return this.rodneCisloField;
            }
            set {
                this.rodneCisloField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public partial class TrvaniDpnInfoZamestnani {
        
        private string nazevZamestnavateleField;
        
        private ulong variabilniSymbolField;
        
        private string kodDruhuCinnostiField;
        
        private string nazevDruhuCinnostiField;
        
        private uint identifikacniCisloOrganizaceField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevZamestnavatele {
            get {
                return this.nazevZamestnavateleField;
            }
            set {
                this.nazevZamestnavateleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public ulong VariabilniSymbol {
            get {
                return this.variabilniSymbolField;
            }
            set {
                this.variabilniSymbolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string KodDruhuCinnosti {
            get {
                return this.kodDruhuCinnostiField;
            }
            set {
                this.kodDruhuCinnostiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevDruhuCinnosti {
            get {
                return this.nazevDruhuCinnostiField;
            }
            set {
                this.nazevDruhuCinnostiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public uint IdentifikacniCisloOrganizace {
            get {
                return this.identifikacniCisloOrganizaceField;
            }
            set {
                this.identifikacniCisloOrganizaceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    public partial class TrvaniDpnInfoLekarPotvrdil {
        
        private string nazevPzsField;
        
        private string jmenoLekareField;
        
        private AdresaIcpe adresaIcpeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string NazevPzs {
            get {
                return this.nazevPzsField;
            }
            set {
                this.nazevPzsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public string JmenoLekare {
            get {
                return this.jmenoLekareField;
            }
            set {
                this.jmenoLekareField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v1")]
        public AdresaIcpe AdresaIcpe {
            get {
                return this.adresaIcpeField;
            }
            set {
                this.adresaIcpeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:cz:isvs:cssz:schemas:IkrMessageTypes:v2", IsNullable=false)]
    public partial class UkonceniDpnInfo {
        
        private uint idNotifikaceField;
        
        private System.DateTime datumVznikuNotifikaceField;
        
        private string cisloRozhodnutiField;
        
        private ulong idPripaduField;
        
        private string poznamkaField;
        
        private UkonceniDpnInfoZamestnanec zamestnanecField;
        
        private UkonceniDpnInfoZamestnani zamestnaniField;
        
        private System.DateTime datumNeschopenOdField;
        
        private System.DateTime datumNeschopenDoField;
        
        private UkonceniDpnInfoLekarRozhodl lekarRozhodlField;
        
        public uint IdNotifikace {
            get {
                return this.idNotifikaceField;
            }
            set {
                this.idNotifikaceField = value;
            }
        }
        
        public System.DateTime DatumVznikuNotifikace {
            get {
                return this.datumVznikuNotifikaceField;
            }
            set {
                this.datumVznikuNotifikaceField = value;
            }
        }
        
        public string CisloRozhodnuti {
            get {
                return this.cisloRozhodnutiField;
            }
            set {
                this.cisloRozhodnutiField = value;
            }
        }
        
        public ulong IdPripadu {
            get {
                return this.idPripaduField;
            }
            set {
                this.idPripaduField = value;
            }
        }
        
        public string Poznamka {
            get {
                return this.poznamkaField;
            }
            set {
                this.poznamkaField = value;
            }
        }
        
        public UkonceniDpnInfoZamestnanec Zamestnanec {
            get {
                return this.zamestnanecField;
            }
            set {
                this.zamestnanecField = value;
            }
        }
        
        public UkonceniDpnInfoZamestnani Zamestnani {
            get {
                return this.zamestnaniField;
            }
            set {
                this.zamestnaniField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumNeschopenOd {
            get {
                return this.datumNeschopenOdField;
            }
            set {
                this.datumNeschopenOdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumNeschopenDo {
            get {
                return this.datumNeschopenDoField;
            }
            set {
                this.datumNeschopenDoField = value;
            }
        }
        
        public UkonceniDpnInfoLekarRozhodl LekarRozhodl {
            get {
                return this.lekarRozhodlField;
            }
            set {
                this.lekarRozhodlField = value;
            }
        }
    }
}
