/*
 * Reads one tagged text record as a standard. Type is fixed to BibliographyType.Standard, and
 * Press, ISSN, Media, Volume and Place come from the "Publisher:", "ISBN/ISSN:", "Volume:",
 * "Number of Volumes:" and "Place Published:" lines. Every getter is lazy: it runs its regex only
 * on the first read and caches the trimmed capture, or an empty string, in its own field.
 */
using System;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// standard类型导入
    /// </summary>

    public class ImportEndNoteTxtBib_Standard : ImportEndNoteTxtBib
    {
        #region 基本变量
        /// <summary>
        /// This is the search text for all getters. It is null if the constructor received null, in
        /// which case the first getter read throws ArgumentNullException from Regex.Match.
        /// </summary>
        private string content;
        private string press;               // 出版社
        private string issn;                // ISSN
        private string media;               // 刊名
        /// <summary>
        /// Kept as a string, so a value like "2" is not converted to a number.
        /// </summary>
        private string volume;              // 卷总数
        private string place;               // 出版地
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="content"></param>
        public ImportEndNoteTxtBib_Standard(string content)
            :base(content)
        {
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
            get { return BibliographyType.Standard; }
        }
        #endregion

        #region Press 出版社
        /// <summary>
        /// 出版社
        /// </summary>
        public override string Press
        {
            get
            {
                if (press == null)
                {
                    // The capture ends at the line break, so text on the next line is not included
                    // even if it continues the publisher name.
                    Match m = Regex.Match(content, @"\r\nPublisher:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        press = m.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        press = string.Empty;
                    }
                }
                return press;
            }
        }
        #endregion

        #region ISSN ISSN
        /// <summary>
        /// ISSN
        /// </summary>
        public override string ISSN
        {
            get
            {
                if (issn == null)
                {
                    // Only the combined tag "ISBN/ISSN:" is recognised, and only its first
                    // occurrence.
                    Match m = Regex.Match(content, @"\r\nISBN/ISSN:(?<Content>.*)", RegexOptions.Compiled);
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

        #region Media 刊名
        /// <summary>
        /// 刊名
        /// </summary>
        public override string Media
        {
            get
            {
                if (media == null)
                {
                    // Media is filled from the "Volume:" line. "Number of Volumes:" does not match
                    // here, because the pattern needs "Volume:" right after the CRLF.
                    Match m = Regex.Match(content, @"\r\nVolume:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        media = m.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        media = string.Empty;
                    }
                }
                return media;
            }
        }
        #endregion

        #region Volume 卷总数
        /// <summary>
        /// 卷总数
        /// </summary>
        public override string Volume
        {
            get
            {
                if (volume == null)
                {
                    // For "\r\nNumber of Volumes: 3\r\n" the capture is " 3\r", and Volume becomes
                    // "3".
                    Match m = Regex.Match(content, @"\r\nNumber of Volumes:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        volume = m.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        volume = string.Empty;
                    }
                }
                return volume;
            }
        }
        #endregion

        #region Place 出版地
        /// <summary>
        /// 出版地
        /// </summary>
        public override string Place
        {
            get
            {
                if (place == null)
                {
                    // An absent tag caches string.Empty, so the regex is not retried on later
                    // reads.
                    Match m = Regex.Match(content, @"\r\nPlace Published:(?<Content>.*)", RegexOptions.Compiled);
                    if (m.Success)
                    {
                        place = m.Groups["Content"].Value.Trim();
                    }
                    else
                    {
                        place = string.Empty;
                    }
                }
                return place;
            }
        }
        #endregion

        #endregion
    }
}
