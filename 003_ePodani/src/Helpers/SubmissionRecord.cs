/*
 * Submission record that XmlSerializer persists as index.xml. It needs the public parameterless
 * constructor and settable properties. Status starts at the enum's default value until SetStatus
 * changes it.
 */
using ePodani.Settings;
using System;

namespace ePodani.Helpers
{
    public class SubmissionRecord
    {
        public SubmissionRecord()
        {

        }

        public SubmissionRecord(AckInfo record, string channelDisplayName)
        {
            ID = record.ID;
            Class = record.Class;
            VS = record.VS;
            // DateCreated is the sort key in LoadSubmissions. Both dates come from separate
            // DateTime.Now calls.
            DateCreated = DateTime.Now;
            DateLastChanged = DateTime.Now;
            InternalID = record.internalID;
            ChannelDisplayName = channelDisplayName;
        }

        public string ID { get; set; }

        public string Class { get; set; }

        public string InternalID { get; set; }

        public string VS { get; set; }

        public DateTime DateCreated { get; set; }

        public string ChannelDisplayName { get; set; }

        public SubmissionStatus Status { get; set; }

        public DateTime DateLastChanged { get; set; }


    }
}
