/*
 * Plain holder for the settings of an RSS cloud element: domain, port, path, register procedure
 * and protocol.
 */
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class Cloud
    {
        private string _domain;
        /// <summary>
        /// The port is kept as text, so nothing here checks that it is numeric.
        /// </summary>
        private string _port;
        private string _path;
        private string _registerProcedure;
        /// <summary>
        /// Until it is assigned, this holds the enum's zero value, CloudProtocol.xmlrpc, whose
        /// XmlEnum name is "xml-rpc".
        /// </summary>
        private CloudProtocol _protocol;

        public string domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        public string port
        {
            get { return _port; }
            set { _port = value; }
        }

        public string path
        {
            get { return _path; }
            set { _path = value; }
        }

        public string registerProcedure
        {
            get { return _registerProcedure; }
            set { _registerProcedure = value; }
        }

        public CloudProtocol protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }
    }
}
