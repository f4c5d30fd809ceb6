/*
 * Represents one row of the eiEmails table, which Dapper reads and writes by matching column names
 * to these properties.
 */
using System;

namespace ObteNo
{
    public class TableEmailsItem
    {
        public int emId { get; set; }
        public DateTime? emCreateDate { get; set; }
        public string emCreateUser { get; set; }

        public DateTime? emSendDate { get; set; }
        public string emEmailFrom { get; set; }
        public string emEmailFromName { get; set; }
        public string emEmailTo { get; set; }
        public string emEmailSubject { get; set; }
        public string emEmailText { get; set; }
        /// <summary>
        /// Holds semicolon-separated attachment paths. Null or empty means no attachments.
        /// </summary>
        public string emEmailFiles { get; set; }

        public bool? emIsError { get; set; }
        public string emErrorDesc { get; set; }
    }
}
