/*
 * Flat row shape for the dpn kind of record, where each property carries its dpn prefix and there
 * are no Column attributes, so the property names are the names used directly.
 */
using System;

namespace ePodani.Data.Models
{
    public class TempTableItemDpn
    {
        public int dpnId { get; set; }

        /// <summary>
        /// A single char, whereas DbLogItemDpn.Typ is int? and TempTableItemNp.npTyp is a string.
        /// </summary>
        public char dpnTyp { get; set; }

        public string dpnIdNotifikace { get; set; }

        public string dpnCisloRozhodnuti { get; set; }

        /// <summary>
        /// Non-nullable like dpnZamNarozeni, while the other dates in this class may be null.
        /// </summary>
        public DateTime dpnDatumVznikuNotifikace { get; set; }

        public string dpnIdPripadu { get; set; }

        public DateTime? dpnNeschopenOd { get; set; }

        public DateTime? dpnNeschopenDo { get; set; }

        public DateTime? dpnVystaveno { get; set; }

        public string dpnZamJmeno { get; set; }

        public string dpnZamPrijmeni { get; set; }

        public string dpnZamRC { get; set; }

        public DateTime dpnZamNarozeni { get; set; }

        public bool dpnPracUraz { get; set; }

        public bool dpnPracUrazOsobou { get; set; }

        public bool dpnDrogy { get; set; }

        public string dpnLekarNazev { get; set; }

        public string dpnLekarJmeno { get; set; }

        public string dpnLekarAdresa { get; set; }

        public string dpnZamAdresa { get; set; }

        public string dpnVychazky { get; set; }

        public string dpnZmena { get; set; }

        public string dpnPoznamka { get; set; }

        public string dpnDruhCinn { get; set; }
    }
}
