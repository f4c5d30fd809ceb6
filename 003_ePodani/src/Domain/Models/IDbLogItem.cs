using System;

namespace ePodani.Domain.Models
{
    /// <summary>
    /// The log record's columns under their unprefixed names, shared by DbLogItem, DbLogItemDpn
    /// and DbLogItemNp, so one run handles the DPN and NP log tables alike.
    /// </summary>
    public interface IDbLogItem
    {
        string Cert1 { get; set; }

        string Cert2 { get; set; }

        string Cert3 { get; set; }

        string CsszID { get; set; }

        DateTime? DatHotovo { get; set; }

        string ChybaPopis { get; set; }

        bool JeChyba { get; set; }

        string OdpXML { get; set; }

        string OdpXML0 { get; set; }

        string OdpXML1 { get; set; }

        DateTime? PozDatumDo { get; set; }

        DateTime? PozDatumOd { get; set; }

        string PozXML { get; set; }

        string PozXML0 { get; set; }

        short? Stav { get; set; }

        string VrepID { get; set; }

        string VS { get; set; }

        DateTime? ZrusDatum { get; set; }

        string ZrusXML { get; set; }

        string ZrusXML0 { get; set; }
    }
}
