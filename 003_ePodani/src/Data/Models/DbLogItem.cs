/*
 * Plain implementation of IDbLogItem with the same properties as DbLogItemDpn and DbLogItemNp but
 * no Column attributes, so under the data-annotation convention each property maps to a column of
 * its own name.
 */
using System;
using ePodani.Domain.Models;

namespace ePodani.Data.Models
{
    public class DbLogItem : IDbLogItem
    {
        public string Cert1 { get; set; }

        public string Cert2 { get; set; }

        public string Cert3 { get; set; }

        public string CsszID { get; set; }

        public DateTime? DatHotovo { get; set; }

        /// <summary>
        /// Datum is the only date here that is not nullable, so every record must carry one, while
        /// all the other dates may be null.
        /// </summary>
        public DateTime Datum { get; set; }

        public string ChybaPopis { get; set; }

        public int Id { get; set; }

        public bool JeChyba { get; set; }

        public string OdpXML { get; set; }

        public string OdpXML0 { get; set; }

        public string OdpXML1 { get; set; }

        public DateTime? PozDatumDo { get; set; }

        public DateTime? PozDatumOd { get; set; }

        public string PozXML { get; set; }

        public string PozXML0 { get; set; }

        public short? Stav { get; set; }

        public int? Typ { get; set; }

        public string VrepID { get; set; }

        public string VS { get; set; }

        public DateTime? ZrusDatum { get; set; }

        public string ZrusXML { get; set; }

        public string ZrusXML0 { get; set; }
    }
}
