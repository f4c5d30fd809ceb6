// Stands in for the ČSSZ e-Podání (VREP) gateway: its submission service. Submit opens the GovTalk
// message with the "ČSSZ" key and reads VS, period and certificate from the request; Poll builds the
// reply from the data file (the notifications of that VS dated in the period), gzipped and encrypted
// to the request's certificate; Delete completes the transaction.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text;
using System.Xml;
using ePodani.Submissions.WS;

namespace Vrep
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    class SubmissionService : ISubmissionService
    {
        class Transaction
        {
            public string Class, InternalID, VS, Error;
            public DateTime From, To;
            public X509Certificate2 Recipient;
        }

        readonly X509Certificate2 _csszCertificate;
        readonly string _dataFile;
        readonly Dictionary<string, Transaction> _transactions = new Dictionary<string, Transaction>();
        int _lastInternalID;

        public SubmissionService(X509Certificate2 csszCertificate, string dataFile)
        {
            _csszCertificate = csszCertificate;
            _dataFile = dataFile;
        }

        public PollResponse Submit(BodyPart body)
        {
            XmlElement message = body?.Body;
            string cls = message?.SelectSingleNode("//*[local-name()='MessageDetails']/*[local-name()='Class']")?.InnerText;
            string vs = message?.SelectSingleNode("//*[local-name()='Keys']/*[local-name()='Key'][@Type='VS']")?.InnerText;
            // Only the classes CSSZ_DZDPN and CSSZ_NP are answered, and any other class gets a
            // fault, whereas the ČSSZ gateway takes many more submission classes.
            if (cls != "CSSZ_DZDPN" && cls != "CSSZ_NP") throw Fault("Neznámá třída podání: " + cls);
            if (string.IsNullOrEmpty(vs)) throw Fault("Podání nemá klíč VS.");

            var tx = new Transaction { Class = cls, InternalID = (++_lastInternalID).ToString() };
            try
            {
                var cms = new EnvelopedCms();
                cms.Decode(Convert.FromBase64String(message.SelectSingleNode("//*[local-name()='Message']/*[local-name()='Body']/*[local-name()='Data']").InnerText));
                cms.Decrypt(new X509Certificate2Collection(_csszCertificate));
                var request = new XmlDocument();
                request.Load(new GZipStream(new MemoryStream(cms.ContentInfo.Content), CompressionMode.Decompress));
                tx.VS = Field(request, "VS");
                tx.From = XmlConvert.ToDateTime(Field(request, "ObdobiOd"), XmlDateTimeSerializationMode.Unspecified);
                tx.To = XmlConvert.ToDateTime(Field(request, "ObdobiDo"), XmlDateTimeSerializationMode.Unspecified);
                tx.Recipient = new X509Certificate2(Convert.FromBase64String(Field(request, "Certifikat")));
                if (tx.From > tx.To) tx.Error = "Začátek období leží po jeho konci.";
            }
            catch (Exception e)
            {
                tx.Error = "Podání nelze přečíst: " + e.Message;
            }
            var id = Guid.NewGuid().ToString();
            _transactions[id] = tx;
            Console.WriteLine("submit " + id + " " + cls + " VS " + vs + (tx.Error == null ? "" : ": " + tx.Error));
            return Response(id, tx, "submit", "acknowledgement", "");
        }

        public PollResponse Poll(string correlationID, string className)
        {
            var tx = Find(correlationID);
            Console.WriteLine("poll " + correlationID);
            if (tx.Error != null)
                return Response(correlationID, tx, "poll", "response", "<ProcessingResult><errMsg>" + SecurityElement.Escape(tx.Error) + "</errMsg></ProcessingResult>");

            var gzipped = new MemoryStream();
            using (var gzip = new GZipStream(gzipped, CompressionMode.Compress))
            {
                var reply = Encoding.UTF8.GetBytes(Reply(tx));
                gzip.Write(reply, 0, reply.Length);
            }
            var cms = new EnvelopedCms(new ContentInfo(gzipped.ToArray()));
            cms.Encrypt(new CmsRecipient(tx.Recipient));
            return Response(correlationID, tx, "poll", "response", "<ProcessingResponse><Data encryptionAlgorithm=\"CMS\" compression=\"gzip\" contentEncoding=\"base64\">"
                + Convert.ToBase64String(cms.Encode()) + "</Data></ProcessingResponse>");
        }

        public PollResponse Delete(string correlationID, string className)
        {
            var tx = Find(correlationID);
            _transactions.Remove(correlationID);
            Console.WriteLine("delete " + correlationID);
            return Response(correlationID, tx, "delete", "response", "");
        }

        /// <summary>
        /// The reply XML: its root for the transaction's class, holding a copy of every notification
        /// (the element inside each Dpn or Np wrapper of the data file) whose VS and Datum fit the request.
        /// </summary>
        string Reply(Transaction tx)
        {
            var reply = new XmlDocument();
            bool dpn = tx.Class == "CSSZ_DZDPN";
            if (dpn)
                reply.LoadXml("<DZDPNOdpoved xmlns=\"http://schemas.cssz.cz/nem/DZDPN20-V2\" verze=\"2.0\"><Zamestnavatel><VS>" + SecurityElement.Escape(tx.VS) + "</VS></Zamestnavatel>"
                    + "<IntervalNotifikaci><DatumOd>" + tx.From.ToString("yyyy-MM-dd") + "</DatumOd><DatumDo>" + tx.To.ToString("yyyy-MM-dd") + "</DatumDo></IntervalNotifikaci><Notifikace/></DZDPNOdpoved>");
            else
                reply.LoadXml("<DznpOdpoved xmlns=\"urn:cz:isvs:jalsaren:schemas:IkreNpMessages:v1\"><VratDzNpZaObdobiOdpoved><OdpovedData/></VratDzNpZaObdobiOdpoved></DznpOdpoved>");
            var notifications = reply.GetElementsByTagName(dpn ? "Notifikace" : "OdpovedData")[0];

            var data = new XmlDocument();
            data.Load(_dataFile);
            foreach (XmlElement wrapper in data.DocumentElement.SelectNodes(dpn ? "Dpn" : "Np"))
            {
                var date = XmlConvert.ToDateTime(wrapper.GetAttribute("Datum"), XmlDateTimeSerializationMode.Unspecified);
                if (wrapper.GetAttribute("VS") != tx.VS || date < tx.From || date > tx.To) continue;
                foreach (XmlNode notification in wrapper.SelectNodes("*"))
                    notifications.AppendChild(reply.ImportNode(notification, true));
            }
            return reply.OuterXml;
        }

        static string Field(XmlDocument request, string name)
        {
            var node = request.DocumentElement.SelectSingleNode("*[local-name()='" + name + "']");
            if (node == null) throw new FormatException("chybí " + name);
            return node.InnerText.Trim();
        }

        Transaction Find(string correlationID)
        {
            Transaction tx;
            if (correlationID == null || !_transactions.TryGetValue(correlationID, out tx))
                throw Fault("Neznámé CorrelationID: " + correlationID);
            return tx;
        }

        static FaultException<GGErrorException> Fault(string text)
        {
            Console.WriteLine("fault: " + text);
            return new FaultException<GGErrorException>(new GGErrorException(text), text);
        }

        /// <summary>
        /// The gateway's answer; its body is the bodies envelope, Base64 of its UTF-8 text.
        /// </summary>
        static PollResponse Response(string id, Transaction tx, string function, string qualifier, string body)
        {
            var bodies = "<bodies xmlns=\"http://www.govtalk.gov.uk/CM/envelope\"><Body><Message xmlns=\"http://www.cssz.cz/XMLSchema/envelope\">"
                + "<Header><InternalID>" + tx.InternalID + "</InternalID></Header><Body>" + body + "</Body></Message></Body></bodies>";
            return new PollResponse
            {
                CorrelationID = id, Class = tx.Class, Function = function, Qualifier = qualifier, GatewayTimestamp = DateTime.Now,
                PollInterval = TimeSpan.FromSeconds(1), BodyBase64XML = Convert.ToBase64String(Encoding.UTF8.GetBytes(bodies))
            };
        }
    }
}
