/*
 * Acknowledgement data held in public fields. SubmissionRecord's constructor copies ID, Class, VS
 * and internalID from it.
 */
using System;

namespace ePodani.Settings
{
    [Serializable]
    public class AckInfo
    {
        public string Class;
        public string errCode;
        public string errTxt;
        public string function;
        public string ID;
        public string internalID;
        public string qualifier;
        public string sigDate;
        public string sigTime;
        public bool sigValid;
        public string status;
        public string VS;
    }
}
