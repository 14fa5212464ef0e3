/*
 * Holds one item read from an RSS source: a sequence number, the source's Guid, the file it came
 * from and its index there, title, link, author, creation date, status, summary and one spare int
 * and string. Every property is a plain get/set over a private field, with no checks and no links
 * between values.
 */
using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// RSS源内容类
    /// </summary>
    public class RSSSourceItem
    {
        private int _SeqID;
        /// <summary>
        /// 序列号
        /// </summary>
        public int SeqID
        {
            get { return _SeqID; }
            set { _SeqID = value; }
        }

        /// <summary>
        /// Refers to the owning source by Guid; nothing here checks that such a source exists.
        /// </summary>
        private Guid _SourceID;
        /// <summary>
        /// RSS源ID
        /// </summary>
        public Guid SourceID
        {
            get { return _SourceID; }
            set { _SourceID = value; }
        }



        private string _FileName;

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }



        /// <summary>
        /// Starts at 0 on a new item, so an unset index cannot be told apart from a real index of
        /// 0.
        /// </summary>
        private int _IndexOfFile;
        /// <summary>
        /// 位置索引
        /// </summary>
        public int IndexOfFile
        {
            get { return _IndexOfFile; }
            set { _IndexOfFile = value; }
        }

        private string _Title;
        /// <summary>
        /// 内容标题
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _link;
        /// <summary>
        /// 内容链接
        /// </summary>
        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }

        private string _Author;

        public string Author
        {
            get { return _Author; }
            set { _Author = value; }
        }


        private DateTime _DateCreate;
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime DateCreate
        {
            get { return _DateCreate; }
            set { _DateCreate = value; }
        }

        /// <summary>
        /// A new item starts at the zero value of EnumItemStatus.
        /// </summary>
        private EnumItemStatus _Status;
        /// <summary>
        /// 状态
        /// </summary>
        public EnumItemStatus Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        private string _Summary;
        /// <summary>
        /// 内容摘要文本
        /// </summary>
        public string Summary
        {
            get { return _Summary; }
            set { _Summary = value; }
        }

        /// <summary>
        /// Spare slots with no fixed meaning here; they start at 0 and null.
        /// </summary>
        private int _ExtInt;
        /// <summary>
        /// 预留整数
        /// </summary>
        public int ExtInt
        {
            get { return _ExtInt; }
            set { _ExtInt = value; }
        }

        private string _ExtString;
        /// <summary>
        /// 预留字符
        /// </summary>
        public string ExtString
        {
            get { return _ExtString; }
            set { _ExtString = value; }
        }
    }
}
