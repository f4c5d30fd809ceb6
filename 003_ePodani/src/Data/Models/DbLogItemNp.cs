/*
 * Log record for the np kind of submission, built like DbLogItemDpn: every IDbLogItem property is
 * mapped by a Column attribute to a name with the np prefix. The interface lets the same code read
 * and fill either kind, while the prefix decides which columns are used.
 */
using ePodani.Domain.Models;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ePodani.Data.Models
{
    public class DbLogItemNp
        : IDbLogItem
    {
        [Column("npCert1")]
        public string Cert1 { get; set; }

        [Column("npCert2")]
        public string Cert2 { get; set; }

        [Column("npCert3")]
        public string Cert3 { get; set; }

        [Column("npCsszID")]
        public string CsszID { get; set; }

        [Column("npDatHotovo")]
        public DateTime? DatHotovo { get; set; }

        [Column("npDatum")]
        public DateTime Datum { get; set; }

        [Column("npChybaPopis")]
        public string ChybaPopis { get; set; }

        /// <summary>
        /// Id maps to npId, the same name that TempTableItemNp gives its own non-nullable id
        /// property.
        /// </summary>
        [Column("npId")]
        public int Id { get; set; }

        /// <summary>
        /// A plain bool, so the npJeChyba column has no null state, while ChybaPopis is held apart
        /// as a string that may be null.
        /// </summary>
        [Column("npJeChyba")]
        public bool JeChyba { get; set; }

        [Column("npOdpXML")]
        public string OdpXML { get; set; }

        [Column("npOdpXML0")]
        public string OdpXML0 { get; set; }

        [Column("npOdpXML1")]
        public string OdpXML1 { get; set; }

        [Column("npPozDatumDo")]
        public DateTime? PozDatumDo { get; set; }

        [Column("npPozDatumOd")]
        public DateTime? PozDatumOd { get; set; }

        [Column("npPozXML")]
        public string PozXML { get; set; }

        [Column("npPozXML0")]
        public string PozXML0 { get; set; }

        [Column("npStav")]
        public short? Stav { get; set; }

        [Column("npTyp")]
        public int? Typ { get; set; }

        [Column("npVrepID")]
        public string VrepID { get; set; }

        [Column("npVS")]
        public string VS { get; set; }

        [Column("npZrusDatum")]
        public DateTime? ZrusDatum { get; set; }

        [Column("npZrusXML")]
        public string ZrusXML { get; set; }

        [Column("npZrusXML0")]
        public string ZrusXML0 { get; set; }
    }
}
