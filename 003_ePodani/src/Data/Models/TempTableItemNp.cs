/*
 * Flat row shape for the np kind of record, named with the np prefix and free of Column
 * attributes, so the property names are the names used. Unlike TempTableItemDpn, every date is
 * nullable and npTyp is a string. Related fields share a prefix, such as npAdresaIcpe,
 * npStavZprac, npOsetrOsoba, npPojisteny, npDite and npHospitalizace, and sit side by side as flat
 * columns.
 */
using System;

namespace ePodani.Data.Models
{
    public class TempTableItemNp
    {
        /// <summary>
        /// The only value-type property that is not nullable, so every row carries an id.
        /// </summary>
        public int npId { get; set; }

        public string npPopis { get; set; }

        /// <summary>
        /// A string, where TempTableItemDpn uses a single char and the log models use int? Typ.
        /// </summary>
        public string npTyp { get; set; }

        public string npIdNotifikace { get; set; }

        public string npCisloRozhodnuti { get; set; }

        public DateTime? npDatumVznikuNotifikace { get; set; }

        public DateTime? npDatumVystaveni { get; set; }

        public DateTime? npDatumPrijeti { get; set; }

        public DateTime? npDatumKeDni { get; set; }

        /// <summary>
        /// Each date may be null on its own, and nothing here checks that npDatumOd comes before
        /// npDatumDo.
        /// </summary>
        public DateTime? npDatumOd { get; set; }

        public DateTime? npDatumDo { get; set; }

        public DateTime? npDatumPorodu { get; set; }

        public DateTime? npDatumOcekavanehoPorodu { get; set; }

        public string npZamJmeno { get; set; }

        public string npZamPrijmeni { get; set; }

        public DateTime? npZamDatumNarozeni { get; set; }

        public string npZamRodneCislo { get; set; }

        public string npLekarNazevPzs { get; set; }

        public string npLekarJmeno { get; set; }

        public string npLekarAdresa { get; set; }

        /// <summary>
        /// Street, municipality, country code and the orientation number (which may hold a letter)
        /// are strings. The house number and postcode are int?, so they are kept as numbers.
        /// </summary>
        public string npAdresaIcpeUlice { get; set; }

        public int? npAdresaIcpeCisloPopisne { get; set; }

        public string npAdresaIcpeCisloOrientacni { get; set; }

        public string npAdresaIcpeNazevObce { get; set; }

        public int? npAdresaIcpePostovniSmerovaciCislo { get; set; }

        public string npAdresaIcpeKodStatu { get; set; }

        /// <summary>
        /// Kept as a string, like the other single-value flags below, where TempTableItemDpn uses
        /// bool, so the type sets no range of values.
        /// </summary>
        public string npOpravnePodani { get; set; }

        public string npStavZpracStavPodani { get; set; }

        public string npStavZpracPoznamka { get; set; }

        public DateTime? npStavZpracCasZmeny { get; set; }

        public string npOsetrOsobaJmeno { get; set; }

        public string npOsetrOsobaPrijmeni { get; set; }

        public DateTime? npOsetrOsobaDatumNarozeni { get; set; }

        public string npOsetrOsobaRodneCislo { get; set; }

        public string npUdajeOsetrPeceOnemocnela { get; set; }

        public string npUdajeOsetrPeceNarizenaKarantena { get; set; }

        public string npUdajeOsetrPeceNemuzePecovatODite { get; set; }

        public string npInkurabilniStav { get; set; }

        public string npNavazujiciRozhodnuti { get; set; }

        public string npPojistenyJmeno { get; set; }

        public string npPojistenyPrijmeni { get; set; }

        public DateTime? npPojistenyDatumNarozeni { get; set; }

        public string npPojistenyRodneCislo { get; set; }

        /// <summary>
        /// The doubled name is the npPrevzetiDoPece group prefix followed by a field of the same
        /// name, so use it as it stands.
        /// </summary>
        public string npPrevzetiDoPecePrevzetiDoPece { get; set; }

        public DateTime? npPrevzetiDoPeceDatumZmeny { get; set; }

        public string npPrevzetiDoPeceLekarPredal { get; set; }

        public string npDiteJmeno { get; set; }

        public string npDitePrijmeni { get; set; }

        public DateTime? npDiteDatumNarozeni { get; set; }

        public string npDiteRodneCislo { get; set; }

        /// <summary>
        /// Three Od/Do pairs follow, and each date is nullable on its own, so nothing here ties an
        /// Od to its Do or orders them.
        /// </summary>
        public DateTime? npHospitalizaceZmenaOd { get; set; }

        public DateTime? npHospitalizaceZmenaDo { get; set; }

        public DateTime? npHospitalizaceDatumOd { get; set; }

        public DateTime? npHospitalizaceDatumDo { get; set; }

        public DateTime? npHospitalizaceDiteDatumOd { get; set; }

        public DateTime? npHospitalizaceDiteDatumDo { get; set; }

        public string npStavPripadu { get; set; }
    }
}
