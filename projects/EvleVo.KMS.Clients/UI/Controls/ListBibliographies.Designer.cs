using System.Collections.Generic;
using System.Windows.Forms;
using BrightIdeasSoftware;

using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using static EvleVo.KMS.Clients.UI.BuinessSpace;
using System.Threading;
using System.Drawing;
using System.Reflection;
namespace EvleVo.KMS.Clients.UI.Controls
{
    partial class ListBibliographies
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ImageForTreeView = new System.Windows.Forms.ImageList(this.components);
            this.virtualObjectListView1 = new VirtualObjectListView();
            ((System.ComponentModel.ISupportInitialize)(this.virtualObjectListView1)).BeginInit();
            this.SuspendLayout();

            //
            // ImageForTreeView
            // 
            this.ImageForTreeView.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ImageForTreeView.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageForTreeView.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // virtualObjectListView1
            // 
            this.virtualObjectListView1.AlternateRowBackColor = System.Drawing.Color.WhiteSmoke;
            this.virtualObjectListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.virtualObjectListView1.FullRowSelect = true;
            this.virtualObjectListView1.GridLines = true;
            this.virtualObjectListView1.LargeImageList = this.ImageForTreeView;
            this.virtualObjectListView1.Location = new System.Drawing.Point(0, 0);
            this.virtualObjectListView1.Name = "virtualObjectListView1";
            this.virtualObjectListView1.ShowGroups = false;
            this.virtualObjectListView1.ShowImagesOnSubItems = true;
            this.virtualObjectListView1.ShowItemToolTips = true;
            this.virtualObjectListView1.Size = new System.Drawing.Size(501, 379);
            this.virtualObjectListView1.SmallImageList = this.ImageForTreeView;
            this.virtualObjectListView1.TabIndex = 0;
            this.virtualObjectListView1.UseAlternatingBackColors = true;
            this.virtualObjectListView1.UseCompatibleStateImageBehavior = false;
            this.virtualObjectListView1.View = System.Windows.Forms.View.Details;
            this.virtualObjectListView1.VirtualMode = true;
            // 
            // ListBibliographies
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.virtualObjectListView1);
            this.Name = "ListBibliographies";
            this.Size = new System.Drawing.Size(501, 379);
            ((System.ComponentModel.ISupportInitialize)(this.virtualObjectListView1)).EndInit();
            this.ResumeLayout(false);

        }
        List<Bibliography> BibliographiesSouce = new List<Bibliography>();
        public ListBibliographies()
        {
            InitializeComponent();
            BindResources();
            virtualObjectListView1.FilterOnDisplay = new DisplayFilter(GetDisplay);
        }
        public void SetDataSource(List<Bibliography> source)
        {
            BibliographiesSouce = source;
            Thread th = new Thread(LoadOtherData);
            th.IsBackground = true;
            th.Start();
            virtualObjectListView1.VirtualListSize = source.Count;
            virtualObjectListView1.CellToolTipGetter = delegate(OLVColumn column, object modelObject)
            {
                switch (column.Name)
                {
                    case "Type":
                        if (modelObject is Bibliography bb)
                        {
                            return BLLBibliography.GetDisplayName(bb.Type.ToString());
                        }
                        break;
                    case "StatusFlags":
                        if (modelObject is Bibliography bb2)
                        {
                            return GetFullTextNoteLinkIcon(bb2);
                        }
                        break;
                }

                return "";
            };
            virtualObjectListView1.RowGetter = delegate(int x)
            {
                if (BibliographiesSouce[x].ReadyState == BibliographyReadyState.Partial)
                {
                    Bibliography b = BibliographiesSouce[x];
                    BLLBibliography.LoadExtraData(ref b);
                    BibliographiesSouce[x] = b;
                }

                return BibliographiesSouce[x];
            };
        }
        public void LoadOtherData()
        {
            for (int i = 0; i < BibliographiesSouce.Count; i++)
            {
                Bibliography b = BibliographiesSouce[i];
                if (b.ReadyState == BibliographyReadyState.Partial)
                {
                    
                    BLLBibliography.LoadExtraData(ref b);
                }
            }
        }
        /// <summary>
        /// Get StatusFlags text
        /// </summary>
        /// <param name="bibliography"></param>
        /// <returns></returns>
        private string GetFullTextNoteLinkIcon(Bibliography bibliography)
        {
            string icon = string.Format("BibliographyStatusFlags_Text_{0}",
                (int)bibliography.StatusFlags);
            return Resources.ResourceManager.GetString(icon);
        }
        public string GetDisplay(string propertyName,object target)
        {
            if(propertyName=="Type" ||propertyName=="StatusFlags")
            {
                return "";
            }
            Bibliography b = target as Bibliography;
            try
            {
                System.Type t = b.GetType();
                PropertyInfo p = t.GetProperty(propertyName);
                return BLLBibliography.GetDisplay(p, b,false);
            }
            catch
            {
                return string.Empty;
            }
        }
        public void ResetHeader(bool isUpdate)
        {
            int index = 0;
            virtualObjectListView1.Columns.Clear();
            BibliographyHead head = BLLHead.Current();
            List<string> Columnes;
            if (head != null)
            {
                Columnes = head.Columnes;
            }
            else
            {
                this.Show();
                return;
            }
            if (Columnes == null)
            {
                return;
            }
            for (int i = 0; i < Columnes.Count; i++)
            {
                string columnName = Columnes[i];
                OLVColumn column = new OLVColumn();
                switch(columnName)
                {
                    case "Type":
                    case "StatusFlags":
                    case "Star":
                        column.ImageGetter = delegate(object row)
                        {
                            Bibliography b = row as Bibliography;
                            switch (columnName.ToLower())
                            {
                                case "type":
                                    return b.Type.ToString();
                                case "statusflags":
                                    return string.Format("BibliographyStatusFlags_Image_{0}",
                                        (int)b.StatusFlags);
                                case "star":
                                    return (b.Star.ToString());
                            }
                            return "";
                        };
                        if (columnName == "Star")
                        {
                            column.Text = BibliographyFieldTools.GetDisplayName(columnName);
                        }
                        else
                            column.Text = "";
                        if (head.columnValue == null || head.columnValue.Count <= 0)
                        {
                            column.Width = 25;
                        }
                        break;
                    default:
                        column.Text = BibliographyFieldTools.GetDisplayName(columnName);
                        if ((head.columnValue == null || head.columnValue.Count <= 0) &&
                            columnName=="Title")
                        {
                            column.Width = 500;
                        }
                        break;
                }
                column.Name = columnName;
                column.AspectName = columnName;
                column.TextAlign = HorizontalAlignment.Left;
                column.AspectToStringFormat = "{0:d}";
                
                if (head.columnValue != null && head.columnValue.Count > index)
                {
                    if (index == head.columnValue.Count - 1)
                    {
                        if (isUpdate)
                        {
                            int size = head.columnValue[index];
                            if (size > 0)
                            {
                                if (size % 2 == 0)
                                {
                                    column.Width = size / 2;
                                }
                                else
                                {
                                    column.Width = (size + 1) / 2;
                                }
                            }
                        }
                        else
                        {
                            column.Width = head.columnValue[index];
                        }
                    }
                    else
                    {
                        column.Width = head.columnValue[index];
                    }
                }
                if (i == Columnes.Count - 1)
                {
                    column.FillsFreeSpace = true;
                    column.MinimumWidth = 50;
                }
                virtualObjectListView1.Columns.Add(column);
                index++;
            }

            this.Show();
        }
        private void BindResources()
        {
            #region Add Images
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_0",
               Resources.BibliographyStatusFlags_Image_0);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_1",
                Resources.BibliographyStatusFlags_Image_1);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_2",
               Resources.BibliographyStatusFlags_Image_2);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_3",
              Resources.BibliographyStatusFlags_Image_3);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_4",
              Resources.BibliographyStatusFlags_Image_4);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_5",
              Resources.BibliographyStatusFlags_Image_5);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_6",
               Resources.BibliographyStatusFlags_Image_6);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_7",
              Resources.BibliographyStatusFlags_Image_7);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_8",
              Resources.BibliographyStatusFlags_Image_8);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_9",
              Resources.BibliographyStatusFlags_Image_9);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_10",
              Resources.BibliographyStatusFlags_Image_10);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_11",
              Resources.BibliographyStatusFlags_Image_11);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_12",
              Resources.BibliographyStatusFlags_Image_12);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_13",
              Resources.BibliographyStatusFlags_Image_13);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_14",
              Resources.BibliographyStatusFlags_Image_14);
            ImageForTreeView.Images.Add("BibliographyStatusFlags_Image_15",
              Resources.BibliographyStatusFlags_Image_15);

            ImageForTreeView.Images.Add("Ancient", Resources.Ancient);
            ImageForTreeView.Images.Add("Archive", Resources.Archive);
            ImageForTreeView.Images.Add("Book", Resources.Book);
            ImageForTreeView.Images.Add("Collection", Resources.Collection);
            ImageForTreeView.Images.Add("Conference", Resources.Conference);
            ImageForTreeView.Images.Add("Database", Resources.Database);
            ImageForTreeView.Images.Add("Degree", Resources.Degree);
            ImageForTreeView.Images.Add("EBulletin", Resources.EBulletin);
            ImageForTreeView.Images.Add("General", Resources.General);
            ImageForTreeView.Images.Add("Journal", Resources.Journal);
            ImageForTreeView.Images.Add("Newspaper", Resources.Newspaper);
            ImageForTreeView.Images.Add("Reference", Resources.Reference);
            ImageForTreeView.Images.Add("Report", Resources.Report);
            ImageForTreeView.Images.Add("Software", Resources.Software);
            ImageForTreeView.Images.Add("Standard", Resources.Standard);
            ImageForTreeView.Images.Add("Patent", Resources.Patent);

            ImageForTreeView.Images.Add("1", Resources.Star1);
            ImageForTreeView.Images.Add("2", Resources.Star2);
            ImageForTreeView.Images.Add("3", Resources.Star3);
            ImageForTreeView.Images.Add("4", Resources.Star4);
            ImageForTreeView.Images.Add("5", Resources.Star5);
            #endregion
        }
        private ImageList ImageForTreeView;
        private VirtualObjectListView virtualObjectListView1;
        #endregion

    }
}
