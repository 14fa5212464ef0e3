/*
 * Reads one tagged text record as software. Type is fixed to BibliographyType.Software, ISSN is
 * taken from the "Computer:" line, and DutyPerson from the "Publisher:" line. Both getters parse
 * lazily from the stored record text and cache the trimmed result. Each falls back to an empty
 * string when its tag is absent.
 */
using System;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Computer_Program类型导入
    /// </summary>
    public class ImportEndNoteTxtBib_Computer_Program : ImportEndNoteTxtBib
    {
        #region 基本变量
        private string content;
        /// <summary>
        /// Holds the computer text, not an identifier number. It stays null until ISSN is first
        /// read.
        /// </summary>
        private string issn;                // 计算机类型
        private string dutyPerson;          // 著作权者(个人作者)
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="content"></param>
        public ImportEndNoteTxtBib_Computer_Program(string content)
            :base(content)
        {
            // If content is null the field stays null, so the first getter read passes null to
            // Regex.Match and throws ArgumentNullException.
            if (content != null)
            {
                this.content = content;
            }
        }
        #endregion

        #region 公共方法
        #region Type 书目类型
        /// <summary>
        /// 书目类型
        /// </summary>
        public override BibliographyType Type
        {
            get { return BibliographyType.Software; }
        }
        #endregion

        #region ISSN 计算机类型
        /// <summary>
        /// 计算机类型
        /// </summary>
        public override string ISSN
        {
            get
            {
                if (issn == null)
                {
                    Match m = Regex.Match(content, @"\r\nComputer:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        issn = m.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        issn = string.Empty;
                    }
                }
                return issn;
            }
        }
        #endregion

        #region DutyPerson 著作权者(个人作者)
        /// <summary>
        /// 著作权者(个人作者)
        /// </summary>
        public override string DutyPerson
        {
            get
            {
                if (dutyPerson == null)
                {
                    // DutyPerson is filled from the "Publisher:" line, so a record without that
                    // tag yields an empty DutyPerson. For "\r\nPublisher:  ABC \r\n" the result is
                    // "ABC".
                    Match m = Regex.Match(content, @"\r\nPublisher:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        dutyPerson = m.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        dutyPerson = string.Empty;
                    }
                }
                return dutyPerson;
            }
        }
        #endregion
        #endregion
    }
}
