/*
 * Reads one email row by id from the eiEmails table and writes back its send result, using Dapper
 * over a new SqlConnection for each call. Both methods read the static ConnectionString, so it
 * must be set before either is called. Failures are logged through Trace and reported as null or
 * false rather than thrown.
 */
using System;
using System.Diagnostics;
using Dapper;
using System.Data.SqlClient;

namespace ObteNo
{
    public class Database
    {
        public static string ConnectionString;

        public static TableEmailsItem GetItem(int id)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(ConnectionString))
                {
                    connection.Open();
                    string req = @"SELECT *
                                FROM [eiEmails]
                                WHERE [emId] = @id";

                    // Dapper maps columns onto TableEmailsItem properties by name. No matching row
                    // gives null, the same result a failed call gives.
                    return connection.QueryFirstOrDefault<TableEmailsItem>(req, new { id });
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("GetItem() Error while calling DB: " + ex);
                return null;
            }
        }

        public static bool UpdateItem(TableEmailsItem item)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(ConnectionString))
                {
                    connection.Open();
                    string sql = @"UPDATE eiEmails
                                SET
                                 [emSendDate] = @emSendDate,
                                 [emIsError] = @emIsError,
                                 [emErrorDesc] = @emErrorDesc
                                WHERE emId = @emId";

                    // Only the send date and the two error columns are written. Dapper binds each
                    // @name to the item property of that name.
                    connection.Execute(sql, item);
                    connection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("UpdateItem() Error while calling DB: " + ex);
                return false;
            }
        }
    }
}
