using System.Web.Services;
using System.Web.Services.Protocols;

namespace jp.co.teldanex.fiscannerManager.Agent.AMServer
{
    /// <summary>
    /// SOAP client of the central admin server's web service (AmService/AmService.asmx), with the
    /// calls FMServer makes. Each call returns the server's return code (read with
    /// AMUtil.ServiceCode and AMUtil.IsServiveRetryable) and the server's message.
    /// </summary>
    [WebServiceBinding(Name = "AmServiceSoap", Namespace = AMService.NS)]
    public class AMService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Used in the binding, in both the request and response namespaces and in every
        /// SOAPAction, so it must match the server's service namespace exactly.
        /// </summary>
        private const string NS = "urn:CentralAdminAgent:AmService";

        [SoapDocumentMethod(NS + "/InformInventory", RequestNamespace = NS, ResponseNamespace = NS)]
        public int InformInventory(string[] inventory, out string message)
        {
            // results[0] holds the return code and the out parameters follow in declaration order;
            // changing a signature means changing these indexes too.
            object[] results = Invoke("InformInventory", new object[] { inventory });
            message = (string)results[1];
            return (int)results[0];
        }

        [SoapDocumentMethod(NS + "/NotifyScannerStatus", RequestNamespace = NS, ResponseNamespace = NS)]
        public int NotifyScannerStatus(string[] scannerStatusInfo, out string message)
        {
            object[] results = Invoke("NotifyScannerStatus", new object[] { scannerStatusInfo });
            message = (string)results[1];
            return (int)results[0];
        }

        [SoapDocumentMethod(NS + "/FindAllTask", RequestNamespace = NS, ResponseNamespace = NS)]
        public int FindAllTask(string uniqueID, out int[] releaseType, out int[] releaseId,
            out string[] idString, out string[] md5, out string[] options, out string message)
        {
            // Return code at index 0, then the five arrays in declaration order, with the message
            // last at index 6.
            object[] results = Invoke("FindAllTask", new object[] { uniqueID });
            releaseType = (int[])results[1];
            releaseId = (int[])results[2];
            idString = (string[])results[3];
            md5 = (string[])results[4];
            options = (string[])results[5];
            message = (string)results[6];
            return (int)results[0];
        }

        [SoapDocumentMethod(NS + "/GetServerInfo", RequestNamespace = NS, ResponseNamespace = NS)]
        public int GetServerInfo(out string[] serverInfo, out string message)
        {
            // The operation takes no input, so an empty argument array is sent.
            object[] results = Invoke("GetServerInfo", new object[0]);
            serverInfo = (string[])results[1];
            message = (string)results[2];
            return (int)results[0];
        }

        [SoapDocumentMethod(NS + "/NotifyResult", RequestNamespace = NS, ResponseNamespace = NS)]
        public int NotifyResult(string uniqueID, string[] result, out string message)
        {
            object[] results = Invoke("NotifyResult", new object[] { uniqueID, result });
            message = (string)results[1];
            return (int)results[0];
        }
    }
}
