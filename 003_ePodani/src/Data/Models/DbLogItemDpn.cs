/*
 * Log record for the dpn kind of submission: it implements the shared IDbLogItem properties and
 * maps each one through a Column attribute to a name with the dpn prefix. Code written against
 * IDbLogItem can therefore handle this record, DbLogItemNp and DbLogItem alike, while each class
 * reads its own set of columns.
 */
using ePodani.Domain.Models;
using System;
using System.ComponentModel.DataAnnotations.Schema;


namespace ePodani.Data.Models
{

    public class DbLogItemDpn 
        : IDbLogItem
    {
        [Column("dpnCert1")]
        public string Cert1 { get; set; }

        [Column("dpnCert2")]
        public string Cert2 { get; set; }

        [Column("dpnCert3")]
        public string Cert3 { get; set; }

        [Column("dpnCsszID")]
        public string CsszID { get; set; }

        [Column("dpnDatHotovo")]
        public DateTime? DatHotovo { get; set; }

        /// <summary>
        /// Non-nullable, so the dpnDatum column is expected to hold a value on every row.
        /// </summary>
        [Column("dpnDatum")]
        public DateTime Datum { get; set; }

        [Column("dpnChybaPopis")]
        public string ChybaPopis { get; set; }

        [Column("dpnId")]
        public int Id { get; set; }

        [Column("dpnJeChyba")]
        public bool JeChyba { get; set; }

        [Column("dpnOdpXML")]
        public string OdpXML { get; set; }

        [Column("dpnOdpXML0")]
        public string OdpXML0 { get; set; }

        [Column("dpnOdpXML1")]
        public string OdpXML1 { get; set; }

        [Column("dpnPozDatumDo")]
        public DateTime? PozDatumDo { get; set; }

        [Column("dpnPozDatumOd")]
        public DateTime? PozDatumOd { get; set; }

        [Column("dpnPozXML")]
        public string PozXML { get; set; }

        [Column("dpnPozXML0")]
        public string PozXML0 { get; set; }

        /// <summary>
        /// Stav is short? and Typ is int?, so values in these columns must fit those widths or be
        /// null.
        /// </summary>
        [Column("dpnStav")]
        public short? Stav { get; set; }

        [Column("dpnTyp")]
        public int? Typ { get; set; }

        [Column("dpnVrepID")]
        public string VrepID { get; set; }

        [Column("dpnVS")]
        public string VS { get; set; }

        [Column("dpnZrusDatum")]
        public DateTime? ZrusDatum { get; set; }

        [Column("dpnZrusXML")]
        public string ZrusXML { get; set; }

        [Column("dpnZrusXML0")]
        public string ZrusXML0 { get; set; }
    }
}
