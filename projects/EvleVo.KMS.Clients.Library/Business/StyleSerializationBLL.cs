/*
 * Saves and loads journal style rules as XML files named <StyleName>.nfs in the Styles folder
 * under UserContext.Current.Directory, using an XmlSerializer for Journal. Loading has two
 * overloads. The one taking a Style returns null on any failure. The one taking a name returns
 * null only for a missing file and lets parse errors propagate. A benchmark style is cached in a
 * static field shared by all instances: GetBenchmarkStyle fills it lazily from the style named in
 * the proof-read settings, and SetBenchmarkStyle replaces it.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using EvleVo.KMS.Clients.Configuration;
using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 描述：序列化期刊规范设置规则
    /// </summary>
    public class StyleSerializationBLL
    {
        XmlSerializer ser = new XmlSerializer(typeof(Journal));
        /// <summary>
        /// Static, so one cached benchmark serves every instance; null means it is not loaded yet
        /// or its named file was missing.
        /// </summary>
        private static Journal BenchmarkStyle = null;
        private static ProofReadStyleSerializationBLL bllProofReadStyle = new ProofReadStyleSerializationBLL();

        public bool StyleSerialization(Journal journal)
        {
            try
            {
                #region 判断路径是否存在

                string dirP = UserContext.Current.Directory + "\\Styles";
                if (!Directory.Exists(dirP))
                {
                    Directory.CreateDirectory(dirP);
                }
                #endregion

                string fullName = UserContext.Current.Directory + "\\Styles\\" + journal.General.StyleName + ".nfs";
                // FileMode.Create overwrites an existing file with the same style name. Any
                // failure, such as a null General section or a name invalid in a path, makes the
                // method return false.
                using (FileStream fs = new FileStream(fullName, FileMode.Create))
                {
                    ser.Serialize(fs, journal);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// 反序列化期刊规范设置规则
        /// </summary>
        /// <returns></returns>
        public Journal StyleDeserialization(EvleVo.KMS.Clients.Model.Style style)
        {
            try
            {
                string fullName = GetStyleDataPath(style.Name);
                if (!File.Exists(fullName))
                {
                    return null;
                }
                using (XmlTextReader reader = new XmlTextReader(fullName))
                {
                    // With the resolver switched off, the reader does not fetch DTDs or entities
                    // that the file refers to.
                    reader.XmlResolver = null;
                    return ser.Deserialize(reader) as Journal;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 上传认定的Style文件
        /// </summary>
        /// <param name="stylename"></param> 
        /// <returns></returns>
        public string StyleUpLoad(string stylename)
        {
            try
            {
                string fullName = GetStyleDataPath(stylename);
                if (!File.Exists(fullName))
                {
                    return string.Empty;
                }
                using (XmlTextReader reader = new XmlTextReader(fullName))
                {
                    reader.XmlResolver = null;
                    XmlDocument xd = new XmlDocument();
                    xd.XmlResolver = null;
                    xd.Load(reader);
                    // Returns the whole file as one XML string; a missing or unreadable file gives
                    // an empty string instead.
                    return xd.OuterXml;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取Style认定规则源文件
        /// </summary>
        /// <param name="styleName"></param>
        /// <returns></returns>
        public string GetStyleDataPath(string styleName)
        {
            return UserContext.Current.Directory + "\\Styles\\" + styleName + ".nfs";
        }

        /// <summary>
        /// 根据style名称返回规范模板
        /// </summary>
        /// <param name="styleName"></param>
        /// <returns></returns>
        public Journal GetStyleByName(string styleName)
        {
            if (string.IsNullOrEmpty(styleName))
            {
                // Null or empty names throw. Other names go to the string overload, which returns
                // null for a missing file.
                throw new ArgumentNullException("styleName");
            }
            return StyleDeserialization(styleName);

        }

        /// <summary> 
        /// 反序列化期刊规范设置规则
        /// </summary>
        /// <returns></returns>
        public Journal StyleDeserialization(string styleName)
        {
            try
            {
                string fullName = GetStyleDataPath(styleName);
                if (!File.Exists(fullName))
                {
                    return null;
                }
                using (XmlTextReader reader = new XmlTextReader(fullName))
                {
                    reader.XmlResolver = null;
                    return ser.Deserialize(reader) as Journal;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public Journal StyleDeserializationFormXml(string xmlData)
        {
            try
            {
                // The text is encoded as UTF-8 bytes before deserializing, and parse errors
                // propagate to the caller.
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlData)))
                {
                    stream.Position = 0;

                    return ser.Deserialize(stream) as Journal;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }



        /// <summary>
        /// 获取基准规范
        /// </summary>
        /// <returns></returns>
        public Journal GetBenchmarkStyle()
        {
            if (BenchmarkStyle == null)
            {
                Ixririo.EvleVo.Model.RefStyle.ProofReadStyleSetting proofReadSetting = bllProofReadStyle.ProofReadSettingDeserialization();
                // If the named file is missing, this stays null and the next call tries to load it
                // again. An empty UseStyle makes GetStyleByName throw.
                BenchmarkStyle = GetStyleByName(proofReadSetting.UseStyle);

            }
            return BenchmarkStyle;
        }

        public void SetBenchmarkStyle(string styleName)
        {
            // Replaces the shared cache for every instance; a missing style file sets it to null.
            BenchmarkStyle = GetStyleByName(styleName);
        }
    }
}
