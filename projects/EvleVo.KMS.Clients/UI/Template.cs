/*
 * Lists document templates from several sources in a two-column ListView and lets the user open,
 * download, add, delete and filter them. Selecting a tree node runs loadSelectItemData, which
 * fills four working lists from TemplateBLL, stores deep copies of them in the cache lists, and
 * then calls lsv_bind to rebuild the columns and rows. The filter box and the search button
 * rebuild the working lists from those caches through findDataBind, so a search only sees what the
 * last node load fetched. Grey rows are server-side templates whose item Name holds a numeric ID.
 * Other rows hold a file path, and down uses the row colour to choose between downloading and
 * opening.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients.Configuration;
using Application = System.Windows.Forms.Application;
using File = System.IO.File;



namespace EvleVo.KMS.Clients.UI
{
    public partial class Template :Form
    {
        /// <summary>
        /// Name of the tree node whose data is currently listed. loadSelectItemData sets it,
        /// findDataBind switches on it to pick which caches to filter, and down reloads it after a
        /// download. Template_Load does not load any node's data, so the list stays empty until a
        /// node is selected or a template is added.
        /// </summary>
        public string currentSelectedNodeName = "localTemplate";

        //记录调用网络模板的状态
        private int serverState = 1;

        /// <summary>
        /// Working lists that lsv_bind renders in a fixed order: listTemplateModel rows first, then
        /// system, team and user rows. Each node load or filter clears and refills them, and
        /// several load branches replace them with the lists returned by TemplateBLL.
        /// </summary>
        private List<Ixririo.EvleVo.Model.Template> listTemplateModel = new List<Ixririo.EvleVo.Model.Template>();
        private List<Ixririo.EvleVo.Model.systempTemplateModel> listSysTemplateModel = new List<Ixririo.EvleVo.Model.systempTemplateModel>();
        private List<Ixririo.EvleVo.Model.TeamTemplateModel> listTeamTemplateModel = new List<Ixririo.EvleVo.Model.TeamTemplateModel>();
        /// <summary>
        /// Only the userDefinedTemplate branch fills userTemp. Every other branch leaves it empty
        /// after the clear at the start of loadSelectItemData, so user rows appear only under that
        /// node.
        /// </summary>
        private List<Ixririo.EvleVo.Model.Template> userTemp = new List<Ixririo.EvleVo.Model.Template>();

        /// <summary>
        /// Snapshot lists holding Clone copies taken at load time. findDataBind rebuilds the
        /// working lists from these, so typing in the filter box never calls TemplateBLL or the
        /// server again.
        /// </summary>
        private List<Ixririo.EvleVo.Model.Template> cacheLoacal = new List<Ixririo.EvleVo.Model.Template>();
        private List<Ixririo.EvleVo.Model.systempTemplateModel> cacheSystem = new List<Ixririo.EvleVo.Model.systempTemplateModel>();
        private List<Ixririo.EvleVo.Model.TeamTemplateModel> cacheTeam = new List<Ixririo.EvleVo.Model.TeamTemplateModel>();
        private List<Ixririo.EvleVo.Model.Template> cacheUser = new List<Ixririo.EvleVo.Model.Template>();

        Label lb = new Label();

        /// <summary>
        /// Queried once in Template_Load. treeView1_AfterSelect refuses the teamTemplate node while
        /// this is false.
        /// </summary>
        private bool isHaveTeam;

        /// <summary>
        /// InitializeComponent builds every control, the context menu and the tree nodes that the
        /// handlers below look up by Name. The window icon comes from the Resources class.
        /// </summary>
        public Template()
        {
            InitializeComponent();

            this.Icon = Resources.EvleVo;
        }

        #region 窗体事件

        private void treeView1_Click(object sender, EventArgs e)
        {

        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A node named "root" is ignored, and the list keeps showing the previous node's rows.
            if (e.Node.Name == "root")
                return;
            // Returns before any clearing, so after the warning the list still shows whatever the
            // previously selected node loaded.
            if (e.Node.Name == "teamTemplate" && !isHaveTeam)
            {
                MessageBox.Show("所属团队暂不支持团队模板功能，或团队还没有建立发布团队文档模板。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            treeView1.SelectedNode = e.Node;

            //清除对象
            cacheLoacal.Clear();
            // All four caches are emptied before the reload. A branch only refills the caches it
            // uses, so, for example, after selecting localTemplate the system and team caches stay
            // empty and a search finds nothing in them.
            cacheSystem.Clear();
            cacheTeam.Clear();
            cacheUser.Clear();

            // ListView.Clear removes the columns as well as the items. lsv_bind adds both back.
            lsv.Clear();
            // Passes the node's designer Name ("localTemplate", "journalTemplate", ...), which
            // loadSelectItemData compares against its branch names.
            loadSelectItemData(e.Node.Name);

        }


        /// <summary>
        /// Opens the selected template through nested try blocks. The inner block starts the item's
        /// Name directly. For a grey row the Name is a numeric ID, Process.Start fails, the inner
        /// catch shows the error and rethrows, and the outer catch falls back to down with isOpen
        /// true, which downloads and then opens. A local path that fails to start also reaches the
        /// fallback; because its colour is not grey, down then checks that the file exists.
        /// </summary>
        private void btn_useTemplateCreate_Click(object sender, EventArgs e)
        {
            // With no selection only a prompt is shown and nothing is opened.
            if (lsv.SelectedItems.Count > 0)
            {
                try
                {
                    // The item's Name (Mono keeps it apart from SubItems[0].Name). lsv_bind sets it to a
                    // file path for local and user rows and to a numeric server ID for grey rows.
                    string tempPath = lsv.SelectedItems[0].Name;
                    MessageBox.Show(tempPath);
                    if (!string.IsNullOrEmpty(tempPath))
                    {
                        try
                        {
                            Process.Start(tempPath);                    
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            MessageBox.Show(ex.Source);
                            // The rethrow is what hands control to the outer catch and its
                            // download fallback. Without it a grey row would only show errors.
                            throw;
                        }
                        
                        
                    }

                }
                catch (Exception )
                {
                    // SubItems[1] is the source column written by lsv_bind: "系统模板" for system rows
                    // or "团队(name)" for team rows. It is passed on as the type that the download
                    // dialog receives.
                    string sessionID = UserContext.SessionId;
                    Color colorTem = lsv.SelectedItems[0].ForeColor;

                    string name = lsv.SelectedItems[0].Name;
                    string tp = lsv.SelectedItems[0].SubItems[1].Text;

                    this.down(sessionID, name, colorTem, tp, true);
                
                }
               
            }
            else
            {
                MessageBox.Show("请选择要打开的模板");

            }
        }

        /// <summary>
        /// Shows AddTemplate modally. Unlike btn_Add_Click, it does not reload the list afterwards,
        /// so a newly added template appears only on the next node load.
        /// </summary>
        private void 添加模板ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddTemplate formTemplate = new AddTemplate();
            formTemplate.ShowDialog();
        }

        /// <summary>
        /// Deletes a local or user-defined template file through TemplateBLL and then reloads the
        /// current node. Grey server rows are skipped without a message, and
        /// contextMenuStrip1_Opening already disables this item for them.
        /// </summary>
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lsv.SelectedItems[0].BackColor != Color.Gray)
            {
                if (lsv.SelectedItems.Count > 0)
                {
                    if (MessageBox.Show("你确定要删除此模板吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        // For non-grey rows, lsv_bind stores the file path in the item Name, so
                        // that path is what gets deleted.
                        string path = lsv.SelectedItems[0].Name;
                        TemplateBLL temp = new TemplateBLL();

                        // The second argument to deleteFile is true when either the tree is on the
                        // user-defined node or the row's source column carries the user-defined
                        // label that lsv_bind writes for userTemp rows.
                        if (treeView1.SelectedNode.Name == "userDefinedTemplate" || lsv.SelectedItems[0].SubItems[1].Text == "用户自定义模板")
                        {
                            temp.deleteFile(path, true);
                        }
                        else
                        {
                            temp.deleteFile(path, false);
                        }
                        // Reloading refreshes both the working lists and the caches, so a later
                        // search will not show the deleted entry.
                        this.loadSelectItemData(treeView1.SelectedNode.Name);
                    }
                }
                else
                {
                    MessageBox.Show("请选择要删除的模板");
                }
            }



        }

        /// <summary>
        /// After the AddTemplate dialog closes, whatever its result, selects the local templates
        /// node and reloads it so that a newly added file shows up.
        /// </summary>
        private void btn_Add_Click(object sender, EventArgs e)
        {
            AddTemplate template = new AddTemplate();
            template.StartPosition = FormStartPosition.CenterScreen;
            template.ShowDialog();


            // Only the top-level nodes are scanned; localTemplate is one of the four roots added
            // in the designer.
            for (int i = 0; i < treeView1.Nodes.Count; i++)
            {
                if (treeView1.Nodes[i].Name == "localTemplate")
                {
                    treeView1.SelectedNode = treeView1.Nodes[i];
                    break;
                }
            }
            // If localTemplate was already selected, setting SelectedNode raises no AfterSelect
            // event, so this explicit call ensures the reload happens. If the selection did
            // change, AfterSelect has already loaded once and this call loads again.
            this.loadSelectItemData("localTemplate");
        }


        /// <summary>
        /// 页面加载列表，并且获取搜索。
        /// </summary>
        /// <param name="nodeName"></param>
        private void loadSelectItemData(string nodeName)
        {
            // Recorded before loading so that findDataBind and down act on the same node.
            this.currentSelectedNodeName = nodeName;
            // Because every working list is cleared first, a branch that does not assign a list
            // leaves it empty. The userDefinedTemplate branch, for instance, shows only userTemp
            // rows.
            listTemplateModel.Clear();
            listSysTemplateModel.Clear();
            listTeamTemplateModel.Clear();
            userTemp.Clear();
            TemplateBLL templateBLL = new TemplateBLL();
            string sessionID = UserContext.SessionId;
            // userID is used only by the teamTemplate branch.
            int userID = UserContext.Current.UserIdInt;

            // The configured template folder is read on every call but used only by the
            // localTemplate branch.
            string localTemplatePath = ConfigurationTools.GetTemplatePath();

            // Compares the node Name with the name of the TemplateType member, which is what enum
            // ToString returns.
            if (nodeName == TemplateType.localTemplate.ToString())
            {
                // Concatenates two sources: GetTemplate2 over the configured folder, followed by
                // GetTemplate over the Data folder under the application's startup directory.
                listTemplateModel = templateBLL.GetTemplate2(localTemplatePath);
                List<Ixririo.EvleVo.Model.Template> list = templateBLL.GetTemplate(Application.StartupPath + @"\Data");
                for (int i = 0; i < list.Count; i++)
                {
                    listTemplateModel.Add(list[i]);
                }

                //缓存，作为查找使用
                this.cacheLoacal.Clear();
                for (int i = 0; i < listTemplateModel.Count; i++)
                {
                    // Clone makes a serialization copy, so later edits to a listed model do not
                    // reach the cache.
                    cacheLoacal.Add(Clone<Ixririo.EvleVo.Model.Template>(listTemplateModel[i]));
                }

            }
            else if (nodeName == "userType")
            {
                //webservice 获取参数
                this.serverState = 1;
                // Each category branch passes the same number to the local query and to the server
                // query: 0 here, 2 journal, 3 degree, 1 experiment, 4 others. The first argument
                // of getLocalTemplateBySourceID is 1 in all of these branches.
                listTemplateModel = templateBLL.getLocalTemplateBySourceID(1, 0);
                // The out parameter overwrites serverState with the call's own status. A value of
                // 0 later produces the network-failure message.
                listSysTemplateModel = templateBLL.GetSystemTemplateByApplicationType(sessionID, 0, 0, out serverState);

                // Runs before caching, so the caches hold the lists after this call. The ref
                // argument allows the local list to be replaced or changed as well as the system
                // list.
                this.listSysTemplateModel = templateBLL.removeSameTemplateWithCsAndBs(this.listSysTemplateModel, ref this.listTemplateModel);

                // The server call has already run even without a session. The network-failure
                // message is shown only when a session ID exists.
                if (string.IsNullOrEmpty(sessionID))
                {
                    MessageBox.Show("请登陆后，获取系统模板。", "提示");
                }
                else
                {
                    if (this.serverState == 0)
                    {
                        MessageBox.Show("网络故障，请稍后再试", "提示");
                    }
                }


                // The caches are filled only after deduplication, so search results match what
                // lsv_bind first displays.
                this.cacheLoacal.Clear();
                this.cacheSystem.Clear();

                for (int i = 0; i < listTemplateModel.Count; i++)
                {
                    cacheLoacal.Add(Clone<Ixririo.EvleVo.Model.Template>(listTemplateModel[i]));

                }

                for (int i = 0; i < listSysTemplateModel.Count; i++)
                {
                    cacheSystem.Add(Clone<systempTemplateModel>(listSysTemplateModel[i]));
                }

            }
            else if (nodeName == TemplateType.journalTemplate.ToString())
            {
                //webservice 获取参数
                this.serverState = 1;
                // Same flow as the userType branch, with category 2 on both queries.
                listTemplateModel = templateBLL.getLocalTemplateBySourceID(1, 2);
                listSysTemplateModel = templateBLL.GetSystemTemplateByApplicationType(sessionID, 2, 0, out serverState);

                this.listSysTemplateModel = templateBLL.removeSameTemplateWithCsAndBs(this.listSysTemplateModel, ref this.listTemplateModel);

                if (string.IsNullOrEmpty(sessionID))
                {
                    MessageBox.Show("请登陆后，获取系统模板。", "提示");
                }
                else
                {
                    if (this.serverState == 0)
                    {
                        MessageBox.Show("网络故障，请稍后再试", "提示");
                    }
                }

                //缓存，作为查找使用
                this.cacheLoacal.Clear();
                this.cacheSystem.Clear();

                for (int i = 0; i < listTemplateModel.Count; i++)
                {
                    cacheLoacal.Add(Clone<Ixririo.EvleVo.Model.Template>(listTemplateModel[i]));
                }

                for (int i = 0; i < listSysTemplateModel.Count; i++)
                {
                    cacheSystem.Add(Clone<systempTemplateModel>(listSysTemplateModel[i]));
                }

            }
            else if (nodeName == TemplateType.degreeTemplate.ToString())
            {
                //webservice 获取参数
                this.serverState = 1;
                // Same flow with category 3 on both queries.
                listTemplateModel = templateBLL.getLocalTemplateBySourceID(1, 3);
                listSysTemplateModel = templateBLL.GetSystemTemplateByApplicationType(sessionID, 3, 0, out serverState);

                this.listSysTemplateModel = templateBLL.removeSameTemplateWithCsAndBs(this.listSysTemplateModel, ref this.listTemplateModel);

                if (string.IsNullOrEmpty(sessionID))
                {
                    MessageBox.Show("请登陆后，获取系统模板。", "提示");
                }
                else
                {
                    if (this.serverState == 0)
                    {
                        MessageBox.Show("网络故障，请稍后再试", "提示");
                    }
                }

                //缓存，作为查找使用
                this.cacheLoacal.Clear();
                this.cacheSystem.Clear();
                for (int i = 0; i < listTemplateModel.Count; i++)
                {
                    cacheLoacal.Add(Clone<Ixririo.EvleVo.Model.Template>(listTemplateModel[i]));

                }

                for (int i = 0; i < listSysTemplateModel.Count; i++)
                {
                    cacheSystem.Add(Clone<systempTemplateModel>(listSysTemplateModel[i]));
                }

            }
            else if (nodeName == TemplateType.experimentTemplate.ToString())
            {
                //webservice 获取参数
                this.serverState = 1;
                // Same flow with category 1 on both queries.
                listTemplateModel = templateBLL.getLocalTemplateBySourceID(1, 1);
                listSysTemplateModel = templateBLL.GetSystemTemplateByApplicationType(sessionID, 1, 0, out serverState);

                this.listSysTemplateModel = templateBLL.removeSameTemplateWithCsAndBs(this.listSysTemplateModel, ref this.listTemplateModel);

                if (string.IsNullOrEmpty(sessionID))
                {
                    MessageBox.Show("请登陆后，获取系统模板。", "提示");
                }
                else
                {
                    if (this.serverState == 0)
                    {
                        MessageBox.Show("网络故障，请稍后再试", "提示");
                    }
                }

                //缓存，作为查找使用
                this.cacheLoacal.Clear();
                this.cacheSystem.Clear();
                for (int i = 0; i < listTemplateModel.Count; i++)
                {
                    cacheLoacal.Add(Clone<Ixririo.EvleVo.Model.Template>(listTemplateModel[i]));

                }

                for (int i = 0; i < listSysTemplateModel.Count; i++)
                {
                    cacheSystem.Add(Clone<systempTemplateModel>(listSysTemplateModel[i]));
                }

            }
            else if (nodeName == "OthersTemplate")
            {
                //webservice 获取参数
                this.serverState = 1;
                // Same flow with category 4 on both queries.
                listTemplateModel = templateBLL.getLocalTemplateBySourceID(1, 4);
                listSysTemplateModel = templateBLL.GetSystemTemplateByApplicationType(sessionID, 4, 0, out serverState);

                this.listSysTemplateModel = templateBLL.removeSameTemplateWithCsAndBs(this.listSysTemplateModel, ref this.listTemplateModel);

                if (string.IsNullOrEmpty(sessionID))
                {
                    MessageBox.Show("请登陆后，获取系统模板。", "提示");
                }
                else
                {
                    if (this.serverState == 0)
                    {
                        MessageBox.Show("网络故障，请稍后再试", "提示");
                    }
                }

                //缓存，作为查找使用
                this.cacheLoacal.Clear();
                this.cacheSystem.Clear();
                for (int i = 0; i < listTemplateModel.Count; i++)
                {
                    cacheLoacal.Add(Clone<Ixririo.EvleVo.Model.Template>(listTemplateModel[i]));

                }

                for (int i = 0; i < listSysTemplateModel.Count; i++)
                {
                    cacheSystem.Add(Clone<systempTemplateModel>(listSysTemplateModel[i]));
                }

            }
            else if (nodeName == "teamTemplate")
            {
                //webservice 获取参数
                this.serverState = 1;
                // The team branch queries local templates with first argument 3 instead of 1, then
                // passes the list through changeScouce. No login check is made here; only the
                // server status triggers a message.
                listTemplateModel = templateBLL.getLocalTemplateBySourceID(3, 0);
                listTemplateModel = templateBLL.changeScouce(listTemplateModel);
                listTeamTemplateModel = templateBLL.GetGroupTemplate(sessionID, userID, 0, out serverState);
                // This overload takes the local list by value and returns only the filtered team
                // list.
                listTeamTemplateModel = templateBLL.removeSameTemplateWithCsAndBs(this.listTeamTemplateModel, this.listTemplateModel);
                if (this.serverState == 0)
                {
                    MessageBox.Show("网络故障，请稍后再试", "提示");
                }
                //缓存，作为查找使用
                this.cacheLoacal.Clear();
                this.cacheTeam.Clear();
                for (int i = 0; i < listTemplateModel.Count; i++)
                {
                    cacheLoacal.Add(Clone<Ixririo.EvleVo.Model.Template>(listTemplateModel[i]));
                }


                for (int i = 0; i < listTeamTemplateModel.Count; i++)
                {
                    cacheTeam.Add(Clone<TeamTemplateModel>(listTeamTemplateModel[i]));
                }
            }
            else if (nodeName == "writingSystemTemplate")
            {
                // Lists the templates found in the path returned by getOfficeTemplatePath.
                string path = templateBLL.getOfficeTemplatePath();
                listTemplateModel = templateBLL.GetTemplate(path);

                //缓存，作为查找使用
                this.cacheLoacal.Clear();
                for (int i = 0; i < listTemplateModel.Count; i++)
                {
                    // The fixed Source text is set before cloning, so cached copies and filtered
                    // rows carry the same source label.
                    this.listTemplateModel[i].Source = "文字系统自带模板";
                    cacheLoacal.Add(Clone<Ixririo.EvleVo.Model.Template>(listTemplateModel[i]));
                }
            }
            else if (nodeName == "userDefinedTemplate")
            {
                // User-defined templates come from local data and are the only rows placed in
                // userTemp.
                userTemp = templateBLL.getUserTempFromLocalData();
                //缓存，作为查找使用
                this.cacheUser.Clear();
                for (int i = 0; i < userTemp.Count; i++)
                {
                    cacheUser.Add(Clone<Ixririo.EvleVo.Model.Template>(userTemp[i]));
                }
            }
            // The list is rendered only once, after all branches, so every path ends with the same
            // rebuild.
            this.lsv_bind();

        }

        /// <summary>
        /// 动态添加数据
        /// </summary>
        private void lsv_bind()
        {
            // Rebuilds the columns and rows from the four working lists every time. BeginUpdate
            // and EndUpdate wrap the additions so the control repaints once.
            lsv.Clear();
            lsv.View = View.Details;
            lsv.SmallImageList = this.imageList1;//小图标
            lsv.ShowItemToolTips = true;
            TemplateBLL templateBLL = new TemplateBLL();
            lsv.BeginUpdate();
            ColumnHeader header1 = new ColumnHeader();
            header1.Text = "模板名称";
            // Both headers fall back to 200 while listViewColumn1Width is 0. Otherwise they take
            // the widths last recorded by lsv_ColumnWidthChanged. For example, after the user
            // drags the columns to 150 and 250, the next rebuild uses 150 and 250.
            if (this.listViewColumn1Width == 0)
            {
                header1.Width = 200;
            }
            else
            {
                header1.Width = this.listViewColumn1Width;
            }
            ColumnHeader header2 = new ColumnHeader();
            header2.Text = "来源";
            if (this.listViewColumn1Width == 0)
            {
                header2.Width = 200;
            }
            else
            {
                header2.Width = this.listViewColumn2Width;
            }

            lsv.Columns.Add(header1);
            lsv.Columns.Add(header2);
            // Local rows store the file path in Name and are not grey, so double-clicking them
            // opens the file directly.
            foreach (Ixririo.EvleVo.Model.Template t in listTemplateModel)
            {
                ListViewItem lvi = new ListViewItem();
                lvi.ImageIndex = templateBLL.getImageIndexFromSuffix(t.Suffix);

                lvi.Text = t.TemplateName;
                lvi.Name = t.Path;
                // This tooltip uses the model's IcoIndex, while the other row kinds use the item's
                // ImageIndex. In both cases 0 reads as a Word template and anything else as WPS.
                lvi.ToolTipText = t.TemplateName + "(" + (t.IcoIndex == 0 ? "Word模板" : "Wps模板") + ")";
                string source = "";
                if (t.Source == "文字系统自带模板")
                {
                    source = "文字系统自带模板";
                }
                else
                {
                    source = t.Source;
                }
                lvi.SubItems.Add(source);



                lsv.Items.Add(lvi);
            }




            // System rows store the server ID in Name and are drawn grey. down and
            // contextMenuStrip1_Opening both test that colour to tell server rows from files on
            // disk.
            foreach (systempTemplateModel t in listSysTemplateModel)
            {
                ListViewItem lvi = new ListViewItem();
                lvi.ImageIndex = templateBLL.getImageIndexFromSuffix(t.Suffix);

                lvi.Text = t.TemplateName;
                lvi.Name = t.SystemtemplateID.ToString();
                lvi.ToolTipText = t.TemplateName + "(" + (lvi.ImageIndex == 0 ? "Word模板" : "Wps模板") + ")";

                lvi.SubItems.Add("系统模板");

                lvi.ForeColor = Color.Gray;
                lsv.Items.Add(lvi);
            }

            // The source column reads "团队(TeamName)". That text later reaches the download dialog
            // as its type argument.
            foreach (TeamTemplateModel t in listTeamTemplateModel)
            {
                ListViewItem lvi = new ListViewItem();
                lvi.ImageIndex = templateBLL.getImageIndexFromSuffix(t.Suffix);

                lvi.Text = t.TemplateName;
                lvi.Name = t.TeamtemplateID.ToString();
                lvi.ToolTipText = t.TemplateName + "(" + (lvi.ImageIndex == 0 ? "Word模板" : "Wps模板") + ")";

                lvi.SubItems.Add("团队(" + t.TeamName + ")");

                lvi.ForeColor = Color.Gray;
                lsv.Items.Add(lvi);
            }



            // User rows are not grey and carry the fixed source label that the delete handler also
            // checks.
            foreach (Ixririo.EvleVo.Model.Template t in this.userTemp)
            {
                ListViewItem lvi = new ListViewItem();
                lvi.ImageIndex = templateBLL.getImageIndexFromSuffix(t.Suffix);

                lvi.Text = t.TemplateName;
                lvi.Name = t.Path;

                lvi.ToolTipText = t.TemplateName + "(" + (lvi.ImageIndex == 0 ? "Word模板" : "Wps模板") + ")";
                lvi.SubItems.Add("用户自定义模板");

                lsv.Items.Add(lvi);
            }
            lsv.EndUpdate();
        }

        /// <summary>
        /// Opens or downloads the row under the pointer. isOpen is false here, so a grey row is
        /// downloaded and the list reloaded, but the downloaded file is not opened.
        /// </summary>
        private void lsv_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string sessionID = UserContext.SessionId;

            ListViewHitTestInfo hInfo = this.lsv.HitTest(e.X, e.Y);

            string path = hInfo.Item.Name;
            down(sessionID, path, hInfo.Item.ForeColor, hInfo.Item.SubItems[1].Text, false);
        }

        /// <summary>
        /// 模板下载
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="id"></param>
        /// <param name="color"></param>
        /// <param name="type"></param>
        /// <param name="isOpen"></param>
        private void down(string sessionID, string id, Color color, string type, bool isOpen)
        {
            //如果选中的节点的颜色为灰色，则代表想要的模板需要从网络中下载。标记为：未下载
            if (color == Color.Gray)
            {
                // For grey rows, id is the SystemtemplateID or TeamtemplateID string written by
                // lsv_bind, so it parses as an integer.
                int templateID = Convert.ToInt32(id);
                // Yields the dialog's State when the dialog returns OK, or "-1" otherwise. "0" and
                // "" get messages below; any other value counts as success.
                string currentState = this.AutoDownLoadStyle(sessionID, type, templateID);
                switch (currentState)
                {
                    case "0":
                        {
                            MessageBox.Show("服务器文件不存在。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); break;
                        }
                    case "":
                        {
                            MessageBox.Show("服务器无法连接。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); break;
                        }
                }
                //重新选中当前节点  重新加载本地模板
                if (treeView1.SelectedNode.Name != "")
                {
                    // Reloading the node refreshes the lists, so a downloaded template shows up as
                    // a local row.
                    this.loadSelectItemData(this.currentSelectedNodeName);
                }

                // A cancelled dialog yields "-1", so nothing is opened and no message is shown.
                if (isOpen && currentState != "0" && currentState != "" && currentState != "-1")
                {
                    // When isOpen is true and the download succeeded, the download state is handed
                    // to Process.Start as the thing to open.
                    Process.Start(currentState);
                }

            }
            else
            {
                // Non-grey rows carry a file path. If the file has disappeared since the list was
                // built, only a message is shown.
                string localPath = id;
                if (File.Exists(localPath))
                {
                    Process.Start(localPath);
                }
                else
                {
                    MessageBox.Show("该文件不存在，可能已删除");
                }
            }

        }

        /// <summary>
        /// Blank input is rejected with a prompt. TextChanged already filters on every edit, so the
        /// button re-runs the same filter on the current text.
        /// </summary>
        private void btn_find_Click(object sender, EventArgs e)
        {
            string fingValue = this.txt_find.Text.Trim();

            if (string.IsNullOrEmpty(fingValue))
            {
                MessageBox.Show("请输入模板名称");
                return;
            }

            this.findDataBind(fingValue);

        }


        /// <summary>
        /// Rebuilds the working lists from the caches and redraws. Local entries are always
        /// filtered; the node switch below chooses one more cache.
        /// </summary>
        private void findDataBind(string fingValue)
        {
            listTemplateModel.Clear();
            listSysTemplateModel.Clear();
            listTeamTemplateModel.Clear();
            userTemp.Clear();

            //local
            if (string.IsNullOrEmpty(fingValue))
            {
                // With an empty filter every cached entry is copied back through Clone, which
                // restores the full list of the last load.
                for (int i = 0; i < cacheLoacal.Count; i++)
                {
                    this.listTemplateModel.Add(Clone<Ixririo.EvleVo.Model.Template>(cacheLoacal[i]));
                }
            }
            else
            {
                for (int i = 0; i < cacheLoacal.Count; i++)
                {
                    string tempName = this.cacheLoacal[i].TemplateName;
                    // StartsWith is a prefix test using the current culture and is case-sensitive.
                    // "期刊" matches "期刊论文A" but not "我的期刊". Matching entries are added as the
                    // cached objects themselves, not as copies.
                    if (tempName.StartsWith(fingValue))
                    {
                        listTemplateModel.Add(cacheLoacal[i]);
                    }

                }
            }


            // localTemplate and writingSystemTemplate have no case here, so under those nodes only
            // the local cache is filtered.
            switch (this.currentSelectedNodeName)
            {

                case "userType":
                    if (string.IsNullOrEmpty(fingValue))
                    {
                        for (int i = 0; i < cacheSystem.Count; i++)
                        {
                            this.listSysTemplateModel.Add(Clone<systempTemplateModel>(cacheSystem[i]));

                        }
                    }
                    else
                    {
                        for (int i = 0; i < cacheSystem.Count; i++)
                        {
                            string tempName = this.cacheSystem[i].TemplateName;
                            if (tempName.StartsWith(fingValue))
                            {
                                listSysTemplateModel.Add(cacheSystem[i]);
                            }

                        }
                    }

                    break;
                case "journalTemplate":
                    if (string.IsNullOrEmpty(fingValue))
                    {
                        for (int i = 0; i < cacheSystem.Count; i++)
                        {
                            this.listSysTemplateModel.Add(Clone<systempTemplateModel>(cacheSystem[i]));

                        }
                    }
                    else
                    {
                        for (int i = 0; i < cacheSystem.Count; i++)
                        {
                            string tempName = this.cacheSystem[i].TemplateName;
                            if (tempName.StartsWith(fingValue))
                            {
                                listSysTemplateModel.Add(cacheSystem[i]);
                            }

                        }
                    }

                    break;
                case "OthersTemplate":
                    if (string.IsNullOrEmpty(fingValue))
                    {
                        for (int i = 0; i < cacheSystem.Count; i++)
                        {
                            this.listSysTemplateModel.Add(Clone<systempTemplateModel>(cacheSystem[i]));

                        }
                    }
                    else
                    {
                        for (int i = 0; i < cacheSystem.Count; i++)
                        {
                            string tempName = this.cacheSystem[i].TemplateName;
                            if (tempName.StartsWith(fingValue))
                            {
                                listSysTemplateModel.Add(cacheSystem[i]);
                            }

                        }
                    }
                    break;
                case "experimentTemplate":
                    if (string.IsNullOrEmpty(fingValue))
                    {
                        for (int i = 0; i < cacheSystem.Count; i++)
                        {
                            this.listSysTemplateModel.Add(Clone<systempTemplateModel>(cacheSystem[i]));

                        }
                    }
                    else
                    {
                        for (int i = 0; i < cacheSystem.Count; i++)
                        {
                            string tempName = this.cacheSystem[i].TemplateName;
                            if (tempName.StartsWith(fingValue))
                            {
                                listSysTemplateModel.Add(cacheSystem[i]);
                            }

                        }
                    }
                    break;
                case "degreeTemplate":
                    if (string.IsNullOrEmpty(fingValue))
                    {
                        for (int i = 0; i < cacheSystem.Count; i++)
                        {
                            this.listSysTemplateModel.Add(Clone<systempTemplateModel>(cacheSystem[i]));

                        }
                    }
                    else
                    {
                        for (int i = 0; i < cacheSystem.Count; i++)
                        {
                            string tempName = this.cacheSystem[i].TemplateName;
                            if (tempName.StartsWith(fingValue))
                            {
                                listSysTemplateModel.Add(cacheSystem[i]);
                            }

                        }
                    }
                    break;
                // Team rows are filtered from cacheTeam with the same prefix rule.
                case "teamTemplate":
                    if (string.IsNullOrEmpty(fingValue))
                    {
                        for (int i = 0; i < cacheTeam.Count; i++)
                        {
                            listTeamTemplateModel.Add(Clone<TeamTemplateModel>(cacheTeam[i]));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < cacheTeam.Count; i++)
                        {
                            string teamTempName = cacheTeam[i].TemplateName;
                            if (teamTempName.StartsWith(fingValue))
                            {
                                listTeamTemplateModel.Add(cacheTeam[i]);
                            }
                        }
                    }
                    break;
                // User rows are filtered from cacheUser with the same prefix rule.
                case "userDefinedTemplate":
                    if (string.IsNullOrEmpty(fingValue))
                    {
                        for (int i = 0; i < cacheUser.Count; i++)
                        {
                            userTemp.Add(Clone<Ixririo.EvleVo.Model.Template>(cacheUser[i]));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < cacheUser.Count; i++)
                        {
                            if (cacheUser[i].TemplateName.StartsWith(fingValue))
                            {
                                userTemp.Add(cacheUser[i]);
                            }
                        }
                    }
                    break;

            }

            // Redraws with the filtered lists and keeps the column widths last recorded.
            this.lsv_bind();
        }
        #endregion

        #region  培训  培训    2014年1月6日
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Template_Load(object sender, EventArgs e)
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Template));
            // Expands every node so the category children under userType are visible at once.
            this.treeView1.ExpandAll();//节点全部显示
            // The images are added in this order so Word is index 0 and WPS index 1, matching the
            // "Word模板"/"Wps模板" choice in lsv_bind's tooltips.
            this.imageList1.Images.Add(Resources.templateWord);
            this.imageList1.Images.Add(Resources.templateWps);

            // Team availability is decided here, once per form instance.
            this.isHaveTeam = TemplateBLL.isHaveTeamBll();
        }


        /// <summary>
        /// Filters only when Enter is pressed and the trimmed text is not blank.
        /// </summary>
        private void txt_find_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyValue == (int)Keys.Enter) && this.txt_find.Text.Trim() != "")
            {
                this.findDataBind(this.txt_find.Text.Trim());
            }
        }

        /// <summary>
        /// Filters on every edit. Clearing the box calls findDataBind with "", which restores the
        /// full cached lists.
        /// </summary>
        private void txt_find_TextChanged(object sender, EventArgs e)
        {
            this.findDataBind(this.txt_find.Text.Trim());
        }


        /// <summary>
        /// 序列化拷贝
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="RealObject"></param>
        /// <returns></returns>
        public static T Clone<T>(T RealObject)
        {
            // Makes a deep copy by writing the object with DataContractSerializer into memory and
            // reading it back. T must be serializable by that serializer, or the call throws.
            using (Stream objectStream = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(objectStream, RealObject);
                // WriteObject leaves the stream positioned at its end; without rewinding,
                // ReadObject would find no data to read.
                objectStream.Seek(0, SeekOrigin.Begin);
                return (T)serializer.ReadObject(objectStream);
            }

        }

        private void lsv_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {

        }

        /// <summary>
        /// Column widths remembered across rebuilds; 0 means lsv_bind uses its default width.
        /// </summary>
        private int listViewColumn1Width = 0;
        private int listViewColumn2Width = 0;

        /// <summary>
        /// Records the current widths of both columns so the next lsv_bind rebuild reuses them.
        /// </summary>
        private void lsv_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {

            // Columns[1] throws while the ListView has fewer than two columns, for example right
            // after Clear or while the first header is being added. The empty catch keeps the
            // previously recorded widths in that case.
            try
            {
                listViewColumn1Width = this.lsv.Columns[0].Width;
                listViewColumn2Width = this.lsv.Columns[1].Width;
            }
            catch (Exception)
            {

            }


        }

        /// <summary>
        /// Shows the download progress dialog modally for the given ID, identity text and session.
        /// Returns that dialog's State only when it closes with OK, and "-1" for any other result.
        /// </summary>
        private string AutoDownLoadStyle(string sessionID, string identity, int id)
        {
            //下载模版
            DownLoadTemplateProgress progressBarDownLoadActionTemplate = new DownLoadTemplateProgress(id, identity, sessionID);
            DialogResult dr = progressBarDownLoadActionTemplate.ShowDialog();
            if (dr == DialogResult.OK)
            {
                return progressBarDownLoadActionTemplate.State;
            }
            return "-1";
        }

        #endregion

        private void btn_Add_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enables the delete item only when a row is selected and that row is not a grey server
        /// row. Items[1] is the delete entry, because the add entry was added first.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            contextMenuStrip1.Items[1].Enabled = true;
            if (lsv.SelectedItems.Count == 0)
            {
                contextMenuStrip1.Items[1].Enabled = false;
            }
            else
            {
                if (lsv.SelectedItems[0].ForeColor == Color.Gray)
                {

                    contextMenuStrip1.Items[1].Enabled = false;

                }
            }
        }
    }
}
