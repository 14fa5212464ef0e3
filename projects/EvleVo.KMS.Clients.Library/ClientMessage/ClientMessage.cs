/*
 * Reads client settings from Data\SignIn.xml under the application's startup folder, then asks a
 * server over UDP for this client's permissions. The constructor fills static fields (stored sign,
 * server IP, public key) and loads the key into the shared rsaTool. GetPermission depends on those
 * fields, so an instance must be built first. Each new instance overwrites the fields for all
 * callers. The static doc is reused: it first holds the settings file and is later replaced by the
 * server's reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;//Directory
using System.Windows.Forms;//include dll
using System.Xml;//xml
using Ixririo.EvleVo.Tool;
using System.Net;
using System.Net.Sockets;

namespace EvleVo.KMS.Clients.ClientMessage
{
    using StringTool = Ixririo.EvleVo.Tool.StringTool;
    /// <summary>
    /// Every field is static, so every instance shares one configuration and one XmlDocument.
    /// </summary>
    public class ClientMessage
    {
        /// <summary>
        /// rsa
        /// </summary>
        private static RsaTool rsaTool = new RsaTool();
        /// <summary>
        /// 签名
        /// </summary>
        private static string sign = string.Empty;
        /// <summary>
        /// 公钥
        /// </summary>
        private static string publicKey = string.Empty;

        #region 参数
        /// <summary>
        /// 服务端ip
        /// </summary>
        private static string serverIP = string.Empty;
        /// <summary>
        /// 端口
        /// </summary>
        private static int serverPort = 1098;
        #endregion

        #region 节点
        /// <summary>
        /// doc
        /// </summary>
        private static XmlDocument doc = new XmlDocument();
        /// <summary>
        /// dependency path
        /// </summary>
        private static string filePath = string.Empty;
        #endregion

        /// <summary>
        /// init
        /// </summary>
        public ClientMessage()
        {
            //get startup path
            filePath = new DirectoryInfo(Application.StartupPath).FullName + "\\Data\\SignIn.xml";
            // Without the file, all settings keep their defaults: empty IP and key, port 1098.
            if (File.Exists(filePath))
            {
                doc.Load(filePath);
                //get sign
                XmlNode nodeSign = doc.SelectSingleNode("/root/Sign");
                // Missing nodes are skipped and leave the earlier value in place, rather than
                // failing.
                if (nodeSign != null)
                {
                    sign = nodeSign.InnerText;
                }
                // ServerIP and PubKey are read only under /root/Data; Sign sits directly under
                // /root.
                XmlNode nodeData = doc.SelectSingleNode("/root/Data");
                if (nodeData != null)
                {
                    //get IP
                    XmlNode nodeIP = nodeData.SelectSingleNode("ServerIP");
                    if (nodeIP != null)
                    {
                        serverIP = nodeIP.InnerText;
                    }
                    //get public key
                    XmlNode nodeKey = nodeData.SelectSingleNode("PubKey");
                    if (nodeKey != null)
                    {
                        publicKey = nodeKey.InnerText;
                        // The shared rsaTool gets the key here and later checks the reply's
                        // signature; GetPermission builds a separate RsaTool for encryption.
                        rsaTool.SetKeyData(publicKey);
                    }
                }
            }
        }

        /// <summary>
        /// get permission
        /// </summary>
        /// <returns></returns>
        public string GetPermission()
        {
            //random str
            string randStr = RsaTool.RandomStr(8);
            //init
            RsaTool rsa = new RsaTool(publicKey);
            //encrypt
            byte[] dataEncrypt = rsa.EncryptData(Encoding.UTF8.GetBytes(randStr));

            //服务器终结点，已知ip，已知端口
            IPEndPoint serverEndPoint = new IPEndPoint(IPAddress.Parse(serverIP), serverPort);
            //创建udpSocket
            Socket udpClient = new Socket(serverEndPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            //udp = connect+send
            udpClient.Connect(serverEndPoint);
            //define a buffer
            byte[] sendbuf = new byte[dataEncrypt.Length + 1];//1个标志，标志请求验证流程
            //add flag
            sendbuf[0] = byte.Parse("1");
            //复制数据
            Array.Copy(dataEncrypt, 0, sendbuf, 1, dataEncrypt.Length);
            //compress
            sendbuf = DataCompress.GzipCompress(sendbuf);
            //发送验证信息
            udpClient.Send(sendbuf, sendbuf.Length, SocketFlags.None);

            //用来保存发送方的ip和端口号  
            IPEndPoint point = new IPEndPoint(IPAddress.Any, 0);
            // ReceiveFrom needs a ref EndPoint, so the IPEndPoint is held as its base type; after
            // the call it holds the sender's address.
            EndPoint Remote = point;
            //get reply buffer
            byte[] receive = new byte[udpClient.ReceiveBufferSize];
            //from server to receive
            udpClient.ReceiveFrom(receive, ref Remote);
            //close socket
            udpClient.Close();
            //uncompress
            byte[] unZipBytes = DataCompress.GzipDecompress(receive);
            //new byte[RevLen]
            byte[] bufTemp = new byte[unZipBytes.Length - 1];
            //copy
            Array.Copy(unZipBytes, 1, bufTemp, 0, unZipBytes.Length - 1);
            //get flag 取第一个字节，效验返回流程
            if (int.Parse(unZipBytes[0].ToString()) == 1)
            {
                // The whole decompressed buffer, flag byte included, is decoded, and the next line
                // removes its first character. A flag byte of 1 decodes to one UTF-8 character, so
                // only the flag is dropped.
                string receivestr = Encoding.UTF8.GetString(unZipBytes);
                receivestr = receivestr.Remove(0, 1);
                //readstr to doc
                doc.LoadXml(receivestr);
                //get sign
                string nSign = StringTool.GetXmlNodeText(doc, "Root/Sign");
                // The signature is checked against the text of Root/Data. The reply uses the
                // capitalised "Root", unlike the local file's "/root".
                string plainText = StringTool.GetXmlNodeText(doc, "Root/Data");
                //verify
                if (rsaTool.VerifyData(plainText, nSign))
                {
                    string organName = StringTool.GetXmlNodeText(doc, "Root/Data/OrganName");
                    string popedoms = StringTool.GetXmlNodeText(doc, "Root/Data/Popedoms");
                    // For OrganName "A" and Popedoms "1,2" the result is "A@@@1,2", so callers
                    // split on "@@@".
                    return organName + "@@@" + popedoms;
                }
                else
                {
                    // A failed signature check gives the same empty string as a wrong flag, so
                    // callers cannot tell the two apart.
                    return string.Empty;
                }
            }
            else
            {
                // Any first byte other than 1 means the reply is not a permission answer.
                return string.Empty;
            }
        }

    }
}
