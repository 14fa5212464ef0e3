/*
 * Defines the configuration model bound from the ixririo.evlevo.authentication section, plus a
 * compact session identifier. The section handler deserializes the section's XML into Settings
 * with XmlSerializer, and Proxy.Settings reads the result once. SessionItem packs server ID,
 * server type, user ID and bytes of an MD5 hash into a struct. GetSessingString reinterprets the
 * struct's first 16 bytes as a Guid to produce text. GetSessionItem reverses this by copying a
 * Guid's 16 bytes back into the struct.
 */
using System;
using System.Xml;
using System.Text;
using System.Configuration;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace Ixririo.EvleVo.Authentication
{
    /// <summary>
    /// The element names below must match the configuration XML exactly, since XmlSerializer maps
    /// by name and case. ServerID and ServerType feed SessionItem.Create.
    /// </summary>
    [Serializable]
    [XmlRoot("ixririo.evlevo.authentication")]
    public class Settings
    {        
        [XmlElement("baseUri")]
        public string BaseUri { get; set; }

        [XmlElement("serviceUri")]
        public string ServiceUri { get; set; }

        [XmlElement("applicationId")]
        public Guid ApplicationId { get; set; }

        [XmlElement("secretKey")]
        public string SecretKey { get; set; }

        /// <summary>
        /// 服务器id
        /// </summary>
        [XmlElement("ServerID")]
        public byte ServerID { get; set; }

        /// <summary>
        /// 服务类型
        /// </summary>
        [XmlElement("ServerType")]
        public byte ServerType { get; set; }

        [XmlElement("cookie")]
        public Cookie Cookie { get; set; }
    }

    public class SettingsSerializerSectionHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, System.Xml.XmlNode section)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            // The whole section node is handed to the serializer, so the section's root element
            // must be ixririo.evlevo.authentication to match XmlRoot.
            return serializer.Deserialize(new XmlNodeReader(section));
        }
    }

    /// <summary>
    /// These values come from attributes on the cookie element. An empty domain is left unset, and
    /// an empty path falls back to the application path in HttpModule.
    /// </summary>
    [Serializable]
    public class Cookie
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("domain")]
        public string Domain { get; set; }

        [XmlAttribute("path")]
        public string Path { get; set; }
    }

    /// <summary>
    /// 服务器类型
    /// </summary>
    public enum ServerTypeEnum : byte
    {
        /// <summary>
        /// Web 服务器类型
        /// </summary>
        Web = 0,
        /// <summary>
        /// Client_Server 服务器类型
        /// </summary>
        ClientServer = 1
    }

    /// <summary>
    /// sessionID结构
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 10)]
    public struct SessionID
    {
        /// <summary>
        /// These ten bytes are filled from the first ten bytes of the MD5 hash in
        /// SessionItem.Create.
        /// </summary>
        public byte D1;
        public byte D2;
        public byte D3;
        public byte D4;
        public byte D5;
        public byte D6;
        public byte D7;
        public byte D8;
        public byte D9;
        public byte D10;
    }

    public struct SessionItem
    {
        /// <summary>
        /// A single MD5 instance is shared by all callers, and Create locks on it so that only one
        /// thread hashes at a time.
        /// </summary>
        public static MD5 md5 = new MD5CryptoServiceProvider();
        /// <summary>
        /// web服务器id，范围(0-255)
        /// </summary>
        public byte ServerID;
        /// <summary>
        /// 服务器类型
        /// </summary>
        public ServerTypeEnum ServerType;
        /// <summary>
        /// 用户id
        /// </summary>
        public int UserID;

        private SessionID SessionID;

        /// <summary>
        /// 取得sessionID
        /// </summary>
        public unsafe string GetSessingString()
        {
            // The struct is copied into a local so that its address can be taken. The copy's first
            // 16 bytes, in sequential field order starting with ServerID, then become the Guid's
            // bytes.
            SessionItem t1 = this;
            SessionItem* t2 = &t1;
            byte* t3 = (byte*)t2;
            Guid t4;
            Guid* t5 = &t4;
            byte* t6 = (byte*)t5;
            for (int i = 0; i < 16; i++)
            {
                t6[i] = t3[i];
            }
            return t4.ToString();
        }

        /// <summary>
        /// 创建会话，解决特殊情况下多台服务器产生重复ID问题
        /// </summary>
        /// <param name="userID">用户id</param>
        public static SessionItem Create(int userID)
        {
            SessionItem item = new SessionItem();
            item.ServerType = (ServerTypeEnum)Proxy.Settings.ServerType;
            item.ServerID = Proxy.Settings.ServerID;
            item.UserID = userID;
            // For user 42 this hashes "UID:42SK:" followed by the secret key. The same user and
            // key always produce the same session bytes.
            string str = string.Format("UID:{0}SK:{1}", userID, Proxy.Settings.SecretKey);
            byte[] b;
            lock (md5)
            {
                b = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str));
            }
            item.SessionID.D1 = b[0];
            item.SessionID.D2 = b[1];
            item.SessionID.D3 = b[2];
            item.SessionID.D4 = b[3];
            item.SessionID.D5 = b[4];
            item.SessionID.D6 = b[5];
            item.SessionID.D7 = b[6];
            item.SessionID.D8 = b[7];
            item.SessionID.D9 = b[8];
            item.SessionID.D10 = b[9];
            return item;
        }

        /// <summary>
        /// 取得会话项
        /// </summary>
        public static SessionItem GetSessionItem(string sessionID)
        {
            return GetSessionItem(new Guid(sessionID));
        }

        /// <summary>
        /// 取得会话项
        /// </summary>
        public static unsafe SessionItem GetSessionItem(Guid sessionID)
        {
            // The item starts zeroed, and only its first 16 bytes are overwritten from the Guid,
            // so any fields beyond that stay zero.
            SessionItem item = new SessionItem();
            SessionItem* pitem = &item;
            Guid* psessionID = &sessionID;
            byte* b1 = (byte*)pitem;
            byte* b2 = (byte*)psessionID;
            for (int i = 0; i < 16; i++)
            {
                b1[i] = b2[i];
            }
            return item;
        }
    }
}
