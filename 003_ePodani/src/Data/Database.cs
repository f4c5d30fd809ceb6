/*
 * Reads and writes submission log rows and temporary notification rows in SQL Server through
 * Dapper, with the static ConnectionString shared by every method and a new connection opened per
 * call. Program.SubmissionType picks the table set and column prefix: sszDPNLog and sszDPNTmp with
 * "dpn", or sszNPLog and sszNPTmp with "np". Log rows are created by InsertLogItemDnp or
 * InsertLogItemNp, which return the generated Id, then read back by GetLogItem or
 * GetUnfinishedLogItems and changed by UpdateLogItem, all keyed by that Id. The two import methods
 * first empty the temporary table, then flatten each notification of a parsed reply into one row
 * and insert it. Log and lookup methods trace errors and return null, false or default, while the
 * temporary-row inserts rethrow and so end an import.
 */
using Dapper;
using ePodani.Enums;
using ePodani.Data.Models;
using ePodani.Domain.Models;
using ePodani.Serialization;
using ePodani.Serialization.DPN;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using static Dapper.SqlMapper;

namespace ePodani.Data
{
	/// <summary>
	/// Holds no state besides ConnectionString. Each method opens and disposes its own
	/// SqlConnection, so no connection or transaction spans two calls, and rows inserted before a
	/// failure stay in place.
	/// </summary>
	public static class Database
	{
		/// <summary>
		/// Must be set before any method runs, since every call builds a new SqlConnection from it.
		/// It is a plain public static field, so a change affects all later calls.
		/// </summary>
		public static string ConnectionString;
		
		/// <summary>
		/// Any SubmissionType other than DPN or NP2025 yields an empty prefix, so the generated
		/// column names lose it, for example "Id" instead of "dpnId".
		/// </summary>
		static string GetLogFieldPrefix()
		{
			string fieldPrefix = string.Empty;
			switch (Program.SubmissionType)
			{
				case SubmissionType.DPN:
					fieldPrefix = "dpn";
					break;
				case SubmissionType.NP2025:
					fieldPrefix = "np";
					break;
			}
			return fieldPrefix;
		}
		
		/// <summary>
		/// Gives the model type that GetUnfinishedLogItems hands to Dapper for each row it loads.
		/// Any other submission type yields null.
		/// </summary>
		static Type GetLogTableItemType()
		{
			switch (Program.SubmissionType)
			{
				case SubmissionType.DPN:
					return typeof(DbLogItemDpn);
				case SubmissionType.NP2025:
					return typeof(DbLogItemNp);
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Must stay in step with GetLogFieldPrefix: sszDPNLog columns start with "dpn" and sszNPLog
		/// columns start with "np".
		/// </summary>
		static string GetLogTableName()
		{
			// For any other submission type the name stays empty and the built SQL names the table
			// as [].
			string tableName = string.Empty;
			switch (Program.SubmissionType)
			{
				case SubmissionType.DPN:
					tableName = "sszDPNLog";
					break;
				case SubmissionType.NP2025:
					tableName = "sszNPLog";
					break;
			}
			return tableName;
		}
		
		/// <summary>
		/// Builds a SELECT of one log row by Id and aliases each prefixed column to its bare name,
		/// so Dapper fills the same property names (Id, VS, Cert1 and so on) for both table sets.
		/// For DPN and id 42, the text holds "[dpnVS] AS VS" and ends with "FROM [dbo].[sszDPNLog]
		/// WHERE [dpnId] = 42". The id is formatted into the text rather than sent as a parameter.
		/// Every listed column must exist in the table, or the query fails.
		/// </summary>
		static string GetLogTableSql(int id)
		{
			string logTableName = GetLogTableName();
			string fieldPrefix = GetLogFieldPrefix(); 
			return @"SELECT 
					   [" + fieldPrefix + @"Id] AS Id
					  ,[" + fieldPrefix + @"VS] AS VS
					  ,[" + fieldPrefix + @"Cert1] AS Cert1
					  ,[" + fieldPrefix + @"Cert2] AS Cert2
					  ,[" + fieldPrefix + @"Cert3] AS Cert3
					  ,[" + fieldPrefix + @"Datum] AS Datum
					  ,[" + fieldPrefix + @"DatHotovo] AS DatHotovo
					  ,[" + fieldPrefix + @"PozDatumOd] AS PozDatumOd
					  ,[" + fieldPrefix + @"PozDatumDo] AS PozDatumDo
					  ,[" + fieldPrefix + @"PozXML0] AS PozXML0
					  ,[" + fieldPrefix + @"PozXML] AS PozXML
					  ,[" + fieldPrefix + @"VrepID] AS VrepID
					  ,[" + fieldPrefix + @"CsszID] AS CsszID
					  ,[" + fieldPrefix + @"OdpXML0] AS OdpXML0
					  ,[" + fieldPrefix + @"OdpXML] AS OdpXML
					  ,[" + fieldPrefix + @"OdpXML1] AS OdpXML1
					  ,[" + fieldPrefix + @"ZrusDatum] AS ZrusDatum
					  ,[" + fieldPrefix + @"ZrusXML0] AS ZrusXML0
					  ,[" + fieldPrefix + @"ZrusXML] AS ZrusXML
					  ,[" + fieldPrefix + @"JeChyba] AS JeChyba
					  ,[" + fieldPrefix + @"ChybaPopis] AS ChybaPopis
					  ,[" + fieldPrefix + @"Stav] AS Stav
					  ,[" + fieldPrefix + @"Typ] AS Typ
					  ,[" + fieldPrefix + @"Who] AS Who
				  FROM [dbo].[" + logTableName + @"] WHERE [" + fieldPrefix + @"Id] = " + id.ToString();
		}
		
		/// <summary>
		/// Same switch as GetLogTableName, for the temporary tables. It stays empty for any other
		/// submission type.
		/// </summary>
		static string GetTempLogTableName()
		{
			string tableName = string.Empty;
			switch (Program.SubmissionType)
			{
				case SubmissionType.DPN:
					tableName = "sszDPNTmp";
					break;
				case SubmissionType.NP2025:
					tableName = "sszNPTmp";
					break;
			}
			return tableName;
		}
		
		/// <summary>
		/// Empties the whole temporary table of the active submission type, since there is no
		/// WHERE. Rows from the previous import are dropped whether or not they were used. Returns
		/// false after tracing the full exception on any failure, and true otherwise, including
		/// when the table was already empty.
		/// </summary>
		public static bool DeleteTemporaryLogItems()
		{
			string logTableName = GetTempLogTableName();
			try
			{
				using (var connection = new SqlConnection(ConnectionString))
				{
					connection.Open();
					string sql = $"DELETE FROM [{logTableName}]";
					connection.Execute(sql);
					connection.Close();
				}
				return true;
			}
			catch (Exception e)
			{
				Trace.TraceError("DeleteTemporaryLogItems() Error while calling DB: " + e);
				return false;
			}
		}
		
		/// <summary>
		/// T must have properties named like the aliases in GetLogTableSql. The result is
		/// default(T), which is null for a class, both when no row has this Id and when the query
		/// throws. Only the exception message is traced, so a caller sees the two cases the same
		/// way.
		/// </summary>
		public static T GetLogItem<T>(int id)
		{
			try
			{
				using (var connection = new SqlConnection(ConnectionString))
				{
					connection.Open();
					string sql = GetLogTableSql(id);
					// QueryFirstOrDefault takes the first row, of which there is at most one per
					// Id, and returns default(T) when there are none.
					T result = connection.QueryFirstOrDefault<T>(sql);
		
					return result;
				}
			}
			catch (Exception e)
			{
				Trace.TraceError("GetLogItem() Error while calling DB: " + e.Message);
				return default(T);
			}
		}

		/// <summary>
		/// Finds the log rows for one variable symbol that have a VrepID and no ZrusDatum, ordered
		/// by Id, and loads each as the model type from GetLogTableItemType. Returns an empty list
		/// when nothing matches and null on any error, after tracing the message.
		/// </summary>
		public static List<IDbLogItem> GetUnfinishedLogItems(string variableSymbol)
		{
			string logTableName = GetLogTableName();
			string fieldPrefix = GetLogFieldPrefix(); 
			try
			{
				using (var connection = new SqlConnection(ConnectionString))
				{
					connection.Open();
					// This first query selects every column without aliases, so rows come back as
					// dynamic Dapper rows with prefixed names. Only their Id is used.
					string sql = $@"SELECT *
								FROM [{logTableName}]
								WHERE [{fieldPrefix}ZrusDatum] IS NULL AND [{fieldPrefix}VrepID] IS NOT NULL AND {fieldPrefix}VS=@VS
								ORDER BY [{fieldPrefix}Id]";

					// Dapper binds @VS from the VS property of this object. DbLogItem serves here
					// only as the parameter holder.
					object param = new DbLogItem() { VS = variableSymbol };

					// For each match, the prefixed Id, such as key "dpnId" for DPN, is read from
					// the row dictionary, and GetLogTableSql for that Id is run with the runtime
					// type, which maps the aliased columns onto the model. Dapper buffers the
					// first query by default, so its reader is closed before the per-row queries
					// reuse the connection. ToList runs them all before disposal. The Id column
					// must be an int for the cast, and N matches cost N+1 queries.
					List<IDbLogItem> results = connection.Query<object>(sql, param).Select(row => (IDbLogItem)connection.QueryFirst(GetLogTableItemType(), GetLogTableSql((int)((IDictionary<string, object>)row)[fieldPrefix + "Id"]))).ToList();
					
					return results;
				}
			}
			catch (Exception e)
			{
				Trace.TraceError("GetUnfinishedLogItems() Error while calling DB: " + e.Message);
				return null;
			}
		}

		/// <summary>
		/// Reads the text value of the _Params row whose paramCode is 14001. QuerySingleOrDefault
		/// returns null when there is no such row and throws when there are several. The catch
		/// turns that into a traced error and null.
		/// </summary>
		public static string GetVrepUrl()
		{
			try
			{
				using (var connection = new SqlConnection(ConnectionString))
				{
					connection.Open();
					string sql = "select paramValText from _Params where paramCode = 14001";
					var result = connection.QuerySingleOrDefault<string>(sql);
					connection.Close();
					return result;
				}
			}
			catch (Exception e)
			{
				Trace.TraceError("GetVrepUrl() Error while calling DB: " + e);
				return null;
			}
		}


		/// <summary>
		/// Fills the DPN temporary table from a reply. It is emptied first, then each entry of the
		/// five lists in response.Notifikace becomes one row, inserted at once, in the order
		/// VznikDpnInfo, TrvaniDpnInfo, UkonceniDpnInfo, StornoDpnInfo, ZmenaDpnInfo, and a null
		/// list is skipped. The clearing goes by Program.SubmissionType while inserts always target
		/// sszDPNTmp, so the table is emptied only when the type is DPN. The clearing result is not
		/// checked. response.Notifikace must not be null.
		/// </summary>
		public static void ImportResponseDpn(DZDPNOdpoved response)
		{
			DeleteTemporaryLogItems();

			TempTableItemDpn tableItem;

			if (response.Notifikace.VznikDpnInfo != null)
			{
				foreach (VznikDpnInfo notifikace in response.Notifikace.VznikDpnInfo)
				{

					// A fresh item per notification, so fields set for one entry, such as
					// dpnZamAdresa, never carry over to the next.
					tableItem = new TempTableItemDpn();

					// Each list writes its own dpnTyp letter: 'S' here, 'C' for TrvaniDpnInfo, 'E'
					// for UkonceniDpnInfo, 'N' for StornoDpnInfo and 'G' for ZmenaDpnInfo.
					tableItem.dpnTyp = 'S';
					tableItem.dpnDatumVznikuNotifikace = notifikace.DatumVznikuNotifikace;
					// Both identifiers are stored as text through ToString.
					tableItem.dpnIdNotifikace = notifikace.IdNotifikace.ToString();
					tableItem.dpnCisloRozhodnuti = notifikace.CisloRozhodnuti;
					tableItem.dpnIdPripadu = notifikace.IdPripadu.ToString();
					
					// Zamestnanec is read without a null check in all five lists, so each
					// notification must carry it.
					tableItem.dpnZamJmeno = notifikace.Zamestnanec.Jmeno;
					tableItem.dpnZamPrijmeni = notifikace.Zamestnanec.Prijmeni;
					tableItem.dpnZamNarozeni = notifikace.Zamestnanec.DatumNarozeni;
					tableItem.dpnZamRC = notifikace.Zamestnanec.RodneCislo;

					// Each flag is true for any value other than an exact "N", including null or
					// an empty string. UpresneniNeschopnosti itself must be present.
					tableItem.dpnPracUraz = notifikace.UpresneniNeschopnosti.PracovniUraz != "N";
					tableItem.dpnPracUrazOsobou = notifikace.UpresneniNeschopnosti.UrazJinaOsoba != "N";
					tableItem.dpnDrogy = notifikace.UpresneniNeschopnosti.AlkoholOmamneLatky != "N";
					
					tableItem.dpnNeschopenOd = notifikace.DatumNeschopenOd;

					// With one address only its text is written. With two or more, each is
					// prefixed by its validity range. An entry with street U, numbers 5 and 1,
					// town O, postcode 100 and state K gives "U 5/1 O 100  K". Two entries give
					// "from1-to1: U 5/1 O 100  K;from2-to2: ..." once TrimEnd drops the last ';'.
					// Dates use the current culture's short format, and null parts leave only
					// their spaces.
					if (notifikace.AdresaMistaPobytu != null && notifikace.AdresaMistaPobytu.Length > 0)
					{
						string adresaMistaPobytu = "";
						bool concat = notifikace.AdresaMistaPobytu.Length > 1;
						foreach (var i in notifikace.AdresaMistaPobytu)
						{
							if (concat)
								adresaMistaPobytu += i.DatumAdresaOd.ToShortDateString() + "-" + i.DatumAdresaDo.ToShortDateString() + ": ";
							adresaMistaPobytu += i.Ulice + " " + i.CisloPopisne + "/" + i.CisloOrientacni + " " + i.NazevObce + " " + i.PostovniSmerovaciCislo + "  " + i.KodStatu +";";
						}
						adresaMistaPobytu = adresaMistaPobytu.TrimEnd(';');
						tableItem.dpnZamAdresa = adresaMistaPobytu;
					}

					// Without LekarVystavil the three doctor fields keep their defaults. The
					// doctor address uses the same layout as a residence address, without dates or
					// separator.
					if (notifikace.LekarVystavil != null)
					{
						tableItem.dpnLekarNazev = notifikace.LekarVystavil.NazevPzs;
						tableItem.dpnLekarJmeno = notifikace.LekarVystavil.JmenoLekare;
						AdresaIcpe adresaIcpe = notifikace.LekarVystavil.AdresaIcpe;
						if (adresaIcpe != null)
						{
							tableItem.dpnLekarAdresa = adresaIcpe.Ulice + " " + adresaIcpe.CisloPopisne + "/" + adresaIcpe.CisloOrientacni + " " + adresaIcpe.NazevObce + " " + adresaIcpe.PostovniSmerovaciCislo + "  " + adresaIcpe.KodStatu;
						}
					}

					// Each outing period becomes "from-to: " followed by its time windows as
					// "HH:mm-HH:mm" joined by commas, and periods are joined by ';'. One period
					// with windows 08:00-10:00 and 14:00-16:00 gives "from-to:
					// 08:00-10:00,14:00-16:00". A period without windows keeps "from-to: " before
					// its separator. IntervalVychazek must not be null.
					if (notifikace.Vychazky != null && notifikace.Vychazky.Length > 0)
					{
						string vychazky = "";
						foreach (var vychazka in notifikace.Vychazky)
						{
							vychazky += string.Format("{0}-{1}: ", vychazka.DatumVychazkyOd.ToShortDateString(), vychazka.DatumVychazkyDo.ToShortDateString());
							foreach (var vychazkaInterval in vychazka.IntervalVychazek)
							{
								vychazky += string.Format("{0}-{1},", vychazkaInterval.CasOd.ToString("HH:mm"), vychazkaInterval.CasDo.ToString("HH:mm"));
							}
							vychazky = vychazky.TrimEnd(',');
							vychazky += ";";
						}
						vychazky = vychazky.TrimEnd(';');
						tableItem.dpnVychazky = vychazky;
					}

					tableItem.dpnPoznamka = notifikace.Poznamka;

					// The activity code is written only when Zamestnani exists.
					// InsertTempTableItemDpn then cuts it to one character.
					if (notifikace.Zamestnani != null)
					{
						tableItem.dpnDruhCinn = notifikace.Zamestnani.KodDruhuCinnosti;
					}
					
					// Each row goes in on its own connection. A failure throws out of the import
					// and leaves earlier rows in the table.
					InsertTempTableItemDpn(tableItem);
				}
			}

			if (response.Notifikace.TrvaniDpnInfo != null)
			{
				// Same mapping as VznikDpnInfo, without address, outings or injury flags. It adds
				// dpnVystaveno and takes the doctor from LekarPotvrdil.
				foreach (TrvaniDpnInfo notifikace in response.Notifikace.TrvaniDpnInfo)
				{
					tableItem = new TempTableItemDpn();

					tableItem.dpnTyp = 'C';
					tableItem.dpnDatumVznikuNotifikace = notifikace.DatumVznikuNotifikace;
					tableItem.dpnIdNotifikace = notifikace.IdNotifikace.ToString();
					tableItem.dpnCisloRozhodnuti = notifikace.CisloRozhodnuti;
					tableItem.dpnIdPripadu = notifikace.IdPripadu.ToString();

					tableItem.dpnZamJmeno = notifikace.Zamestnanec.Jmeno;
					tableItem.dpnZamPrijmeni = notifikace.Zamestnanec.Prijmeni;
					tableItem.dpnZamNarozeni = notifikace.Zamestnanec.DatumNarozeni;
					tableItem.dpnZamRC = notifikace.Zamestnanec.RodneCislo;

					tableItem.dpnNeschopenOd = notifikace.DatumNeschopenOd;

					tableItem.dpnVystaveno = notifikace.DatumVystaveniKeDni;

					if (notifikace.LekarPotvrdil != null)
					{
						tableItem.dpnLekarNazev = notifikace.LekarPotvrdil.NazevPzs;
						tableItem.dpnLekarJmeno = notifikace.LekarPotvrdil.JmenoLekare;
						AdresaIcpe adresaIcpe = notifikace.LekarPotvrdil.AdresaIcpe;
						if (adresaIcpe != null)
						{
							tableItem.dpnLekarAdresa = adresaIcpe.Ulice + " " + adresaIcpe.CisloPopisne + "/" + adresaIcpe.CisloOrientacni + " " + adresaIcpe.NazevObce + " " + adresaIcpe.PostovniSmerovaciCislo + "  " + adresaIcpe.KodStatu;
						}
					}

					tableItem.dpnPoznamka = notifikace.Poznamka;

					if (notifikace.Zamestnani != null)
					{
						tableItem.dpnDruhCinn = notifikace.Zamestnani.KodDruhuCinnosti;
					}

					InsertTempTableItemDpn(tableItem);
				}
			}

			// Adds the end date dpnNeschopenDo and takes the doctor from LekarRozhodl. There is no
			// address, outings or flags.
			if (response.Notifikace.UkonceniDpnInfo != null)
			{
				foreach (UkonceniDpnInfo notifikace in response.Notifikace.UkonceniDpnInfo)
				{
					tableItem = new TempTableItemDpn();

					tableItem.dpnTyp = 'E';
					tableItem.dpnDatumVznikuNotifikace = notifikace.DatumVznikuNotifikace;
					tableItem.dpnIdNotifikace = notifikace.IdNotifikace.ToString();
					tableItem.dpnCisloRozhodnuti = notifikace.CisloRozhodnuti;
					tableItem.dpnIdPripadu = notifikace.IdPripadu.ToString();

					tableItem.dpnZamJmeno = notifikace.Zamestnanec.Jmeno;
					tableItem.dpnZamPrijmeni = notifikace.Zamestnanec.Prijmeni;
					tableItem.dpnZamNarozeni = notifikace.Zamestnanec.DatumNarozeni;
					tableItem.dpnZamRC = notifikace.Zamestnanec.RodneCislo;
					
					tableItem.dpnNeschopenOd = notifikace.DatumNeschopenOd;
					tableItem.dpnNeschopenDo = notifikace.DatumNeschopenDo;

					if (notifikace.LekarRozhodl != null)
					{
						tableItem.dpnLekarNazev = notifikace.LekarRozhodl.NazevPzs;
						tableItem.dpnLekarJmeno = notifikace.LekarRozhodl.JmenoLekare;
						AdresaIcpe adresaIcpe = notifikace.LekarRozhodl.AdresaIcpe;
						if (adresaIcpe != null)
						{
							tableItem.dpnLekarAdresa = adresaIcpe.Ulice + " " + adresaIcpe.CisloPopisne + "/" + adresaIcpe.CisloOrientacni + " " + adresaIcpe.NazevObce + " " + adresaIcpe.PostovniSmerovaciCislo + "  " + adresaIcpe.KodStatu;
						}
					}

					tableItem.dpnPoznamka = notifikace.Poznamka;

					if (notifikace.Zamestnani != null)
					{
						tableItem.dpnDruhCinn = notifikace.Zamestnani.KodDruhuCinnosti;
					}

					InsertTempTableItemDpn(tableItem);
				}
			}

			// Only identifiers, employee, note and activity code are written. The incapacity dates
			// and doctor fields keep their defaults.
			if (response.Notifikace.StornoDpnInfo != null)
			{
				foreach (StornoDpnInfo notifikace in response.Notifikace.StornoDpnInfo)
				{
					tableItem = new TempTableItemDpn();

					tableItem.dpnTyp = 'N';
					tableItem.dpnDatumVznikuNotifikace = notifikace.DatumVznikuNotifikace;
					tableItem.dpnIdNotifikace = notifikace.IdNotifikace.ToString();
					tableItem.dpnCisloRozhodnuti = notifikace.CisloRozhodnuti;
					tableItem.dpnIdPripadu = notifikace.IdPripadu.ToString();

					tableItem.dpnZamJmeno = notifikace.Zamestnanec.Jmeno;
					tableItem.dpnZamPrijmeni = notifikace.Zamestnanec.Prijmeni;
					tableItem.dpnZamNarozeni = notifikace.Zamestnanec.DatumNarozeni;
					tableItem.dpnZamRC = notifikace.Zamestnanec.RodneCislo;

					tableItem.dpnPoznamka = notifikace.Poznamka;

					if (notifikace.Zamestnani != null)
					{
						tableItem.dpnDruhCinn = notifikace.Zamestnani.KodDruhuCinnosti;
					}

					InsertTempTableItemDpn(tableItem);
				}
			}

			// Same mapping as VznikDpnInfo, with the doctor from Lekar, plus the list of changed
			// attributes in dpnZmena.
			if (response.Notifikace.ZmenaDpnInfo != null)
			{
				foreach (ZmenaDpnInfo notifikace in response.Notifikace.ZmenaDpnInfo)
				{
					tableItem = new TempTableItemDpn();

					tableItem.dpnTyp = 'G';
					tableItem.dpnDatumVznikuNotifikace = notifikace.DatumVznikuNotifikace;
					tableItem.dpnIdNotifikace = notifikace.IdNotifikace.ToString();
					tableItem.dpnCisloRozhodnuti = notifikace.CisloRozhodnuti;
					tableItem.dpnIdPripadu = notifikace.IdPripadu.ToString();

					tableItem.dpnZamJmeno = notifikace.Zamestnanec.Jmeno;
					tableItem.dpnZamPrijmeni = notifikace.Zamestnanec.Prijmeni;
					tableItem.dpnZamNarozeni = notifikace.Zamestnanec.DatumNarozeni;
					tableItem.dpnZamRC = notifikace.Zamestnanec.RodneCislo;

					tableItem.dpnPracUraz = notifikace.UpresneniNeschopnosti.PracovniUraz != "N";
					tableItem.dpnPracUrazOsobou = notifikace.UpresneniNeschopnosti.UrazJinaOsoba != "N";
					tableItem.dpnDrogy = notifikace.UpresneniNeschopnosti.AlkoholOmamneLatky != "N";
					
					tableItem.dpnNeschopenOd = notifikace.DatumNeschopenOd;

					if (notifikace.AdresaMistaPobytu != null && notifikace.AdresaMistaPobytu.Length > 0)
					{
						string adresaMistaPobytu = "";
						bool concat = notifikace.AdresaMistaPobytu.Length > 1;
						foreach (var i in notifikace.AdresaMistaPobytu)
						{
							if (concat)
								adresaMistaPobytu += i.DatumAdresaOd.ToShortDateString() + "-" + i.DatumAdresaDo.ToShortDateString() + ": ";
							adresaMistaPobytu += i.Ulice + " " + i.CisloPopisne + "/" + i.CisloOrientacni + " " + i.NazevObce + " " + i.PostovniSmerovaciCislo + "  " + i.KodStatu +";";
						}
						adresaMistaPobytu = adresaMistaPobytu.TrimEnd(';');
						tableItem.dpnZamAdresa = adresaMistaPobytu;
					}

					if (notifikace.Lekar != null)
					{
						tableItem.dpnLekarNazev = notifikace.Lekar.NazevPzs;
						tableItem.dpnLekarJmeno = notifikace.Lekar.JmenoLekare;
						AdresaIcpe adresaIcpe = notifikace.Lekar.AdresaIcpe;
						if (adresaIcpe != null)
						{
							tableItem.dpnLekarAdresa = adresaIcpe.Ulice + " " + adresaIcpe.CisloPopisne + "/" + adresaIcpe.CisloOrientacni + " " + adresaIcpe.NazevObce + " " + adresaIcpe.PostovniSmerovaciCislo + "  " + adresaIcpe.KodStatu;
						}
					}

					if (notifikace.Vychazky != null && notifikace.Vychazky.Length > 0)
					{
						string vychazky = "";
						foreach (var vychazka in notifikace.Vychazky)
						{
							vychazky += string.Format("{0}-{1}: ", vychazka.DatumVychazkyOd.ToShortDateString(), vychazka.DatumVychazkyDo.ToShortDateString());
							foreach (var vychazkaInterval in vychazka.IntervalVychazek)
							{
								vychazky += string.Format("{0}-{1},", vychazkaInterval.CasOd.ToString("HH:mm"), vychazkaInterval.CasDo.ToString("HH:mm"));
							}
							vychazky = vychazky.TrimEnd(',');
							vychazky += ";";
						}
						vychazky = vychazky.TrimEnd(';');
						tableItem.dpnVychazky = vychazky;
					}
					
					// Attributes are joined with commas, so entries A and B give "A,B". With no
					// list the column gets an empty string, not null.
					string zmena = "";
					if (notifikace.ZmenaAtributu != null)
						zmena = string.Join(",", notifikace.ZmenaAtributu);
					tableItem.dpnZmena = zmena;

					tableItem.dpnPoznamka = notifikace.Poznamka;

					if (notifikace.Zamestnani != null)
					{
						tableItem.dpnDruhCinn = notifikace.Zamestnani.KodDruhuCinnosti;
					}
					
					InsertTempTableItemDpn(tableItem);
				}
			}
		}

		/// <summary>
		/// Fills sszNPTmp from an NP reply, always that table whatever the submission type, after
		/// emptying the temporary table of the active type. Each list of OdpovedData is read in
		/// turn: PodaniPdp, PodaniRpop1, PodaniRpop2, PodaniRpdp1, PodaniRpdp2, PodaniPtNp,
		/// PripadRpdp, PodaniHolNp, PripadRpop. Each entry becomes one row tagged by npPopis and
		/// npTyp. A null list is skipped, and an insert or conversion failure throws out with
		/// earlier rows kept.
		/// </summary>
		public static void ImportResponseNp(DznpOdpovedType response)
		{
			DeleteTemporaryLogItems();

			DznpOdpovedTypeVratDzNpZaObdobiOdpoved r;

			try
			{
				// Item must be the VratDzNpZaObdobi answer. Any other kind makes the rethrown
				// InvalidCastException end the import, with the table already emptied.
				r = (DznpOdpovedTypeVratDzNpZaObdobiOdpoved)response.Item;
			}
			catch (InvalidCastException e)
			{
				throw e;
			}
			// With no data the method returns and leaves the temporary table empty.
			if (r.OdpovedData == null)
				return;

			// Rows get npPopis "PodaniPdp" and npTyp "S". Both the notification date and the issue
			// date come from DatumVystaveni. StavZpracovani must be present.
			var podani = r.OdpovedData.PodaniPdp;
			if (podani != null)
			{
				foreach (var p in podani)
				{
					TempTableItemNp tableItem = new TempTableItemNp();
					tableItem.npPopis = "PodaniPdp";
					tableItem.npTyp = "S";
					tableItem.npDatumVznikuNotifikace = p.DatumVystaveni;
					tableItem.npIdNotifikace = p.IdPodani.ToString();
					tableItem.npCisloRozhodnuti = p.CisloRozhodnuti;
					tableItem.npOpravnePodani = p.OpravnePodani.ToString();
					tableItem.npDatumVystaveni = p.DatumVystaveni;
					tableItem.npDatumPrijeti = p.DatumPrijeti;
					tableItem.npStavZpracStavPodani = p.StavZpracovani.StavPodani;
					tableItem.npStavZpracPoznamka = p.StavZpracovani.Poznamka;
					tableItem.npStavZpracCasZmeny = p.StavZpracovani.CasZmeny;

					// LekarVystavil is optional here. The later lists read it without a check.
					if (p.LekarVystavil != null)
					{
						tableItem.npLekarJmeno = p.LekarVystavil.JmenoLekare;
						tableItem.npLekarNazevPzs = p.LekarVystavil.NazevPzs;
					}
					// The ?. yields null when LekarVystavil is missing, so the address block is
					// skipped as well.
					AdresaIcpeType lekarAdresaIcpe = p.LekarVystavil?.AdresaIcpe;
					if (lekarAdresaIcpe != null)
					{
						// Convert.ToInt32 turns a null value into 0. A non-numeric house or postal
						// number throws FormatException and ends the import. The orientation
						// number is kept as text, since it often holds a letter, such as 12a.
						tableItem.npAdresaIcpeCisloOrientacni = lekarAdresaIcpe.CisloOrientacni;
						tableItem.npAdresaIcpeCisloPopisne = Convert.ToInt32(lekarAdresaIcpe.CisloPopisne);
						tableItem.npAdresaIcpeNazevObce = lekarAdresaIcpe.NazevObce;
						tableItem.npAdresaIcpePostovniSmerovaciCislo = Convert.ToInt32(lekarAdresaIcpe.PostovniSmerovaciCislo);
						tableItem.npAdresaIcpeKodStatu = lekarAdresaIcpe.KodStatu;
					}

					if (p.Pojistenka != null)
					{
						tableItem.npPojistenyJmeno = p.Pojistenka.Jmeno;
						tableItem.npPojistenyPrijmeni = p.Pojistenka.Prijmeni;
						
						// Item holds either a birth date or another value. A DateTime goes to
						// npPojistenyDatumNarozeni, and anything else is stored as text in
						// npPojistenyRodneCislo, so one of the two stays unset. Item must not be
						// null.
						if (p.Pojistenka.Item is DateTime)
							tableItem.npPojistenyDatumNarozeni = (DateTime)p.Pojistenka.Item;
						else
							tableItem.npPojistenyRodneCislo = p.Pojistenka.Item.ToString();
					}

					// ItemElementName tells which element p.Item came from. DatumPorodu fills
					// npDatumPorodu, and every other choice fills npDatumOcekavanehoPorodu.
					var pt = p.ItemElementName;
					if (pt.Equals(ItemChoiceType3.DatumPorodu))
					{
						tableItem.npDatumPorodu = p.Item;
												
					}
					else
					{
						tableItem.npDatumOcekavanehoPorodu = p.Item;
					}

					InsertTempTableItemNp(tableItem);
				}
			}

			var phdzds = r.OdpovedData.PodaniPhdzd;
			//vložení tabulky prázdná, není nyní potřeba

			var rpop1 = r.OdpovedData.PodaniRpop1;
			// Rows get npPopis "PodaniRpop1" and npTyp "S", with npDatumOd but no npIdNotifikace.
			// LekarVystavil, OsetrovanaOsoba, StavZpracovani and UdajeOsetrovaniPece must all be
			// present.
			if (rpop1 != null)
			{
				foreach (var rpop in rpop1)
				{
					TempTableItemNp tableItem = new TempTableItemNp();
					
					tableItem.npPopis = "PodaniRpop1";
					tableItem.npTyp = "S";
					tableItem.npDatumVznikuNotifikace = rpop.DatumVystaveni;
					tableItem.npCisloRozhodnuti = rpop.CisloRozhodnuti;
					tableItem.npOpravnePodani = rpop.OpravnePodani.ToString();
					tableItem.npDatumVystaveni = rpop.DatumVystaveni;
					tableItem.npDatumPrijeti = rpop.DatumPrijeti;
					tableItem.npStavZpracStavPodani = rpop.StavZpracovani.StavPodani;
					tableItem.npStavZpracPoznamka = rpop.StavZpracovani.Poznamka;
					tableItem.npStavZpracCasZmeny = rpop.StavZpracovani.CasZmeny;
					tableItem.npLekarJmeno = rpop.LekarVystavil.JmenoLekare;
					tableItem.npLekarNazevPzs = rpop.LekarVystavil.NazevPzs;
					AdresaIcpeType lekarAdresaIcpe = rpop.LekarVystavil.AdresaIcpe;
					if (lekarAdresaIcpe != null)
					{
						tableItem.npAdresaIcpeCisloOrientacni = lekarAdresaIcpe.CisloOrientacni;
						tableItem.npAdresaIcpeCisloPopisne = Convert.ToInt32(lekarAdresaIcpe.CisloPopisne);
						tableItem.npAdresaIcpeNazevObce = lekarAdresaIcpe.NazevObce;
						tableItem.npAdresaIcpePostovniSmerovaciCislo = Convert.ToInt32(lekarAdresaIcpe.PostovniSmerovaciCislo);
						tableItem.npAdresaIcpeKodStatu = lekarAdresaIcpe.KodStatu;
					}
					tableItem.npOsetrOsobaJmeno = rpop.OsetrovanaOsoba.Jmeno;
					tableItem.npOsetrOsobaPrijmeni = rpop.OsetrovanaOsoba.Prijmeni;
					// The cared-for person is split the same way as the insured person above: a
					// DateTime gives the birth date, anything else its text as the personal
					// number.
					if (rpop.OsetrovanaOsoba.Item is DateTime)
						tableItem.npOsetrOsobaDatumNarozeni = (DateTime)rpop.OsetrovanaOsoba.Item;
					else
						tableItem.npOsetrOsobaRodneCislo = rpop.OsetrovanaOsoba.Item.ToString();
					tableItem.npDatumOd = rpop.DatumOd;

					// The three care flags start at "N", and the switch sets at most one of them
					// to "A". Any other ItemElementName leaves all three at "N".
					tableItem.npUdajeOsetrPeceNarizenaKarantena = "N";
					tableItem.npUdajeOsetrPeceNemuzePecovatODite = "N";
					tableItem.npUdajeOsetrPeceOnemocnela = "N";
					switch (rpop.UdajeOsetrovaniPece.ItemElementName)
					{
						case ItemChoiceType2.NarizenaKarantena:
							tableItem.npUdajeOsetrPeceNarizenaKarantena = "A";
							break;
						case ItemChoiceType2.NemuzePecovatODite:
							tableItem.npUdajeOsetrPeceNemuzePecovatODite = "A";
							break;
						case ItemChoiceType2.Onemocnela:
							tableItem.npUdajeOsetrPeceOnemocnela = "A";
							break;
					}

					InsertTempTableItemNp(tableItem);
				}
			}

			var rpop2 = r.OdpovedData.PodaniRpop2;
			// Same mapping as PodaniRpop1, but with npTyp "E", its own npPopis and the end date
			// npDatumDo as well.
			if (rpop2 != null)
			{
				foreach (var rpop in rpop2)
				{
					TempTableItemNp tableItem = new TempTableItemNp();

					tableItem.npPopis = "PodaniRpop2";
					tableItem.npTyp = "E";
					tableItem.npDatumVznikuNotifikace = rpop.DatumVystaveni;
					tableItem.npCisloRozhodnuti = rpop.CisloRozhodnuti;
					tableItem.npOpravnePodani = rpop.OpravnePodani.ToString();
					tableItem.npDatumVystaveni = rpop.DatumVystaveni;
					tableItem.npDatumPrijeti = rpop.DatumPrijeti;
					tableItem.npStavZpracStavPodani = rpop.StavZpracovani.StavPodani;
					tableItem.npStavZpracPoznamka = rpop.StavZpracovani.Poznamka;
					tableItem.npStavZpracCasZmeny = rpop.StavZpracovani.CasZmeny;
					tableItem.npLekarJmeno = rpop.LekarVystavil.JmenoLekare;
					tableItem.npLekarNazevPzs = rpop.LekarVystavil.NazevPzs;
					AdresaIcpeType lekarAdresaIcpe = rpop.LekarVystavil.AdresaIcpe;
					if (lekarAdresaIcpe != null)
					{
						tableItem.npAdresaIcpeCisloOrientacni = lekarAdresaIcpe.CisloOrientacni;
						tableItem.npAdresaIcpeCisloPopisne = Convert.ToInt32(lekarAdresaIcpe.CisloPopisne);
						tableItem.npAdresaIcpeNazevObce = lekarAdresaIcpe.NazevObce;
						tableItem.npAdresaIcpePostovniSmerovaciCislo = Convert.ToInt32(lekarAdresaIcpe.PostovniSmerovaciCislo);
						tableItem.npAdresaIcpeKodStatu = lekarAdresaIcpe.KodStatu;
					}
					tableItem.npOsetrOsobaJmeno = rpop.OsetrovanaOsoba.Jmeno;
					tableItem.npOsetrOsobaPrijmeni = rpop.OsetrovanaOsoba.Prijmeni;
					if (rpop.OsetrovanaOsoba.Item is DateTime)
						tableItem.npOsetrOsobaDatumNarozeni = (DateTime)rpop.OsetrovanaOsoba.Item;
					else
						tableItem.npOsetrOsobaRodneCislo = rpop.OsetrovanaOsoba.Item.ToString();
					tableItem.npDatumOd = rpop.DatumOd;

					tableItem.npDatumDo = rpop.DatumDo;

					tableItem.npUdajeOsetrPeceNarizenaKarantena = "N";
					tableItem.npUdajeOsetrPeceNemuzePecovatODite = "N";
			        tableItem.npUdajeOsetrPeceOnemocnela = "N";
					switch (rpop.UdajeOsetrovaniPece.ItemElementName)
					{
						case ItemChoiceType2.NarizenaKarantena:
							tableItem.npUdajeOsetrPeceNarizenaKarantena = "A";
							break;
						case ItemChoiceType2.NemuzePecovatODite:
							tableItem.npUdajeOsetrPeceNemuzePecovatODite = "A";
							break;
						case ItemChoiceType2.Onemocnela:
							tableItem.npUdajeOsetrPeceOnemocnela = "A";
							break;
					}
					
					InsertTempTableItemNp(tableItem);
				}
			}
			
			var rpdp1 = r.OdpovedData.PodaniRpdp1;
			// Rows get npTyp "S". Besides the care flags, npInkurabilniStav and
			// npNavazujiciRozhodnuti also start at "N".
			if (rpdp1 != null)
			{
				foreach (var rpdp in rpdp1)
				{
					TempTableItemNp tableItem = new TempTableItemNp();

					tableItem.npPopis = "PodaniRpdp1";
					tableItem.npTyp = "S";
					tableItem.npDatumVznikuNotifikace = rpdp.DatumVystaveni;
					tableItem.npCisloRozhodnuti = rpdp.CisloRozhodnuti;
					tableItem.npOpravnePodani = rpdp.OpravnePodani.ToString();
					tableItem.npDatumVystaveni = rpdp.DatumVystaveni;
					tableItem.npDatumPrijeti = rpdp.DatumPrijeti;
					tableItem.npStavZpracStavPodani = rpdp.StavZpracovani.StavPodani;
					tableItem.npStavZpracPoznamka = rpdp.StavZpracovani.Poznamka;
					tableItem.npStavZpracCasZmeny =rpdp.StavZpracovani.CasZmeny;
					tableItem.npLekarJmeno = rpdp.LekarVystavil.JmenoLekare;
					tableItem.npLekarNazevPzs = rpdp.LekarVystavil.NazevPzs;
					AdresaIcpeType lekarAdresaIcpe = rpdp.LekarVystavil.AdresaIcpe;
					if (lekarAdresaIcpe != null)
					{
						tableItem.npAdresaIcpeCisloOrientacni = lekarAdresaIcpe.CisloOrientacni;
						tableItem.npAdresaIcpeCisloPopisne = Convert.ToInt32(lekarAdresaIcpe.CisloPopisne);
						tableItem.npAdresaIcpeNazevObce = lekarAdresaIcpe.NazevObce;
						tableItem.npAdresaIcpePostovniSmerovaciCislo = Convert.ToInt32(lekarAdresaIcpe.PostovniSmerovaciCislo);
						tableItem.npAdresaIcpeKodStatu = lekarAdresaIcpe.KodStatu;
					}
					tableItem.npOsetrOsobaJmeno = rpdp.OsetrovanaOsoba.Jmeno;
					tableItem.npOsetrOsobaPrijmeni = rpdp.OsetrovanaOsoba.Prijmeni;
					if (rpdp.OsetrovanaOsoba.Item is DateTime)
						tableItem.npOsetrOsobaDatumNarozeni = (DateTime)rpdp.OsetrovanaOsoba.Item;
					else
						tableItem.npOsetrOsobaRodneCislo = rpdp.OsetrovanaOsoba.Item.ToString();
					tableItem.npDatumOd = rpdp.DatumOd;

					tableItem.npUdajeOsetrPeceNarizenaKarantena = "N";
					tableItem.npUdajeOsetrPeceNemuzePecovatODite = "N";
					tableItem.npUdajeOsetrPeceOnemocnela = "N";
					tableItem.npInkurabilniStav = "N";
					tableItem.npNavazujiciRozhodnuti = "N";

					// The choice decides how rpdp.Item is read. Hospitalizace casts it to
					// HospitalizaceType and copies its range, and the other two only set their
					// flag to "A". Any other value changes nothing.
					switch (rpdp.ItemElementName)
					{
						case ItemChoiceType1.Hospitalizace:
							HospitalizaceType hospitalizace = (HospitalizaceType)rpdp.Item;
							tableItem.npHospitalizaceDatumOd = hospitalizace.DatumOd;
							tableItem.npHospitalizaceDatumDo = hospitalizace.DatumDo;
							break;
						case ItemChoiceType1.InkurabilniStav:
							tableItem.npInkurabilniStav = "A";
							break;
						case ItemChoiceType1.NavazujiciRozhodnuti:
							tableItem.npNavazujiciRozhodnuti = "A";
							break;
					}

					InsertTempTableItemNp(tableItem);
				}
			}
			
			var rpdp2 = r.OdpovedData.PodaniRpdp2;
			// Rows get npTyp "E" and write npDatumDo but not npDatumOd. With no choice switch, all
			// five flags stay "N".
			if (rpdp2 != null)
			{
				foreach (var rpdp in rpdp2)
				{
					TempTableItemNp tableItem = new TempTableItemNp();

					tableItem.npPopis = "PodaniRpdp2";
					tableItem.npTyp = "E";
					tableItem.npDatumVznikuNotifikace = rpdp.DatumVystaveni;
					tableItem.npCisloRozhodnuti = rpdp.CisloRozhodnuti;
					tableItem.npOpravnePodani = rpdp.OpravnePodani.ToString();
					tableItem.npDatumVystaveni = rpdp.DatumVystaveni;
					tableItem.npDatumPrijeti = rpdp.DatumPrijeti;
					tableItem.npStavZpracStavPodani = rpdp.StavZpracovani.StavPodani;
					tableItem.npStavZpracPoznamka = rpdp.StavZpracovani.Poznamka;
					tableItem.npStavZpracCasZmeny = rpdp.StavZpracovani.CasZmeny;
					tableItem.npLekarJmeno = rpdp.LekarVystavil.JmenoLekare;
					tableItem.npLekarNazevPzs = rpdp.LekarVystavil.NazevPzs;
					AdresaIcpeType lekarAdresaIcpe = rpdp.LekarVystavil.AdresaIcpe;
					if (lekarAdresaIcpe != null)
					{
						tableItem.npAdresaIcpeCisloOrientacni = lekarAdresaIcpe.CisloOrientacni;
						tableItem.npAdresaIcpeCisloPopisne = Convert.ToInt32(lekarAdresaIcpe.CisloPopisne);
						tableItem.npAdresaIcpeNazevObce = lekarAdresaIcpe.NazevObce;
						tableItem.npAdresaIcpePostovniSmerovaciCislo = Convert.ToInt32(lekarAdresaIcpe.PostovniSmerovaciCislo);
						tableItem.npAdresaIcpeKodStatu = lekarAdresaIcpe.KodStatu;
					}
					tableItem.npOsetrOsobaJmeno = rpdp.OsetrovanaOsoba.Jmeno;
					tableItem.npOsetrOsobaPrijmeni = rpdp.OsetrovanaOsoba.Prijmeni;
					if (rpdp.OsetrovanaOsoba.Item is DateTime)
						tableItem.npOsetrOsobaDatumNarozeni = (DateTime)rpdp.OsetrovanaOsoba.Item;
					else
						tableItem.npOsetrOsobaRodneCislo = rpdp.OsetrovanaOsoba.Item.ToString();

					tableItem.npDatumDo = rpdp.DatumDo;

					tableItem.npUdajeOsetrPeceNarizenaKarantena = "N";
					tableItem.npUdajeOsetrPeceNemuzePecovatODite = "N";
					tableItem.npUdajeOsetrPeceOnemocnela = "N";
					tableItem.npInkurabilniStav = "N";
					tableItem.npNavazujiciRozhodnuti = "N";

					InsertTempTableItemNp(tableItem);
				}
			}
			
			var pt_np = r.OdpovedData.PodaniPtNp;
			// Rows get npTyp "E" and carry npDatumKeDni instead of a date range. All five flags
			// stay "N".
			if (pt_np != null)
			{
				foreach (var ptnp in pt_np)
				{
					TempTableItemNp tableItem = new TempTableItemNp();

					tableItem.npPopis = "PodaniPtNp";
					tableItem.npTyp = "E";
					tableItem.npDatumVznikuNotifikace = ptnp.DatumVystaveni;
					tableItem.npCisloRozhodnuti = ptnp.CisloRozhodnuti;
					tableItem.npOpravnePodani = ptnp.OpravnePodani.ToString();
					tableItem.npDatumVystaveni = ptnp.DatumVystaveni;
					tableItem.npDatumPrijeti = ptnp.DatumPrijeti;
					tableItem.npStavZpracStavPodani = ptnp.StavZpracovani.StavPodani;
					tableItem.npStavZpracPoznamka = ptnp.StavZpracovani.Poznamka;
					tableItem.npStavZpracCasZmeny = ptnp.StavZpracovani.CasZmeny;
					tableItem.npLekarJmeno = ptnp.LekarVystavil.JmenoLekare;
					tableItem.npLekarNazevPzs = ptnp.LekarVystavil.NazevPzs;
					AdresaIcpeType lekarAdresaIcpe = ptnp.LekarVystavil.AdresaIcpe;
					if (lekarAdresaIcpe != null)
					{
						tableItem.npAdresaIcpeCisloOrientacni = lekarAdresaIcpe.CisloOrientacni;
						tableItem.npAdresaIcpeCisloPopisne = Convert.ToInt32(lekarAdresaIcpe.CisloPopisne);
						tableItem.npAdresaIcpeNazevObce = lekarAdresaIcpe.NazevObce;
						tableItem.npAdresaIcpePostovniSmerovaciCislo = Convert.ToInt32(lekarAdresaIcpe.PostovniSmerovaciCislo);
						tableItem.npAdresaIcpeKodStatu = lekarAdresaIcpe.KodStatu;
					}
					tableItem.npOsetrOsobaJmeno = ptnp.OsetrovanaOsoba.Jmeno;
					tableItem.npOsetrOsobaPrijmeni = ptnp.OsetrovanaOsoba.Prijmeni;
					if (ptnp.OsetrovanaOsoba.Item is DateTime)
						tableItem.npOsetrOsobaDatumNarozeni = (DateTime)ptnp.OsetrovanaOsoba.Item;
					else
						tableItem.npOsetrOsobaRodneCislo = ptnp.OsetrovanaOsoba.Item.ToString();

					tableItem.npUdajeOsetrPeceNarizenaKarantena = "N";
					tableItem.npUdajeOsetrPeceNemuzePecovatODite = "N";
					tableItem.npUdajeOsetrPeceOnemocnela = "N";
					tableItem.npInkurabilniStav = "N";
					tableItem.npNavazujiciRozhodnuti = "N";

					tableItem.npDatumKeDni = ptnp.DatumKeDni;

					InsertTempTableItemNp(tableItem);

				}
			}

			// These entries use DatumPapirovehoPodani for both dates and set no npOpravnePodani,
			// npDatumPrijeti or processing state. They are stored with npPopis "PodaniHolNp" and
			// npTyp "C", the same tags as PodaniHolNp rows.
			var pripadrpdp = r.OdpovedData.PripadRpdp;
			if (pripadrpdp != null)
			{
				foreach (var holnp in pripadrpdp)
				{
					TempTableItemNp tableItem = new TempTableItemNp();

					tableItem.npPopis = "PodaniHolNp";
					tableItem.npTyp = "C";
					tableItem.npDatumVznikuNotifikace = holnp.DatumPapirovehoPodani;
					tableItem.npCisloRozhodnuti = holnp.CisloRozhodnuti;
					tableItem.npDatumVystaveni = holnp.DatumPapirovehoPodani;
					tableItem.npLekarJmeno = holnp.LekarVystavil.JmenoLekare;
					tableItem.npLekarNazevPzs = holnp.LekarVystavil.NazevPzs;
					AdresaIcpeType lekarAdresaIcpe = holnp.LekarVystavil.AdresaIcpe;
					if (lekarAdresaIcpe != null)
					{
						tableItem.npAdresaIcpeCisloOrientacni = lekarAdresaIcpe.CisloOrientacni;
						tableItem.npAdresaIcpeCisloPopisne = Convert.ToInt32(lekarAdresaIcpe.CisloPopisne);
						tableItem.npAdresaIcpeNazevObce = lekarAdresaIcpe.NazevObce;
						tableItem.npAdresaIcpePostovniSmerovaciCislo = Convert.ToInt32(lekarAdresaIcpe.PostovniSmerovaciCislo);
						tableItem.npAdresaIcpeKodStatu = lekarAdresaIcpe.KodStatu;
					}
					tableItem.npUdajeOsetrPeceNarizenaKarantena = "N";
					tableItem.npUdajeOsetrPeceNemuzePecovatODite = "N";
					tableItem.npUdajeOsetrPeceOnemocnela = "N";
					tableItem.npInkurabilniStav = "N";
					tableItem.npNavazujiciRozhodnuti = "N";
					tableItem.npOsetrOsobaJmeno = holnp.OsetrovanaOsoba.Jmeno;
					tableItem.npOsetrOsobaPrijmeni = holnp.OsetrovanaOsoba.Prijmeni;
					if (holnp.OsetrovanaOsoba.Item is DateTime)
						tableItem.npOsetrOsobaDatumNarozeni = (DateTime)holnp.OsetrovanaOsoba.Item;
					else
						tableItem.npOsetrOsobaRodneCislo = holnp.OsetrovanaOsoba.Item.ToString();
					tableItem.npDatumOd = holnp.DatumOd;

					// The Specified flags follow the XmlSerializer pattern for optional value
					// elements. When a flag is false, the column keeps the item's default.
					if (holnp.TrvaniKeDniSpecified)
						tableItem.npDatumKeDni = holnp.TrvaniKeDni;

					if (holnp.DatumDoSpecified)
						tableItem.npDatumDo = holnp.DatumDo;

					// Each stay overwrites the previous one, so only the last in the list is kept,
					// and an empty list leaves both columns unset. Hospitalizace must not be null.
					foreach (var hospitalizace in holnp.Hospitalizace)
					{
						tableItem.npHospitalizaceDatumOd = hospitalizace.DatumOd;
						tableItem.npHospitalizaceDatumDo = hospitalizace.DatumDo;
					}

					// npStavPripadu is filled only by the two Pripad lists.
					tableItem.npStavPripadu = holnp.StavPripadu;
					InsertTempTableItemNp(tableItem);
				}
			}

			var podaniholnp = r.OdpovedData.PodaniHolNp;
			// Rows get npTyp "C". They carry the insured person from Pojistenec, an optional
			// changed hospital range and an optional handover of care.
			if (podaniholnp != null)
			{
				foreach (var holnp in podaniholnp)
				{
					TempTableItemNp tableItem = new TempTableItemNp();
					
					tableItem.npPopis = "PodaniHolNp";
					tableItem.npTyp = "C";
					tableItem.npDatumVznikuNotifikace = holnp.DatumVystaveni;
					tableItem.npCisloRozhodnuti = holnp.CisloRozhodnuti;
					tableItem.npOpravnePodani = holnp.OpravnePodani.ToString();
					tableItem.npDatumVystaveni = holnp.DatumVystaveni;
					tableItem.npDatumPrijeti = holnp.DatumPrijeti;
					tableItem.npStavZpracStavPodani = holnp.StavZpracovani.StavPodani;
					tableItem.npStavZpracPoznamka = holnp.StavZpracovani.Poznamka;
					tableItem.npStavZpracCasZmeny = holnp.StavZpracovani.CasZmeny;
					tableItem.npLekarJmeno = holnp.LekarVystavil.JmenoLekare;
					tableItem.npLekarNazevPzs = holnp.LekarVystavil.NazevPzs;
					AdresaIcpeType lekarAdresaIcpe = holnp.LekarVystavil.AdresaIcpe;
					if (lekarAdresaIcpe != null)
					{
						tableItem.npAdresaIcpeCisloOrientacni = lekarAdresaIcpe.CisloOrientacni;
						tableItem.npAdresaIcpeCisloPopisne = Convert.ToInt32(lekarAdresaIcpe.CisloPopisne);
						tableItem.npAdresaIcpeNazevObce = lekarAdresaIcpe.NazevObce;
						tableItem.npAdresaIcpePostovniSmerovaciCislo = Convert.ToInt32(lekarAdresaIcpe.PostovniSmerovaciCislo);
						tableItem.npAdresaIcpeKodStatu = lekarAdresaIcpe.KodStatu;
					}
					tableItem.npUdajeOsetrPeceNarizenaKarantena = "N";
					tableItem.npUdajeOsetrPeceNemuzePecovatODite = "N"; 
					tableItem.npUdajeOsetrPeceOnemocnela = "N";
					tableItem.npInkurabilniStav = "N";
					tableItem.npNavazujiciRozhodnuti = "N";
					tableItem.npPojistenyJmeno = holnp.Pojistenec.Jmeno;
					tableItem.npPojistenyPrijmeni = holnp.Pojistenec.Prijmeni;
					if (holnp.Pojistenec.Item is DateTime)
						tableItem.npPojistenyDatumNarozeni = (DateTime)holnp.Pojistenec.Item;
					else
						tableItem.npPojistenyRodneCislo = holnp.Pojistenec.Item.ToString();

					ZmenaHospitalizaceType zmenaHospitalizace = holnp.ZmenaHospitalizace;
					if (zmenaHospitalizace != null)
					{
						tableItem.npHospitalizaceZmenaOd = zmenaHospitalizace.HospitalizaceOd;
						tableItem.npHospitalizaceZmenaDo = zmenaHospitalizace.HospitalizaceDo;
					}

					// PrevzetiDoPece is stored as text. When LekarPredal exists, its name and
					// provider replace the LekarVystavil values set above, but the address fields
					// are replaced only if it has an AdresaIcpe. That is the one place
					// npAdresaIcpeUlice gets a value. Without that address, the row pairs
					// LekarPredal's name with LekarVystavil's address.
					PrevzetiDoPeceNahledType prevzetiDoPece = holnp.PrevzetiDoPece;
					if (prevzetiDoPece != null)
					{
						tableItem.npPrevzetiDoPecePrevzetiDoPece = prevzetiDoPece.PrevzetiDoPece.ToString();
						tableItem.npPrevzetiDoPeceDatumZmeny = holnp.PrevzetiDoPece.DatumZmeny;

						if (prevzetiDoPece.LekarPredal != null)
						{
							tableItem.npLekarJmeno = prevzetiDoPece.LekarPredal.JmenoLekare;
							tableItem.npLekarNazevPzs = prevzetiDoPece.LekarPredal.NazevPzs;
							AdresaIcpeType lekarPredalAdresaIcpe = prevzetiDoPece.LekarPredal.AdresaIcpe;
							if (lekarPredalAdresaIcpe != null)
							{
								tableItem.npAdresaIcpeCisloOrientacni = lekarPredalAdresaIcpe.CisloOrientacni;
								tableItem.npAdresaIcpeCisloPopisne = Convert.ToInt32(lekarPredalAdresaIcpe.CisloPopisne);
								tableItem.npAdresaIcpeNazevObce = lekarPredalAdresaIcpe.NazevObce;
								tableItem.npAdresaIcpePostovniSmerovaciCislo = Convert.ToInt32(lekarPredalAdresaIcpe.PostovniSmerovaciCislo);
								tableItem.npAdresaIcpeUlice = lekarPredalAdresaIcpe.Ulice;
								tableItem.npAdresaIcpeKodStatu = lekarPredalAdresaIcpe.KodStatu;
							}
						}
					}

					InsertTempTableItemNp(tableItem);
				}
			}

			// Same mapping as PripadRpdp, with the same npPopis and npTyp, plus the care-flag
			// switch over UdajeOsetrovaniPece, which must be present.
			var pripadrpop = r.OdpovedData.PripadRpop;
			if (pripadrpop != null)
			{
				foreach (var holnp in pripadrpop)
				{
					TempTableItemNp tableItem = new TempTableItemNp();

					tableItem.npPopis = "PodaniHolNp";
					tableItem.npTyp = "C";
					tableItem.npDatumVznikuNotifikace = holnp.DatumPapirovehoPodani;
					tableItem.npCisloRozhodnuti = holnp.CisloRozhodnuti;
					tableItem.npDatumVystaveni = holnp.DatumPapirovehoPodani;
					tableItem.npLekarJmeno = holnp.LekarVystavil.JmenoLekare;
					tableItem.npLekarNazevPzs = holnp.LekarVystavil.NazevPzs;
					AdresaIcpeType lekarAdresaIcpe = holnp.LekarVystavil.AdresaIcpe;
					if (lekarAdresaIcpe != null)
					{
						tableItem.npAdresaIcpeCisloOrientacni = lekarAdresaIcpe.CisloOrientacni;
						tableItem.npAdresaIcpeCisloPopisne = Convert.ToInt32(lekarAdresaIcpe.CisloPopisne);
						tableItem.npAdresaIcpeNazevObce = lekarAdresaIcpe.NazevObce;
						tableItem.npAdresaIcpePostovniSmerovaciCislo = Convert.ToInt32(lekarAdresaIcpe.PostovniSmerovaciCislo);
						tableItem.npAdresaIcpeKodStatu = lekarAdresaIcpe.KodStatu;
					}
					tableItem.npUdajeOsetrPeceNarizenaKarantena = "N";
					tableItem.npUdajeOsetrPeceNemuzePecovatODite = "N";
					tableItem.npUdajeOsetrPeceOnemocnela = "N";
					tableItem.npInkurabilniStav = "N";
					tableItem.npNavazujiciRozhodnuti = "N";
					tableItem.npOsetrOsobaJmeno = holnp.OsetrovanaOsoba.Jmeno;
					tableItem.npOsetrOsobaPrijmeni = holnp.OsetrovanaOsoba.Prijmeni;
					if (holnp.OsetrovanaOsoba.Item is DateTime)
						tableItem.npOsetrOsobaDatumNarozeni = (DateTime)holnp.OsetrovanaOsoba.Item;
					else
						tableItem.npOsetrOsobaRodneCislo = holnp.OsetrovanaOsoba.Item.ToString();
					tableItem.npDatumOd = holnp.DatumOd;

					if (holnp.TrvaniKeDniSpecified)
						tableItem.npDatumKeDni = holnp.TrvaniKeDni;

					if (holnp.DatumDoSpecified)
						tableItem.npDatumDo = holnp.DatumDo;

					foreach (var hospitalizace in holnp.Hospitalizace)
					{
						tableItem.npHospitalizaceDatumOd = hospitalizace.DatumOd;
						tableItem.npHospitalizaceDatumDo = hospitalizace.DatumDo;
					}
					switch (holnp.UdajeOsetrovaniPece.ItemElementName)
					{
						case ItemChoiceType2.NarizenaKarantena:
							tableItem.npUdajeOsetrPeceNarizenaKarantena = "A";
							break;
						case ItemChoiceType2.NemuzePecovatODite:
							tableItem.npUdajeOsetrPeceNemuzePecovatODite = "A";
							break;
						case ItemChoiceType2.Onemocnela:
							tableItem.npUdajeOsetrPeceOnemocnela = "A";
							break;
					}
					InsertTempTableItemNp(tableItem);
				}
			}
		}
		
		/// <summary>
		/// Inserts into sszDPNLog, whatever the submission type, from ten item properties with bare
		/// names such as Datum and VS. Columns not listed get the table defaults. The OUTPUT clause
		/// returns the new dpnId, which is written to item.Id, and the same instance is returned.
		/// On any failure it traces and returns null.
		/// </summary>
		public static DbLogItemDpn InsertLogItemDnp(DbLogItemDpn item)
		{
			try
			{
				int id;
				
				using (var connection = new SqlConnection(ConnectionString))
				{
					connection.Open();
					string sql = @"INSERT INTO [sszDPNLog] ([dpnDatum],[dpnJeChyba],[dpnVS],[dpnCert1],[dpnCert2],[dpnCert3],[dpnPozDatumOd],[dpnPozDatumDo],[dpnTyp],[dpnOdpXML1])
									OUTPUT  inserted.dpnId 
									VALUES (@Datum,@JeChyba,@VS,@Cert1,@Cert2,@Cert3,@PozDatumOd,@PozDatumDo,@Typ,@OdpXML1)";

					// QuerySingle expects exactly the one row produced by OUTPUT for the single
					// inserted record.
					id = connection.QuerySingle<int>(sql, item);
					connection.Close();
					item.Id = id;
					return item;
				}
			}
			catch (Exception e)
			{
				Trace.TraceError("InsertLogItemDnp() Error while calling DB: " + e);
				return null;
			}
		}
		
		/// <summary>
		/// Same flow for sszNPLog, but parameters carry the np prefix, so the item's type must
		/// expose npDatum, npJeChyba, npVS and the like for Dapper to bind them. There is no
		/// OdpXML1 column here. The new npId goes to item.Id, and null is returned after tracing on
		/// failure.
		/// </summary>
		public static DbLogItemNp InsertLogItemNp(DbLogItemNp item)
		{
			try
			{
				int id;
				
				using (var connection = new SqlConnection(ConnectionString))
				{
					connection.Open();
					string sql = @"INSERT INTO [sszNPLog] ([npDatum],[npJeChyba],[npVS],[npCert1],[npCert2],[npCert3],[npPozDatumOd],[npPozDatumDo],[npTyp])
									OUTPUT  inserted.npId 
									VALUES (@npDatum,@npJeChyba,@npVS,@npCert1,@npCert2,@npCert3,@npPozDatumOd,@npPozDatumDo,@npTyp)";

					id = connection.QuerySingle<int>(sql, item);
					connection.Close();
					item.Id = id;
					return item;
				}
			}
			catch (Exception e)
			{
				Trace.TraceError("InsertLogItemDnp() Error while calling DB: " + e);
				return null;
			}
		}

		public static TempTableItemDpn InsertTempTableItemDpn(TempTableItemDpn item)
		{
			// The activity code is cut to its first character before the insert, so "AB" becomes
			// "A". This changes the caller's item.
			if (item.dpnDruhCinn != null && item.dpnDruhCinn.Length > 1)
			{
				item.dpnDruhCinn = item.dpnDruhCinn.Substring(0, 1);
			}
			try
			{
				using (var connection = new SqlConnection(ConnectionString))
				{
					connection.Open();
					string sql = @"INSERT INTO [sszDPNTmp] ( dpnTyp,dpnIdNotifikace,dpnCisloRozhodnuti,dpnDatumVznikuNotifikace,dpnIdPripadu,
								dpnNeschopenOd,dpnNeschopenDo, dpnZamJmeno,dpnZamPrijmeni,dpnZamNarozeni,dpnZamRC, dpnPracUraz,dpnPracUrazOsobou,dpnDrogy,
								dpnLekarNazev,dpnLekarJmeno,dpnLekarAdresa,dpnVychazky, dpnVystaveno,dpnZamAdresa, dpnZmena,dpnPoznamka,dpnDruhCinn )
								OUTPUT  inserted.dpnId 
								VALUES (@dpnTyp,@dpnIdNotifikace,@dpnCisloRozhodnuti,@dpnDatumVznikuNotifikace,@dpnIdPripadu,
								@dpnNeschopenOd,@dpnNeschopenDo, @dpnZamJmeno,@dpnZamPrijmeni,@dpnZamNarozeni,@dpnZamRC, @dpnPracUraz,@dpnPracUrazOsobou,@dpnDrogy, 
								@dpnLekarNazev,@dpnLekarJmeno,@dpnLekarAdresa,@dpnVychazky, @dpnVystaveno,@dpnZamAdresa, @dpnZmena,@dpnPoznamka,@dpnDruhCinn )";
					// The generated dpnId is written back onto the same item.
					item.dpnId = connection.QuerySingle<int>(sql, item);
					connection.Close();
					return item;
				}
			}
			catch (Exception e)
			{
				Trace.TraceError("InsertTempTableItemDpn() Error while calling DB: " + e);
				// Unlike the log methods, a failure rethrows as a new Exception holding a Czech
				// message and the original text. An import therefore stops at the first row that
				// cannot be stored.
				throw new Exception("Selhalo uložení notifikace DPN do databáze.\n" + e);
			}
		}
		
		public static TempTableItemNp InsertTempTableItemNp(TempTableItemNp item)
		{
			try
			{
				using (var connection = new SqlConnection(ConnectionString))
				{
					connection.Open();
					string sql = @"INSERT INTO [dbo].[sszNPTmp]
						   ([npPopis]
						   ,[npTyp]
						   ,[npIdNotifikace]
						   ,[npCisloRozhodnuti]
						   ,[npDatumVznikuNotifikace]
						   ,[npDatumVystaveni]
						   ,[npDatumPrijeti]
						   ,[npDatumKeDni]
						   ,[npDatumOd]
						   ,[npDatumDo]
						   ,[npDatumPorodu]
						   ,[npDatumOcekavanehoPorodu]
						   ,[npZamJmeno]
						   ,[npZamPrijmeni]
						   ,[npZamDatumNarozeni]
						   ,[npZamRodneCislo]
						   ,[npLekarNazevPzs]
						   ,[npLekarJmeno]
						   ,[npLekarAdresa]
						   ,[npAdresaIcpeUlice]
						   ,[npAdresaIcpeCisloPopisne]
						   ,[npAdresaIcpeCisloOrientacni]
						   ,[npAdresaIcpeNazevObce]
						   ,[npAdresaIcpePostovniSmerovaciCislo]
						   ,[npAdresaIcpeKodStatu]
						   ,[npOpravnePodani]
						   ,[npStavZpracStavPodani]
						   ,[npStavZpracPoznamka]
						   ,[npStavZpracCasZmeny]
						   ,[npOsetrOsobaJmeno]
						   ,[npOsetrOsobaPrijmeni]
						   ,[npOsetrOsobaDatumNarozeni]
						   ,[npOsetrOsobaRodneCislo]
						   ,[npUdajeOsetrPeceOnemocnela]
						   ,[npUdajeOsetrPeceNarizenaKarantena]
						   ,[npUdajeOsetrPeceNemuzePecovatODite]
						   ,[npInkurabilniStav]
						   ,[npNavazujiciRozhodnuti]
						   ,[npPojistenyJmeno]
						   ,[npPojistenyPrijmeni]
						   ,[npPojistenyDatumNarozeni]
						   ,[npPojistenyRodneCislo]
						   ,[npPrevzetiDoPecePrevzetiDoPece]
						   ,[npPrevzetiDoPeceDatumZmeny]
						   ,[npPrevzetiDoPeceLekarPredal]
						   ,[npDiteJmeno]
						   ,[npDitePrijmeni]
						   ,[npDiteDatumNarozeni]
						   ,[npDiteRodneCislo]
						   ,[npHospitalizaceZmenaOd]
						   ,[npHospitalizaceZmenaDo]
						   ,[npHospitalizaceDatumOd]
						   ,[npHospitalizaceDatumDo]
						   ,[npHospitalizaceDiteDatumOd]
						   ,[npHospitalizaceDiteDatumDo]
						   ,[npStavPripadu])
					 OUTPUT INSERTED.npId
					 VALUES
						   (@npPopis
						   ,@npTyp
						   ,@npIdNotifikace
						   ,@npCisloRozhodnuti
						   ,@npDatumVznikuNotifikace
						   ,@npDatumVystaveni
						   ,@npDatumPrijeti
						   ,@npDatumKeDni
						   ,@npDatumOd
						   ,@npDatumDo
						   ,@npDatumPorodu
						   ,@npDatumOcekavanehoPorodu
						   ,@npZamJmeno
						   ,@npZamPrijmeni
						   ,@npZamDatumNarozeni
						   ,@npZamRodneCislo
						   ,@npLekarNazevPzs
						   ,@npLekarJmeno
						   ,@npLekarAdresa
						   ,@npAdresaIcpeUlice
						   ,@npAdresaIcpeCisloPopisne
						   ,@npAdresaIcpeCisloOrientacni
						   ,@npAdresaIcpeNazevObce
						   ,@npAdresaIcpePostovniSmerovaciCislo
						   ,@npAdresaIcpeKodStatu
						   ,@npOpravnePodani
						   ,@npStavZpracStavPodani
						   ,@npStavZpracPoznamka
						   ,@npStavZpracCasZmeny
						   ,@npOsetrOsobaJmeno
						   ,@npOsetrOsobaPrijmeni
						   ,@npOsetrOsobaDatumNarozeni
						   ,@npOsetrOsobaRodneCislo
						   ,@npUdajeOsetrPeceOnemocnela
						   ,@npUdajeOsetrPeceNarizenaKarantena
						   ,@npUdajeOsetrPeceNemuzePecovatODite
						   ,@npInkurabilniStav
						   ,@npNavazujiciRozhodnuti
						   ,@npPojistenyJmeno
						   ,@npPojistenyPrijmeni
						   ,@npPojistenyDatumNarozeni
						   ,@npPojistenyRodneCislo
						   ,@npPrevzetiDoPecePrevzetiDoPece
						   ,@npPrevzetiDoPeceDatumZmeny
						   ,@npPrevzetiDoPeceLekarPredal
						   ,@npDiteJmeno
						   ,@npDitePrijmeni
						   ,@npDiteDatumNarozeni
						   ,@npDiteRodneCislo
						   ,@npHospitalizaceZmenaOd
						   ,@npHospitalizaceZmenaDo
						   ,@npHospitalizaceDatumOd
						   ,@npHospitalizaceDatumDo
						   ,@npHospitalizaceDiteDatumOd
						   ,@npHospitalizaceDiteDatumDo
						   ,@npStavPripadu)";
					// The generated npId is written back onto the item before it is returned.
					item.npId = connection.QuerySingle<int>(sql, item);
					connection.Close();
					return item;
				}
			}
			catch (Exception e)
			{
				Trace.TraceError("InsertTempTableItemNp() Error while calling DB: " + e);
				throw new Exception("Selhalo uložení notifikace NP do databáze.\n" + e);
			}
		}

		/// <summary>
		/// Writes the progress columns of an existing log row, chosen by item.Id, using the active
		/// prefix. VS, Cert1 to Cert3, Datum, PozDatumOd, PozDatumDo, Typ and Who are not touched.
		/// Every listed column is overwritten, so a null property clears the stored value. Returns
		/// true even when no row has that Id, since the affected count is ignored, and false only
		/// when the call throws.
		/// </summary>
		public static bool UpdateLogItem(IDbLogItem item)
		{
			string logTableName = GetLogTableName();
			string fieldPrefix = GetLogFieldPrefix();

			try
			{
				using (var connection = new SqlConnection(ConnectionString))
				{
					connection.Open();
					string sql = $@"UPDATE [{logTableName}]
							   SET 
								  [{fieldPrefix}DatHotovo] = @DatHotovo
								  ,[{fieldPrefix}PozXML] = @PozXML
								  ,[{fieldPrefix}PozXML0] = @PozXML0
								  ,[{fieldPrefix}VrepID] = @VrepID
								  ,[{fieldPrefix}CsszID] = @CsszID
								  ,[{fieldPrefix}OdpXML] = @OdpXML
								  ,[{fieldPrefix}OdpXML0] = @OdpXML0
								  ,[{fieldPrefix}OdpXML1] = @OdpXML1
								  ,[{fieldPrefix}ZrusDatum] = @ZrusDatum
								  ,[{fieldPrefix}ZrusXML] = @ZrusXML
								  ,[{fieldPrefix}ZrusXML0] = @ZrusXML0
								  ,[{fieldPrefix}JeChyba] = @JeChyba
								  ,[{fieldPrefix}ChybaPopis] = @ChybaPopis
								  ,[{fieldPrefix}Stav] = @Stav
							 WHERE [{fieldPrefix}Id]= @Id";
					// Dapper binds the parameters from the properties of the item's runtime type,
					// so that type must expose all fifteen bare names used here.
					connection.Execute(sql, item);
					connection.Close();
				}
				return true;
			}
			catch (Exception e)
			{
				Trace.TraceError("UpdateLogItem() Error while calling DB: " + e);
				return false;
			}
		}
	}
}
