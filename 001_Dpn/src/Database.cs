/*
 * Imports a parsed DZDPNOdpoved response into the SQL Server table sszDPNTmp, and reads and writes
 * rows of sszDPNLog, all through static Dapper calls. Import first empties sszDPNTmp with
 * DeleteItems, then walks the five notification lists of the response. It flattens each entry into
 * a TableTmpItem, turning nested address and Vychazky lists into single strings, and hands it to
 * CreateItem. The log methods insert, read and update TableLogItem rows, and GetVrepUrl reads one
 * value from _Params. Every method opens its own connection from the shared static
 * ConnectionString, which must be assigned before any call. On failure most methods trace the
 * error and return null or false, while CreateItem throws.
 */
using Dapper;
using ePodani.Serialization.DPN;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;

namespace Dpn
{
    /// <summary>
    /// Holds no instance state: every member is static, and the only value shared between calls is
    /// ConnectionString.
    /// </summary>
    public class Database
    {
        /// <summary>
        /// Shared by every method here, and each one opens a new SqlConnection with it, so it must
        /// be set before the first call. Changing it affects all later calls. If it is missing or
        /// invalid, opening the connection fails inside each method's try block, which leads to
        /// that method's usual failure result.
        /// </summary>
        public static string ConnectionString;

        #region Import z XML odpovědi
        /// <summary>
        /// Import odpovědi
        /// </summary>
        /// <param name="notic"></param>
        public static void Import(DZDPNOdpoved notic)
        {
            // Clearing sszDPNTmp first makes the table hold only the rows of this response. The
            // boolean result is not checked, so the inserts below run even when the delete failed.
            DeleteItems(); //smažu vše před aktuálním importem

            var item = new TableTmpItem();
            // Each of the five lists may be null and is then skipped. The lists are handled in a
            // fixed order, so rows are inserted as VznikDpnInfo, TrvaniDpnInfo, UkonceniDpnInfo,
            // StornoDpnInfo, then ZmenaDpnInfo.
            if (notic.Notifikace.VznikDpnInfo != null)
            {
                foreach (var v in notic.Notifikace.VznikDpnInfo)
                {
                    // Each entry gets a fresh item, so no values carry over between entries. The
                    // three boolean flags are true for any value other than exactly "N", including
                    // null or an empty string. Identifiers are converted with ToString and stored
                    // as text. The letter in dpnTyp records which list the row came from.
                    item = new TableTmpItem()
                    {
                        dpnTyp = 'S',
                        dpnDatumVznikuNotifikace = v.DatumVznikuNotifikace,
                        dpnIdNotifikace = v.IdNotifikace.ToString(),
                        dpnCisloRozhodnuti = v.CisloRozhodnuti.ToString(),
                        dpnIdPripadu = v.IdPripadu.ToString(),
                        dpnZamJmeno = v.Zamestnanec.Jmeno,
                        dpnZamPrijmeni = v.Zamestnanec.Prijmeni,
                        dpnZamNarozeni = v.Zamestnanec.DatumNarozeni,
                        dpnZamRC = v.Zamestnanec.RodneCislo.ToString(),
                        dpnPracUraz = v.UpresneniNeschopnosti.PracovniUraz != "N",
                        dpnPracUrazOsobou = v.UpresneniNeschopnosti.UrazJinaOsoba != "N",
                        dpnDrogy = v.UpresneniNeschopnosti.AlkoholOmamneLatky != "N",
                        dpnNeschopenOd = v.DatumNeschopenOd
                    };
                    // With more than one address entry, each is prefixed with its date range; a
                    // single entry is stored without dates. Two entries give "<Od>-<Do>: <Ulice>
                    // <CisloPopisne>/<CisloOrientacni> <NazevObce> <PostovniSmerovaciCislo>
                    // <KodStatu>;<Od>-<Do>: ...;" before the final trim. ToShortDateString follows
                    // the current culture, so the date text depends on the machine's settings.
                    if (v.AdresaMistaPobytu != null && v.AdresaMistaPobytu.Length > 0)
                    {
                        string dpnZamAdresa = ""; //načtu celou adresu
                        bool je_vicero = v.AdresaMistaPobytu.Length > 1;
                        foreach (VznikDpnInfoAdresaMistaPobytu a in v.AdresaMistaPobytu)
                        {
                            if (je_vicero)
                                dpnZamAdresa += a.DatumAdresaOd.ToShortDateString() + "-" + a.DatumAdresaDo.ToShortDateString() + ": ";
                            dpnZamAdresa += a.Ulice + " " + a.CisloPopisne + "/" + a.CisloOrientacni + " " + a.NazevObce + " " + a.PostovniSmerovaciCislo + "  " + a.KodStatu + ";";
                        }
                        // TrimEnd removes every trailing ';', which drops the separator after the
                        // last entry. It also removes any ';' that the last address part itself
                        // ends with.
                        dpnZamAdresa = dpnZamAdresa.TrimEnd(';');//oddělovače vyčistím
                        item.dpnZamAdresa = dpnZamAdresa;
                    }
                    // This block is optional; without LekarVystavil the three dpnLekar fields stay
                    // null. AdresaIcpe is laid out like one residence entry, but without dates or
                    // a trailing separator.
                    if (v.LekarVystavil != null)
                    {
                        item.dpnLekarNazev = v.LekarVystavil.NazevPzs;
                        item.dpnLekarJmeno = v.LekarVystavil.JmenoLekare;
                         var dpnLekarAdresa = v.LekarVystavil.AdresaIcpe;
                        if (dpnLekarAdresa != null)
                        {
                            item.dpnLekarAdresa = dpnLekarAdresa.Ulice + " " + dpnLekarAdresa.CisloPopisne + "/" + dpnLekarAdresa.CisloOrientacni + " " + dpnLekarAdresa.NazevObce + " " + dpnLekarAdresa.PostovniSmerovaciCislo + "  " + dpnLekarAdresa.KodStatu;
                        }
                    }
                    // Each Vychazky entry becomes "<Od>-<Do>: " followed by its intervals as
                    // HH:mm-HH:mm joined by commas, and entries are joined by ';'. One entry with
                    // intervals 08:00–10:00 and 14:00–16:00 gives "<Od>-<Do>:
                    // 08:00-10:00,14:00-16:00".
                    if (v.Vychazky != null && v.Vychazky.Length > 0)
                    {
                        string vychazky = ""; //načtu celé výchzky
                        foreach (VznikDpnInfoVychazky vy in v.Vychazky)
                        {
                            vychazky += string.Format("{0}-{1}: ", vy.DatumVychazkyOd.ToShortDateString(), vy.DatumVychazkyDo.ToShortDateString());
                            foreach (IntervalVychazek i in vy.IntervalVychazek)
                                vychazky += string.Format("{0}-{1},", i.CasOd.ToString("HH:mm"), i.CasDo.ToString("HH:mm"));
                            // Removing the comma after the last interval before appending ';'
                            // keeps the two separators from running together. An entry with no
                            // intervals ends up as "<Od>-<Do>: ".
                            vychazky = vychazky.TrimEnd(',');
                            vychazky += ';';
                        }
                        vychazky = vychazky.TrimEnd(';');//oddělovače vyčistím
                        item.dpnVychazky = vychazky;
                    }
                    item.dpnPoznamka = v.Poznamka;
                    // Only KodDruhuCinnosti is taken from Zamestnani; CreateItem later shortens it
                    // to its first character.
                    if (v.Zamestnani != null)
                        item.dpnDruhCinn = v.Zamestnani.KodDruhuCinnosti;//netřeba dávat závorky, ty jsou přebírány
                    // CreateItem throws on a database error, which ends Import at this entry. Rows
                    // already inserted stay, because each insert runs on its own connection with
                    // no shared transaction.
                    CreateItem(item);
                }
            }
            if (notic.Notifikace.TrvaniDpnInfo != null)
            {
                foreach (var v in notic.Notifikace.TrvaniDpnInfo)
                {
                    // Rows from TrvaniDpnInfo carry dpnVystaveno from DatumVystaveniKeDni but no
                    // flags, residence address or Vychazky. Those columns are stored as false or
                    // null.
                    item = new TableTmpItem()
                    {
                        dpnTyp = 'C',
                        dpnDatumVznikuNotifikace = v.DatumVznikuNotifikace,
                        dpnIdNotifikace = v.IdNotifikace.ToString(),
                        dpnCisloRozhodnuti = v.CisloRozhodnuti.ToString(),
                        dpnIdPripadu = v.IdPripadu.ToString(),
                        dpnZamJmeno = v.Zamestnanec.Jmeno,
                        dpnZamPrijmeni = v.Zamestnanec.Prijmeni,
                        dpnZamNarozeni = v.Zamestnanec.DatumNarozeni,
                        dpnZamRC = v.Zamestnanec.RodneCislo.ToString(),
                        dpnNeschopenOd = v.DatumNeschopenOd,
                        dpnVystaveno = v.DatumVystaveniKeDni
                    };

                    // Same handling as for VznikDpnInfo, read from LekarPotvrdil instead.
                    if (v.LekarPotvrdil != null)
                    {
                        item.dpnLekarNazev = v.LekarPotvrdil.NazevPzs;
                        item.dpnLekarJmeno = v.LekarPotvrdil.JmenoLekare;
                        var dpnLekarAdresa = v.LekarPotvrdil.AdresaIcpe;
                        if (dpnLekarAdresa != null)
                        {
                            item.dpnLekarAdresa = dpnLekarAdresa.Ulice + " " + dpnLekarAdresa.CisloPopisne + "/" + dpnLekarAdresa.CisloOrientacni + " " + dpnLekarAdresa.NazevObce + " " + dpnLekarAdresa.PostovniSmerovaciCislo + "  " + dpnLekarAdresa.KodStatu;
                        }
                    }
                    item.dpnPoznamka = v.Poznamka;
                    if (v.Zamestnani != null)
                        item.dpnDruhCinn = v.Zamestnani.KodDruhuCinnosti;//netřeba dávat závorky, ty jsou přebírány
                    CreateItem(item);
                }
            }
            if (notic.Notifikace.UkonceniDpnInfo != null)
            {
                foreach (var v in notic.Notifikace.UkonceniDpnInfo)
                {
                    // Only this list sets dpnNeschopenDo; the dpnLekar fields come from
                    // LekarRozhodl.
                    item = new TableTmpItem()
                    {
                        dpnTyp = 'E',
                        dpnDatumVznikuNotifikace = v.DatumVznikuNotifikace,
                        dpnIdNotifikace = v.IdNotifikace.ToString(),
                        dpnCisloRozhodnuti = v.CisloRozhodnuti.ToString(),
                        dpnIdPripadu = v.IdPripadu.ToString(),
                        dpnZamJmeno = v.Zamestnanec.Jmeno,
                        dpnZamPrijmeni = v.Zamestnanec.Prijmeni,
                        dpnZamNarozeni = v.Zamestnanec.DatumNarozeni,
                        dpnZamRC = v.Zamestnanec.RodneCislo.ToString(),
                        dpnNeschopenOd = v.DatumNeschopenOd,
                        dpnNeschopenDo = v.DatumNeschopenDo
                    };

                    if (v.LekarRozhodl != null)
                    {
                        item.dpnLekarNazev = v.LekarRozhodl.NazevPzs;
                        item.dpnLekarJmeno = v.LekarRozhodl.JmenoLekare;
                        var dpnLekarAdresa = v.LekarRozhodl.AdresaIcpe;
                        if (dpnLekarAdresa != null)
                        {
                            item.dpnLekarAdresa = dpnLekarAdresa.Ulice + " " + dpnLekarAdresa.CisloPopisne + "/" + dpnLekarAdresa.CisloOrientacni + " " + dpnLekarAdresa.NazevObce + " " + dpnLekarAdresa.PostovniSmerovaciCislo + "  " + dpnLekarAdresa.KodStatu;
                        }
                    }
                    item.dpnPoznamka = v.Poznamka;
                    if (v.Zamestnani != null)
                        item.dpnDruhCinn = v.Zamestnani.KodDruhuCinnosti;//netřeba dávat závorky, ty jsou přebírány
                    CreateItem(item);
                }
            }
            if (notic.Notifikace.StornoDpnInfo != null)
            {
                foreach (var v in notic.Notifikace.StornoDpnInfo)
                {
                    // StornoDpnInfo rows have no dpnNeschopenOd or dpnNeschopenDo, no dpnLekar
                    // fields and no address, so those columns stay null.
                    item = new TableTmpItem()
                    {
                        dpnTyp = 'N',
                        dpnDatumVznikuNotifikace = v.DatumVznikuNotifikace,
                        dpnIdNotifikace = v.IdNotifikace.ToString(),
                        dpnCisloRozhodnuti = v.CisloRozhodnuti.ToString(),
                        dpnIdPripadu = v.IdPripadu.ToString(),
                        dpnZamJmeno = v.Zamestnanec.Jmeno,
                        dpnZamPrijmeni = v.Zamestnanec.Prijmeni,
                        dpnZamNarozeni = v.Zamestnanec.DatumNarozeni,
                        dpnZamRC = v.Zamestnanec.RodneCislo.ToString(),
                        dpnPoznamka = v.Poznamka
                    };

                    if (v.Zamestnani != null)
                        item.dpnDruhCinn = v.Zamestnani.KodDruhuCinnosti;//netřeba dávat závorky, ty jsou přebírány
                    CreateItem(item);
                }
            }
            if (notic.Notifikace.ZmenaDpnInfo != null)
            {
                foreach (var v in notic.Notifikace.ZmenaDpnInfo)
                {
                    // Built like VznikDpnInfo rows, with the same flag, address and Vychazky
                    // formatting, plus dpnZmena. The dpnLekar fields come from Lekar.
                    item = new TableTmpItem()
                    {
                        dpnTyp = 'G',
                        dpnDatumVznikuNotifikace = v.DatumVznikuNotifikace,
                        dpnIdNotifikace = v.IdNotifikace.ToString(),
                        dpnCisloRozhodnuti = v.CisloRozhodnuti.ToString(),
                        dpnIdPripadu = v.IdPripadu.ToString(),
                        dpnZamJmeno = v.Zamestnanec.Jmeno,
                        dpnZamPrijmeni = v.Zamestnanec.Prijmeni,
                        dpnZamNarozeni = v.Zamestnanec.DatumNarozeni,
                        dpnZamRC = v.Zamestnanec.RodneCislo.ToString(),
                        dpnPracUraz = v.UpresneniNeschopnosti.PracovniUraz != "N",
                        dpnPracUrazOsobou = v.UpresneniNeschopnosti.UrazJinaOsoba != "N",
                        dpnDrogy = v.UpresneniNeschopnosti.AlkoholOmamneLatky != "N",
                        dpnNeschopenOd = v.DatumNeschopenOd
                    };
                    if (v.AdresaMistaPobytu != null && v.AdresaMistaPobytu.Length > 0)
                    {
                        string dpnZamAdresa = ""; //načtu celou adresu
                        bool je_vicero = v.AdresaMistaPobytu.Length > 1;
                        foreach (ZmenaDpnInfoAdresaMistaPobytu a in v.AdresaMistaPobytu)
                        {
                            if (je_vicero)
                                dpnZamAdresa += a.DatumAdresaOd.ToShortDateString() + "-" + a.DatumAdresaDo.ToShortDateString() + ": ";
                            dpnZamAdresa += a.Ulice + " " + a.CisloPopisne + "/" + a.CisloOrientacni + " " + a.NazevObce + " " + a.PostovniSmerovaciCislo + "  " + a.KodStatu + ";";
                        }
                        dpnZamAdresa = dpnZamAdresa.TrimEnd(';');//oddělovače vyčistím
                        item.dpnZamAdresa = dpnZamAdresa;
                    }
                    if (v.Lekar != null)
                    {
                        item.dpnLekarNazev = v.Lekar.NazevPzs;
                        item.dpnLekarJmeno = v.Lekar.JmenoLekare;
                        var dpnLekarAdresa = v.Lekar.AdresaIcpe;
                        if (dpnLekarAdresa != null)
                        {
                            item.dpnLekarAdresa = dpnLekarAdresa.Ulice + " " + dpnLekarAdresa.CisloPopisne + "/" + dpnLekarAdresa.CisloOrientacni + " " + dpnLekarAdresa.NazevObce + " " + dpnLekarAdresa.PostovniSmerovaciCislo + "  " + dpnLekarAdresa.KodStatu;
                        }
                    }
                    if (v.Vychazky != null && v.Vychazky.Length > 0)
                    {
                        string vychazky = ""; //načtu celé výchzky
                        foreach (ZmenaDpnInfoVychazky vy in v.Vychazky)
                        {
                            vychazky += string.Format("{0}-{1}: ", vy.DatumVychazkyOd.ToShortDateString(), vy.DatumVychazkyDo.ToShortDateString());
                            foreach (IntervalVychazek i in vy.IntervalVychazek)
                                vychazky += string.Format("{0}-{1},", i.CasOd.ToString("HH:mm"), i.CasDo.ToString("HH:mm"));
                            vychazky = vychazky.TrimEnd(',');
                            vychazky += ';';
                        }
                        vychazky = vychazky.TrimEnd(';');//oddělovače vyčistím
                        item.dpnVychazky = vychazky;
                    }
                    // ZmenaAtributu values are joined with commas, so three values a, b and c give
                    // "a,b,c". A null list stores an empty string rather than NULL.
                    string zmeny = "";
                    if (v.ZmenaAtributu != null)
                        zmeny = String.Join(",",v.ZmenaAtributu);
                    item.dpnZmena = zmeny;
                    item.dpnPoznamka = v.Poznamka;
                    if (v.Zamestnani != null)
                        item.dpnDruhCinn = v.Zamestnani.KodDruhuCinnosti;//netřeba dávat závorky, ty jsou přebírány
                    CreateItem(item);
                }
            }
        }
        #endregion
        #region Log tabulka dpn

        /// <summary>
        /// Založí novou dpn Log položku
        /// </summary>
        /// <param name="item">Položka</param>
        /// <returns>Vrací item s dpnId novHe položky v DB</returns>
        public static TableLogItem CreateLogItem(TableLogItem item)
        {
            // Failures while connecting, inserting or reading the new key are traced and turned
            // into a null return, so callers must check for null rather than catch.
            try
            {
                using (SqlConnection cnn = new SqlConnection(ConnectionString))
                {
                    cnn.Open();
                    // OUTPUT inserted.dpnId returns the generated key from the same statement, so
                    // no second query is needed. Dapper binds each @name to the property of item
                    // with the same name.
                    string query = @"INSERT INTO [sszDPNLog] ([dpnDatum],[dpnJeChyba],[dpnVS],[dpnCert1],[dpnCert2],[dpnCert3],[dpnPozDatumOd],[dpnPozDatumDo],[dpnTyp])
                                OUTPUT  inserted.dpnId 
                                VALUES (@dpnDatum,@dpnJeChyba,@dpnVS,@dpnCert1,@dpnCert2,@dpnCert3,@dpnPozDatumOd,@dpnPozDatumDo,@dpnTyp)";
                    // QuerySingle throws unless exactly one row comes back, and the OUTPUT clause
                    // of a single-row insert yields one. The passed item is changed in place and
                    // also returned.
                    item.dpnId = cnn.QuerySingle<int>(query, item);
                    cnn.Close();
                    return item;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("CreateLogItem() Error while calling DB: " + ex);
                return null;
            }
        }
        /// <summary>
        /// Vrátí nezrušené odeslané položky logu pro daný variabilní symbol
        /// </summary>
        /// <param name="dpnVS"></param>
        public static List<TableLogItem> GetUnfinishedLogItems(string dpnVS)
        {
            try
            {
                using (SqlConnection cnn = new SqlConnection(ConnectionString))
                {
                    cnn.Open();
                    // Selects rows that have no dpnZrusDatum, have a dpnVrepID and match the given
                    // dpnVS, in ascending dpnId order.
                    string query = @"SELECT *
                                FROM [sszDPNLog]
                                WHERE [dpnZrusDatum] IS NULL AND [dpnVrepID] IS NOT NULL AND dpnVS=@dpnVS
                                ORDER BY [dpnId]";                  
                    // The anonymous object supplies @dpnVS. An empty list means no row matched,
                    // while null means the query failed.
                    return cnn.Query<TableLogItem>(query, new { dpnVS}).ToList();
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("CreateLogItem() Error while calling DB: " + ex);
                return null;
            }
        }
        /// <summary>
        /// Ziskání loju
        /// </summary>

        public static TableLogItem GetLogItem(int id)
        {
            try
            {
                using (SqlConnection cnn = new SqlConnection(ConnectionString))
                {
                    cnn.Open();
                    string query = @"SELECT *
                                FROM [sszDPNLog]
                                WHERE [dpnId] = @id";
                    // QueryFirstOrDefault yields null when no row has this id, so a null result
                    // means either not found or a traced database error.
                    return cnn.QueryFirstOrDefault<TableLogItem>(query, new { id });
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("GetLogItem() Error while calling DB: " + ex);
                return null;
            }
        }
        /// <summary>
        /// Vrátí všechny položky logu
        /// </summary>
        public static List<TableLogItem> GetLogItems()
        {
            try
            {
                using (SqlConnection cnn = new SqlConnection(ConnectionString))
                {
                    cnn.Open();
                    string query = @"SELECT *
                                FROM [sszDPNLog]
                                ORDER BY [dpnId]";                  
                    // Returns the whole table with no paging: null on error, an empty list for an
                    // empty table.
                    return cnn.Query<TableLogItem>(query).ToList();
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("GetLogItems() Error while calling DB: " + ex);
                return null;
            }
        }
        /// <summary>
        /// Aktualizuje položku logu
        /// </summary>
        /// <param name="item"></param>
        public static bool UpdateLogItem(TableLogItem item)
        {
            try
            {
                using (SqlConnection cnn = new SqlConnection(ConnectionString))
                {
                    cnn.Open();
                    // Every listed column is overwritten from item, with nulls too. The caller
                    // should therefore pass a fully loaded row, such as one from GetLogItem, and
                    // change only what it needs. dpnDatum, dpnVS, the dpnCert fields,
                    // dpnPozDatumOd, dpnPozDatumDo and dpnTyp are never changed here.
                    string query = @"UPDATE [sszDPNLog]
                               SET 
                                  [dpnDatHotovo] = @dpnDatHotovo
                                  ,[dpnPozXML] = @dpnPozXML
                                  ,[dpnPozXML0] = @dpnPozXML0
                                  ,[dpnVrepID] = @dpnVrepID
                                  ,[dpnCsszID] = @dpnCsszID
                                  ,[dpnOdpXML] = @dpnOdpXML
                                  ,[dpnOdpXML0] = @dpnOdpXML0
                                  ,[dpnOdpXML1] = @dpnOdpXML1
                                  ,[dpnZrusDatum] = @dpnZrusDatum
                                  ,[dpnZrusXML] = @dpnZrusXML
                                  ,[dpnZrusXML0] = @dpnZrusXML0
                                  ,[dpnJeChyba] = @dpnJeChyba
                                  ,[dpnChybaPopis] = @dpnChybaPopis
                                  ,[dpnStav] = @dpnStav
                             WHERE [dpnId]= @dpnId";
                    // The affected-row count from Execute is ignored, so an id that matches no row
                    // still returns true.
                    cnn.Execute(query, item);
                    cnn.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("UpdateLogItem() Error while calling DB: " + ex);
                return false;
            }
        }
        #endregion
        #region Tmp tabulka dpn

        /// <summary>
        /// Založí novou dpnTmp položku
        /// </summary>
        /// <param name="item">Položka</param>
        /// <returns>Vrací item s dpnId novHe položky v DB</returns>
        public static TableTmpItem CreateItem(TableTmpItem item)
        {
            //kód druhu činnosti zkrátím na jeden znak
            if (item.dpnDruhCinn != null && item.dpnDruhCinn.Length > 1)
                item.dpnDruhCinn = item.dpnDruhCinn.Substring(0, 1);
            // By this point dpnDruhCinn holds at most one character: a code "AB" becomes "A",
            // while null or one-character codes stay as they are. The shortening is done on the
            // caller's own item.
            try
            {
                using (SqlConnection cnn = new SqlConnection(ConnectionString))
                {
                    cnn.Open();
                    // The column list and the VALUES list must stay in matching order. Dapper
                    // fills each @name from the TableTmpItem property of the same name and sends
                    // null properties to the database as NULL.
                    string query = @"INSERT INTO [sszDPNTmp] ( dpnTyp,dpnIdNotifikace,dpnCisloRozhodnuti,dpnDatumVznikuNotifikace,dpnIdPripadu,
                                dpnNeschopenOd,dpnNeschopenDo, dpnZamJmeno,dpnZamPrijmeni,dpnZamNarozeni,dpnZamRC, dpnPracUraz,dpnPracUrazOsobou,dpnDrogy,
                                dpnLekarNazev,dpnLekarJmeno,dpnLekarAdresa,dpnVychazky, dpnVystaveno,dpnZamAdresa, dpnZmena,dpnPoznamka,dpnDruhCinn )
                                OUTPUT  inserted.dpnId 
                                VALUES (@dpnTyp,@dpnIdNotifikace,@dpnCisloRozhodnuti,@dpnDatumVznikuNotifikace,@dpnIdPripadu,
                                @dpnNeschopenOd,@dpnNeschopenDo, @dpnZamJmeno,@dpnZamPrijmeni,@dpnZamNarozeni,@dpnZamRC, @dpnPracUraz,@dpnPracUrazOsobou,@dpnDrogy, 
                                @dpnLekarNazev,@dpnLekarJmeno,@dpnLekarAdresa,@dpnVychazky, @dpnVystaveno,@dpnZamAdresa, @dpnZmena,@dpnPoznamka,@dpnDruhCinn )";


                    // The new key from OUTPUT inserted.dpnId is written back into item, so the
                    // caller's object holds the row id after the call.
                    item.dpnId = cnn.QuerySingle<int>(query, item);
                    cnn.Close();
                    return item;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("CreateItem() Error while calling DB: " + ex);
                // Unlike the other methods, this one throws, so Import stops at the first failed
                // insert. The original exception text is appended to the message rather than set
                // as the inner exception.
                throw new Exception("Selhalo uložení notifikace do databáze.\n" + ex);
            }
        }

        /// <summary>
        /// Smaže celou tmp tabulku dpn notifikací
        /// </summary>
        /// <returns></returns>
        public static bool DeleteItems()
        {
            try
            {
                using (SqlConnection cnn = new SqlConnection(ConnectionString))
                {
                    cnn.Open();
                    // Deletes every row with no filter, so rows from any earlier import are gone
                    // before the new ones arrive.
                    string query = "DELETE FROM [sszDPNTmp]";
                    cnn.Execute(query);
                    cnn.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("DeleteItems() Error while calling DB: " + ex);
                // false only signals failure; the details are in the trace output.
                return false;
            }
        }
        #endregion
        #region z číselníku nemocenských

        public static string GetVrepUrl()
        {
            try
            {
                using (SqlConnection cnn = new SqlConnection(ConnectionString))
                {
                    cnn.Open();
                    // QuerySingleOrDefault returns null when no row has this paramCode. If more
                    // than one row has it, the call throws, and that exception is turned into null
                    // here too.
                    string query = "select paramValText from _Params where paramCode = 14001";
                    return cnn.QuerySingleOrDefault<string>(query);
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("GetVrepUrl() Error while calling DB: " + ex);
                return null;
            }
        }
        #endregion
    }
    /// <summary>
    /// One row of sszDPNLog. Property names must match the column names, because SELECT * results
    /// are mapped by name and the insert and update statements bind parameters by these names.
    /// </summary>
    public class TableLogItem
    {
        public int dpnId { get; set; }
        public DateTime dpnDatum { get; set; }
        /// <summary>
        /// The nullable properties map to columns that may hold NULL. dpnZrusDatum, for instance,
        /// stays null until it is set, and GetUnfinishedLogItems relies on that.
        /// </summary>
        public DateTime? dpnDatHotovo { get; set; }
        public string dpnVS { get; set; }
        public string dpnCert1 { get; set; }
        public string dpnCert2 { get; set; }
        public string dpnCert3 { get; set; }
        public DateTime? dpnPozDatumOd { get; set; }
        public DateTime? dpnPozDatumDo { get; set; }
        public string dpnPozXML { get; set; }
        public string dpnPozXML0 { get; set; }
        /// <summary>
        /// A non-null dpnVrepID is one of the conditions GetUnfinishedLogItems filters on.
        /// </summary>
        public string dpnVrepID { get; set; }
        public string dpnCsszID { get; set; }
        public string dpnOdpXML { get; set; }
        public string dpnOdpXML0 { get; set; }
        public string dpnOdpXML1 { get; set; }
        public DateTime? dpnZrusDatum { get; set; }
        public string dpnZrusXML { get; set; }
        public string dpnZrusXML0 { get; set; }
        public bool dpnJeChyba { get; set; }
        public string dpnChybaPopis { get; set; }
        public short? dpnStav { get; set; }
        /// <summary>
        /// Here dpnTyp is an int?, unlike the char used in TableTmpItem.
        /// </summary>
        public int? dpnTyp { get; set; }
    }
    /// <summary>
    /// One row of sszDPNTmp, filled by Import and inserted by CreateItem. dpnId is set only from
    /// the OUTPUT value after the insert.
    /// </summary>
    public class TableTmpItem
    {
        public int dpnId { get; set; }
        /// <summary>
        /// Holds the letter that Import assigns per list: S, C, E, N or G.
        /// </summary>
        public char dpnTyp { get; set; }
        public string dpnIdNotifikace { get; set; }
        public string dpnCisloRozhodnuti { get; set; }
        public DateTime dpnDatumVznikuNotifikace { get; set; }
        public string dpnIdPripadu { get; set; }
        public DateTime? dpnNeschopenOd { get; set; }
        public DateTime? dpnNeschopenDo { get; set; }
        public DateTime? dpnVystaveno { get; set; }
        public string dpnZamJmeno { get; set; }
        public string dpnZamPrijmeni { get; set; }
        public string dpnZamRC { get; set; }
        /// <summary>
        /// dpnZamNarozeni and dpnDatumVznikuNotifikace are non-nullable, so they are always sent
        /// with a value; Import assigns both for every row.
        /// </summary>
        public DateTime dpnZamNarozeni { get; set; }
        /// <summary>
        /// These flags are set only for VznikDpnInfo and ZmenaDpnInfo rows; all other rows store
        /// false.
        /// </summary>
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
        /// <summary>
        /// After CreateItem has run, this holds at most one character.
        /// </summary>
        public string dpnDruhCinn { get; set; }
    }
}
