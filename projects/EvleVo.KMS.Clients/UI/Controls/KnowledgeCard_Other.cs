/*
 * A user control that shows a knowledge card's file alongside its detail panel. Setting the card
 * source or tree node also passes it to the detail panel. On load it builds the file path from the
 * card id and file type. Listed types are opened by the system, other types are read as text into
 * the read-only box, and a message is shown if the file no longer exists.
 */
using System;
using System.Windows.Forms;
using static EvleVo.KMS.Clients.UI.BuinessSpace;
using EvleVo.KMS.Clients.Model;
namespace EvleVo.KMS.Clients.UI.Controls
{
    // 这是针对非PDF和图片的属性窗口控件
    public partial class KnowledgeCard_Other : UserControl
    {
        /// <summary>
        /// Load does nothing while this is null, so it must be set before the control is loaded.
        /// </summary>
        private KnowledgeCard _knowledgeCardSource;
        //文档树上对应文档的节点
        private TreeNode cardFileNode;

        public KnowledgeCard_Other()
        {
            InitializeComponent();
        }

        public KnowledgeCard KnowledgeCardSource
        {
            set 
            {
                _knowledgeCardSource = value;
                knowledgeCardDetail1.KnowledgeCardSouce = _knowledgeCardSource;
            }
            get { return _knowledgeCardSource; }
        }

        public TreeNode CardFileNode
        {
            get { return cardFileNode; }
            set
            {
                knowledgeCardDetail1.CardFileNode = value;
                cardFileNode = value;
            }
        }

        private void KnowledgeCard_Other_Load(object sender, EventArgs e)
        {
            if (_knowledgeCardSource != null)
            {
                
                // FileType is joined after a dot, so a base path "X" with type "txt" gives
                // "X.txt".
                string filePath = string.Format("{0}.{1}", BLLKnowledgeCard.GetFilePath(_knowledgeCardSource.CardId), _knowledgeCardSource.FileType);
                if (System.IO.File.Exists(filePath))
                {
                    string[] overrideOpenExts = new string[] { "pdf", "rar", "zip", "docx" };
                    // The match is exact and case-sensitive, so "PDF" is read as text.
                    if (Array.IndexOf(overrideOpenExts, _knowledgeCardSource.FileType) > -1)
                    {
                        // Opened in its associated program, and the text box stays empty.
                        System.Diagnostics.Process.Start(filePath);
                    }
                    else
                    {
                        // The encoding is detected from the file rather than assumed.
                        textBox1.Text = System.IO.File.ReadAllText(filePath, StringTool.GetFileEncodeType(filePath));
                    }
                }
                else
                {
                    MessageBox.Show("文件已删除，无法进行查看。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
    }
}
