/*
 * Manages five dictionaries (journal names, publishers, GrantDrgreeUnit entries, cities and
 * countries) in one virtual-mode list whose contents follow the node chosen in the left tree.
 * Choosing a node rebuilds the columns, loads that type's full list into its all* field while that
 * list is empty, and binds it through setDataBind, which stores the bound list as that type's
 * *Cache. RetrieveVirtualItem then builds each row on demand from the cache by row index. Search,
 * add, update and delete all act on the type named by the selected node: editors open modally,
 * their FormClosed handlers patch the cache, the full list and the list size from the saved
 * object, and deletes call the business layer first and then prune the same lists in memory. The
 * journal view also shows four count links, recomputed in SetLinkLabel and adjusted one by one on
 * each journal create or delete.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using System.Threading;

namespace EvleVo.KMS.Clients.UI
{
    public partial class JournalNameManager : Form
    {
        #region const
        #region Node
        /// <summary>
        /// Names of the tree nodes built in InitializeComponent. Every switch on
        /// tvDictionary.SelectedNode.Name compares against these, so they must equal the node Name
        /// values exactly or the switches fall to their default branches. The parent node name is
        /// used only by the Load handler, to reach the journal node through the string indexer of
        /// the node collection.
        /// </summary>
        private const string Node_MediaCountryCityDictionary = "NodeMediaCountryCityDictionary";
        private const string Node_JournalName = "NodeJournalName";
        private const string Node_Publisher = "NodePublisher";
        private const string Node_GrantDrgreeUnit = "NodeGrantDrgreeUnit";
        private const string Node_City = "NodeCity";
        private const string Node_Country = "NodeCountry";
        #endregion
        #endregion

        #region 定义
        /// <summary>
        /// Type key of the node being left, written by tvDictionary_BeforeSelect ("JournalName",
        /// "Publisher", "GrantDrgreeUnit", "City" or "Country"). RetrieveVirtualItem's default
        /// branch passes it to GetObjectByIndex, so when a node without a case of its own, such as
        /// the parent, is selected, rows still come from the previous type's cache.
        /// </summary>
        private string lastDataTypeName = string.Empty;//列表中的数据类型
        /// <summary>
        /// Current dialog for each type. The FormClosed handlers read the saved object from these
        /// fields (editor.journal, editorPublisher.publisher and so on), so each field is
        /// reassigned to the new dialog just before ShowDialog and must still point at it when the
        /// handler runs.
        /// </summary>
        EditorJournalName editor; //编辑期刊名称的对话框
        EditorPublisher editorPublisher;//编辑出版社的对话框
        EditorGrantDrgreeUnit editorGrantDrgreeUnit;//编辑学位授予单位的对话框
        EditorCity editorCity;//编辑城市的对话框
        EditorCountry editorCountry;//编辑国家的对话框
        /// <summary>
        /// Set to "Create" or "Update" before a dialog opens; the FormClosed handlers switch on it,
        /// and any other value makes them do nothing even when the dialog reports success.
        /// </summary>
        string op = string.Empty;//当前操作是 create update delete 中的哪一个
        /// <summary>
        /// Row index of the item opened for update. The update branches replace the cache entry at
        /// this index and reselect this row, which stays valid because an update never changes the
        /// row count.
        /// </summary>
        int itemindex;//当前编辑的列表项索引
        /// <summary>
        /// Last row built by CreateItem, paired with lastRetrieveVirtualItemIndex.
        /// RetrieveVirtualItem hands it back when the same index is asked for again, and also when
        /// the cache has no object at the asked index.
        /// </summary>
        BrightIdeasSoftware.OLVListItem lastRetrieveVirtualItem;//上一次检索到的列表项目

        /// <summary>
        /// Journal groups behind the count links: names containing CJK ideographs, those among them
        /// that also have a ForeignName, and names with no such character. SetLinkLabel and the
        /// link handlers clear and refill them from allJournalNames.
        /// </summary>
        List<JournalName> chineseJournalNames = new List<JournalName>();
        List<JournalName> chinese_foreignJournalNames = new List<JournalName>();
        List<JournalName> foreignJournalNames = new List<JournalName>();
        /// <summary>
        /// Full list per type. AfterSelect fetches it from the business layer only while it is
        /// empty, keyword searches for the non-journal types pass it to the business layer, and the
        /// edit and delete handlers keep it in step with the caches.
        /// </summary>
        List<JournalName> allJournalNames = new List<JournalName>();
        List<Publisher> allPublisher = new List<Publisher>();
        List<GrantDrgreeUnit> allGrantDrgreeUnit = new List<GrantDrgreeUnit>();
        List<City> allCity = new List<City>();
        List<Country> allCountry = new List<Country>();

        /// <summary>
        /// Business-layer objects used for loading, keyword search and deletion of each type; one
        /// instance of each lives as long as the form.
        /// </summary>
        JournalNameBLL BLLJournalName = new JournalNameBLL();
        PublisherBLL BLLPublisher = new PublisherBLL();
        GrantDrgreeUnitBLL BLLGrantDrgreeUnit = new GrantDrgreeUnitBLL();
        CityBLL BLLCity = new CityBLL();
        CountryBLL BLLCountry = new CountryBLL();

        /// <summary>
        /// The lists rows are drawn from, by row index. setDataBind stores the bound list itself
        /// here, so after a node is chosen the cache and the matching all* list are one list
        /// object. The Contains and Id checks in the edit and delete handlers depend on this: an
        /// entry added or removed through the cache is then already present in, or already gone
        /// from, the full list.
        /// </summary>
        List<JournalName> JournalNameCache = new List<JournalName>();
        List<Publisher> PublisherCache = new List<Publisher>();
        List<GrantDrgreeUnit> GrantDrgreeUnitCache = new List<GrantDrgreeUnit>();
        List<City> CityCache = new List<City>();
        List<Country> CountryCache = new List<Country>();

        /// <summary>
        /// Row index whose built row is held in lastRetrieveVirtualItem; -1 means none is held, so
        /// the next request for any index, including 0, builds a fresh row. Each setDataBind call
        /// resets it, so row 0 of a newly bound list is never served from the old list's row 0.
        /// </summary>
        int lastRetrieveVirtualItemIndex = -1;
        #endregion

        #region 构造
        public JournalNameManager()
        {
            // The designer controls must exist before the lines below replace the icon and toolbar
            // images they were given from resources.
            InitializeComponent();

            //设置窗体的图标
            this.Icon = EvleVo.KMS.Clients.UI.Resources.EvleVo;
            // The designer images for the four toolbar buttons are replaced with the shared
            // resource images; the search tooltip set here is later rewritten by
            // SetButtonToolTipText and the search handlers.
            this.tsbtnSearch.Image = EvleVo.KMS.Clients.UI.Resources.StyleSearch;
            this.tsbtnSearch.ToolTipText = "搜索";
            this.tsbtnAdd.Image = EvleVo.KMS.Clients.UI.Resources.StyleCreate;
            this.tsbtnDel.Image = EvleVo.KMS.Clients.UI.Resources.StyleDel;
            this.tsbtnUpdate.Image = EvleVo.KMS.Clients.UI.Resources.StyleUpdate;
            
        }
        #endregion

        #region  窗体加载
        private void JournalNameManager_Load(object sender, EventArgs e)
        {
            // Expanding first makes the five child nodes visible. Setting SelectedNode then raises
            // BeforeSelect, which returns at once because no node was selected yet, and
            // AfterSelect, which builds the journal columns and loads and binds the journal list.
            this.tvDictionary.ExpandAll();
            this.tvDictionary.SelectedNode = tvDictionary.Nodes[Node_MediaCountryCityDictionary].Nodes[Node_JournalName];
        }
        #endregion

        #region 点击搜索按钮
        /// <summary>
        /// Reloads the full list of the selected type from the business layer and binds it, then
        /// clears the search box. Nothing happens for a node without a case, apart from the
        /// clearing.
        /// </summary>
        private void tsbtnSearch_Click(object sender, EventArgs e)
        {
            switch (this.tvDictionary.SelectedNode.Name)
            {
                case Node_JournalName:
                    // The fetched list is bound and becomes the cache, but it is not stored in
                    // allJournalNames, so the count links and later in-memory work still use the
                    // earlier full list. A null or empty result skips binding and leaves the
                    // previous rows on screen.
                    List<JournalName> journalNames = BLLJournalName.GetAllJournalNames();
                    if (journalNames != null && journalNames.Count > 0)
                    {
                        setDataBind(journalNames);
                        // setDataBind has already selected row 0; EnsureVisible also scrolls back
                        // to the top if the list had been scrolled.
                        this.lsvJournalName.Items[0].Selected = true;
                        this.lsvJournalName.Items[0].EnsureVisible();
                    }
                    break;
                case Node_Publisher:
                    List<Publisher> publishers = BLLPublisher.GetAllPublisherItems();
                    if (publishers != null && publishers.Count > 0)
                    {
                        setDataBind(publishers);
                        this.lsvJournalName.Items[0].Selected = true;
                        this.lsvJournalName.Items[0].EnsureVisible();
                    }
                    break;
                case Node_GrantDrgreeUnit:
                    List<GrantDrgreeUnit> grantDrgreeUnits = BLLGrantDrgreeUnit.GetAllGrantDrgreeUnitItems();
                    if (grantDrgreeUnits != null && grantDrgreeUnits.Count > 0)
                    {
                        setDataBind(grantDrgreeUnits);
                        this.lsvJournalName.Items[0].Selected = true;
                        this.lsvJournalName.Items[0].EnsureVisible();
                    }
                    break;
                case Node_City:
                    List<City> cities = BLLCity.GetAllCityItems();
                    if (cities != null && cities.Count > 0)
                    {
                        setDataBind(cities);
                        this.lsvJournalName.Items[0].Selected = true;
                        this.lsvJournalName.Items[0].EnsureVisible();
                    }
                    break;
                case Node_Country:
                    List<Country> countries = BLLCountry.GetAllCountryItems();
                    if (countries != null && countries.Count > 0)
                    {
                        setDataBind(countries);
                        this.lsvJournalName.Items[0].Selected = true;
                        this.lsvJournalName.Items[0].EnsureVisible();
                    }
                    break;
                default:
                    break;
            }
            // Setting the text raises tstxtJournalName_TextChanged, whose empty-text branch sets
            // the same icon and tooltip as the next two lines, so no keyword search runs.
            this.tstxtJournalName.Text = null;
            this.tsbtnSearch.ToolTipText = "搜索";
            this.tsbtnSearch.Image = EvleVo.KMS.Clients.UI.Resources.Search;
        }
        #endregion

        #region 点击添加按钮
        /// <summary>
        /// Opens the create dialog for the selected type. ShowDialog is modal and returns only
        /// after the dialog has closed, so the FormClosed handler attached here has run by the time
        /// this method returns.
        /// </summary>
        private void tsbtnAdd_Click(object sender, EventArgs e)
        {
            // op has to be set before ShowDialog, because the FormClosed handler reads it to take
            // its create branch.
            op = "Create";
            switch (this.tvDictionary.SelectedNode.Name)
            {
                case Node_JournalName:
                    // Null is passed as the object to edit in create mode; the handler reads the
                    // new object from editor.journal once the dialog has closed.
                    editor = new EditorJournalName("Create", null);
                    // A handler is attached to each new dialog instance, so each dialog fires it
                    // once and the previous instances, no longer referenced by the field, keep
                    // their own handler.
                    editor.FormClosed += new FormClosedEventHandler(frm2_FormClosed);
                    editor.ShowDialog();
                    break;
                case Node_Publisher:
                    editorPublisher = new EditorPublisher("Create", null);
                    editorPublisher.FormClosed += new FormClosedEventHandler(EditorPublisher_FormClosed);
                    editorPublisher.ShowDialog();
                    break;
                case Node_GrantDrgreeUnit:
                    editorGrantDrgreeUnit = new EditorGrantDrgreeUnit("Create", null);
                    editorGrantDrgreeUnit.FormClosed += new FormClosedEventHandler(EditorGrantDrgreeUnit_FormClosed);
                    editorGrantDrgreeUnit.ShowDialog();
                    break;
                case Node_City:
                    editorCity = new EditorCity("Create", null);
                    editorCity.FormClosed += new FormClosedEventHandler(EditorCity_FormClosed);
                    editorCity.ShowDialog();
                    break;
                case Node_Country:
                    editorCountry = new EditorCountry("Create", null);
                    editorCountry.FormClosed += new FormClosedEventHandler(EditorCountry_FormClosed);
                    editorCountry.ShowDialog();
                    break;
                default:
                    break;
            }
        }

        #region frm2_FormClosed 关闭 期刊名称编辑窗口
        /// <summary>
        /// Applies a saved journal dialog to the list state. EditorJournalName.ok is a static flag
        /// on the dialog class, checked here and reset to false at the end of each branch, so a
        /// dialog that closes with the flag false changes nothing.
        /// </summary>
        private void frm2_FormClosed(object sender, FormClosedEventArgs e)
        {
            //判断当前是不是 创建或其他操作，这里只判断 create操作 和 update 操作
            if (EditorJournalName.ok == true)
            {
                // Only "Create" and "Update" are handled; with any other op value the flag stays
                // true until a later handler resets it.
                switch (this.op)
                {
                    #region 创建
                    case "Create":
                        // The new journal is appended to the end of the bound cache. Example: 10
                        // rows shown, the cache grows to 11, the size is set to 11, and index 10
                        // is selected and scrolled into view.
                        this.JournalNameCache.Add(editor.journal);

                        // When the cache is allJournalNames itself, the Add above has already put
                        // the journal there and Contains stops a second copy; when a filtered list
                        // such as chineseJournalNames is bound, this is what adds it to the full
                        // list.
                        if (!allJournalNames.Contains(editor.journal))
                        {
                            allJournalNames.Add(editor.journal);
                        }
                        //重新设置 listview 的长度，这里是计算缓存的总大小
                        this.lsvJournalName.VirtualListSize = this.JournalNameCache.Count;
                        // Clearing first leaves only the new row selected; the list has
                        // MultiSelect off.
                        this.lsvJournalName.SelectedIndices.Clear();//清空当前选择的列表项
                        this.lsvJournalName.SelectedIndices.Add(JournalNameCache.Count - 1);
                        this.lsvJournalName.Items[this.JournalNameCache.Count - 1].EnsureVisible();

                        EditorJournalName.ok = false; //重置
                        // A name counts as Chinese when it has at least one run of characters in
                        // the CJK range 一 to 龥. A Chinese name raises the Chinese count and, if
                        // its ForeignName is not empty, the Chinese-with-foreign count; any other
                        // name raises the foreign count. The link texts are parsed with int.Parse,
                        // so they must always hold a whole number; the designer starts them at "0"
                        // and SetLinkLabel writes counts.
                        if (Regex.Matches(editor.journal.FullName, "[一-龥]+", RegexOptions.IgnoreCase) != null &&
                            Regex.Matches(editor.journal.FullName, "[一-龥]+", RegexOptions.IgnoreCase).Count > 0)
                        {

                            this.linkLabelChinese.Text = (int.Parse(this.linkLabelChinese.Text) + 1).ToString();
                            chineseJournalNames.Add(editor.journal);
                            if (!string.IsNullOrEmpty(editor.journal.ForeignName))
                            {
                                this.linkLabelChineseForeign.Text = (int.Parse(this.linkLabelChineseForeign.Text) + 1).ToString();
                                chinese_foreignJournalNames.Add(editor.journal);
                            }
                        }
                        else
                        {
                            this.linkLabelForeign.Text = (int.Parse(this.linkLabelForeign.Text) + 1).ToString();
                        }
                        foreignJournalNames.Add(editor.journal);

                        // The total rises by one for each created journal, whichever branch above
                        // was taken.
                        this.linkAll.Text = (int.Parse(this.linkAll.Text) + 1).ToString();

                        break;
                    #endregion
                    #region 修改
                    case "Update":
                        // Walks allJournalNames to the first entry whose FullName equals the saved
                        // journal's FullName; existindex counts the entries passed before it, so
                        // on a match it is that entry's position.
                        bool exist = false;
                        int existindex = 0;
                        foreach (JournalName j in allJournalNames)
                        {
                            if (j.FullName == editor.journal.FullName)
                            {
                                exist = true;
                                break;
                            }
                            else
                            {
                                existindex++;
                            }
                        }
                        // RemoveAt and Insert at the same index swap the saved object in without
                        // moving any other row. Example: itemindex 3 in a 10-row cache leaves 10
                        // rows with the new object at index 3.
                        this.JournalNameCache.RemoveAt(this.itemindex);
                        this.JournalNameCache.Insert(this.itemindex, editor.journal);
                        if (exist)
                        {
                            allJournalNames.Remove(editor.journal);
                            allJournalNames.Insert(existindex, editor.journal);
                        }
                        //重新设置 listview 的长度，这里是计算缓存的总大小
                        this.lsvJournalName.VirtualListSize = this.JournalNameCache.Count;

                        // The row count is unchanged by an update, so itemindex still names a
                        // valid row to reselect after the size is set again.
                        this.lsvJournalName.Items[this.itemindex].Selected = true;
                        this.lsvJournalName.Items[this.itemindex].EnsureVisible();

                        EditorJournalName.ok = false;//重置

                        break;
                    #endregion
                    default:
                        break;
                }
            }

        }
        #endregion

        #region EditorPublisher_FormClosed 关闭 出版社编辑窗口
        /// <summary>
        /// Same create and update flow as the journal handler, applied to publishers; no count
        /// links are touched.
        /// </summary>
        private void EditorPublisher_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (EditorPublisher.ok == true)
            {
                switch (this.op)
                {
                    #region 创建
                    case "Create":
                        // The new publisher goes to the end of the bound cache. Example: 20
                        // publishers bound from allPublisher; after Add the single shared list
                        // holds 21, Contains is true, and the full list is not appended again.
                        this.PublisherCache.Add(editorPublisher.publisher);

                        if (!allPublisher.Contains(editorPublisher.publisher))
                        {
                            allPublisher.Add(editorPublisher.publisher);
                        }
                        //重新设置 listview 的长度，这里是计算缓存的总大小
                        this.lsvJournalName.VirtualListSize = this.PublisherCache.Count;
                        this.lsvJournalName.SelectedIndices.Clear();//清空当前选择的列表项
                        this.lsvJournalName.SelectedIndices.Add(PublisherCache.Count - 1);
                        this.lsvJournalName.Items[this.PublisherCache.Count - 1].EnsureVisible();

                        EditorPublisher.ok = false; //重置
                        break;
                    #endregion
                    #region 修改
                    case "Update":
                        bool exist = false;
                        int existindex = 0;
                        // The full-list entry is found by PublisherId rather than by name; if no
                        // Id matches, the full list is left as it was.
                        for (int i = 0; i < allPublisher.Count; i++)
                        {
                            if (allPublisher[i].PublisherId == editorPublisher.publisher.PublisherId)
                            {
                                exist = true;
                                existindex = i;
                                break;
                            }
                        }
                        // Replaces the cache entry at the edited row. When the cache is
                        // allPublisher and Ids are unique, existindex equals itemindex, so the
                        // second RemoveAt and Insert pair just puts the same object back at the
                        // same place.
                        this.PublisherCache.RemoveAt(this.itemindex);
                        this.PublisherCache.Insert(this.itemindex, editorPublisher.publisher);
                        if (exist)
                        {
                            allPublisher.RemoveAt(existindex);
                            allPublisher.Insert(existindex, editorPublisher.publisher);
                        }
                        //重新设置 listview 的长度，这里是计算缓存的总大小
                        this.lsvJournalName.VirtualListSize = this.PublisherCache.Count;

                        this.lsvJournalName.Items[this.itemindex].Selected = true;
                        this.lsvJournalName.Items[this.itemindex].EnsureVisible();

                        EditorPublisher.ok = false;//重置

                        break;
                    #endregion
                    default:
                        break;
                }
            }
        }
        #endregion

        #region EditorGrantDrgreeUnit_FormClosed 关闭 学位授予单位编辑窗口
        /// <summary>
        /// Same flow as the publisher handler, applied to GrantDrgreeUnit entries and matched by
        /// GrantDrgreeUnitId on update.
        /// </summary>
        private void EditorGrantDrgreeUnit_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (EditorGrantDrgreeUnit.ok == true)
            {
                switch (this.op)
                {
                    #region 创建
                    case "Create":
                        // Appended to the bound cache, with Contains keeping the full list free of
                        // a second copy when both are one list.
                        this.GrantDrgreeUnitCache.Add(editorGrantDrgreeUnit.grantDrgreeUnit);
                        if (!allGrantDrgreeUnit.Contains(editorGrantDrgreeUnit.grantDrgreeUnit))
                        {
                            allGrantDrgreeUnit.Add(editorGrantDrgreeUnit.grantDrgreeUnit);
                        }

                        //重新设置 listview 的长度，这里是计算缓存的总大小
                        this.lsvJournalName.VirtualListSize = this.GrantDrgreeUnitCache.Count;
                        this.lsvJournalName.SelectedIndices.Clear();//清空当前选择的列表项
                        this.lsvJournalName.SelectedIndices.Add(GrantDrgreeUnitCache.Count - 1);
                        this.lsvJournalName.Items[this.GrantDrgreeUnitCache.Count - 1].EnsureVisible();

                        EditorGrantDrgreeUnit.ok = false; //重置
                        break;
                    #endregion
                    #region 修改
                    case "Update":
                        bool exist = false;
                        int existindex = 0;
                        for (int i = 0; i < allGrantDrgreeUnit.Count; i++)
                        {
                            // First full-list entry with the saved entry's Id is replaced in
                            // place; without a match the full list is untouched.
                            if (allGrantDrgreeUnit[i].GrantDrgreeUnitId == editorGrantDrgreeUnit.grantDrgreeUnit.GrantDrgreeUnitId)
                            {
                                exist = true;
                                existindex = i;
                                break;
                            }
                        }
                        this.GrantDrgreeUnitCache.RemoveAt(this.itemindex);
                        this.GrantDrgreeUnitCache.Insert(this.itemindex, editorGrantDrgreeUnit.grantDrgreeUnit);
                        if (exist)
                        {
                            allGrantDrgreeUnit.RemoveAt(existindex);
                            allGrantDrgreeUnit.Insert(existindex, editorGrantDrgreeUnit.grantDrgreeUnit);
                        }
                        //重新设置 listview 的长度，这里是计算缓存的总大小
                        this.lsvJournalName.VirtualListSize = this.GrantDrgreeUnitCache.Count;

                        this.lsvJournalName.Items[this.itemindex].Selected = true;
                        this.lsvJournalName.Items[this.itemindex].EnsureVisible();

                        EditorGrantDrgreeUnit.ok = false;//重置

                        break;
                    #endregion
                    default:
                        break;
                }
            }
        }
        #endregion

        #region EditorCity_FormClosed 关闭 城市编辑窗口
        /// <summary>
        /// Same create flow for cities. After an update it also reloads publishers and
        /// GrantDrgreeUnit entries from the business layer, whose rows show CityName and
        /// CityEnName, before resizing the list back to the city cache.
        /// </summary>
        private void EditorCity_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (EditorCity.ok == true)
            {
                switch (this.op)
                {
                    #region 创建
                    case "Create":
                        // Appended to the bound city cache; the Contains check covers the case
                        // where the cache is a filtered list.
                        this.CityCache.Add(editorCity.city);
                        if (!allCity.Contains(editorCity.city))
                        {
                            allCity.Add(editorCity.city);
                        }

                        //重新设置 listview 的长度，这里是计算缓存的总大小
                        this.lsvJournalName.VirtualListSize = this.CityCache.Count;
                        this.lsvJournalName.SelectedIndices.Clear();//清空当前选择的列表项
                        this.lsvJournalName.SelectedIndices.Add(CityCache.Count - 1);
                        this.lsvJournalName.Items[this.CityCache.Count - 1].EnsureVisible();

                        EditorCity.ok = false; //重置
                        break;
                    #endregion
                    #region 修改
                    case "Update":
                        bool exist = false;
                        int existindex = 0;
                        for (int i = 0; i < allCity.Count; i++)
                        {
                            // Matched by CityId; the first matching full-list entry is replaced in
                            // place.
                            if (allCity[i].CityId == editorCity.city.CityId)
                            {
                                exist = true;
                                existindex = i;
                                break;
                            }
                        }
                        this.CityCache.RemoveAt(this.itemindex);
                        this.CityCache.Insert(this.itemindex, editorCity.city);
                        if (exist)
                        {
                            allCity.RemoveAt(existindex);
                            allCity.Insert(existindex, editorCity.city);
                        }

                        // Each setDataBind here makes the reloaded list that type's cache (when it
                        // is not empty), sets the shared list's size to that list's count and
                        // selects its row 0, while the city columns stay in place. The size is
                        // then set back to CityCache.Count before the edited row is reselected.
                        this.allPublisher = this.BLLPublisher.GetAllPublisherItems();
                        this.setDataBind(allPublisher);
                        this.allGrantDrgreeUnit = this.BLLGrantDrgreeUnit.GetAllGrantDrgreeUnitItems();
                        this.setDataBind(allGrantDrgreeUnit);

                        //重新设置 listview 的长度，这里是计算缓存的总大小
                        this.lsvJournalName.VirtualListSize = this.CityCache.Count;

                        this.lsvJournalName.Items[this.itemindex].Selected = true;
                        this.lsvJournalName.Items[this.itemindex].EnsureVisible();

                        EditorCity.ok = false;//重置

                        break;
                    #endregion
                    default:
                        break;
                }
            }
        }
        #endregion

        #region EditorCountry_FormClosed 关闭 国家编辑窗口
        /// <summary>
        /// Same create flow for countries. After an update it reloads publishers, GrantDrgreeUnit
        /// entries and cities, binding each in turn, and then resizes the list back to the country
        /// cache.
        /// </summary>
        private void EditorCountry_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (EditorCountry.ok == true)
            {
                switch (this.op)
                {
                    #region 创建
                    case "Create":
                        // Appended to the bound country cache; Contains keeps one copy when the
                        // cache and the full list are the same list.
                        this.CountryCache.Add(editorCountry.country);
                        if (!allCountry.Contains(editorCountry.country))
                        {
                            allCountry.Add(editorCountry.country);
                        }

                        //重新设置 listview 的长度，这里是计算缓存的总大小
                        this.lsvJournalName.VirtualListSize = this.CountryCache.Count;
                        this.lsvJournalName.SelectedIndices.Clear();//清空当前选择的列表项
                        this.lsvJournalName.SelectedIndices.Add(CountryCache.Count - 1);
                        this.lsvJournalName.Items[this.CountryCache.Count - 1].EnsureVisible();

                        EditorCountry.ok = false; //重置
                        break;
                    #endregion
                    #region 修改
                    case "Update":
                        bool exist = false;
                        int existindex = 0;
                        for (int i = 0; i < allCountry.Count; i++)
                        {
                            // Matched by CountryId; the first matching full-list entry is replaced
                            // in place.
                            if (allCountry[i].CountryId == editorCountry.country.CountryId)
                            {
                                exist = true;
                                existindex = i;
                                break;
                            }
                        }
                        this.CountryCache.RemoveAt(this.itemindex);
                        this.CountryCache.Insert(this.itemindex, editorCountry.country);
                        if (exist)
                        {
                            allCountry.RemoveAt(existindex);
                            allCountry.Insert(existindex, editorCountry.country);
                        }

                        // Because setDataBind stores the bound list as the cache, after a country
                        // update PublisherCache, GrantDrgreeUnitCache and CityCache all point at
                        // the freshly loaded lists, as do the three all* fields.
                        this.allPublisher = this.BLLPublisher.GetAllPublisherItems();
                        this.setDataBind(allPublisher);
                        this.allGrantDrgreeUnit = this.BLLGrantDrgreeUnit.GetAllGrantDrgreeUnitItems();
                        this.setDataBind(allGrantDrgreeUnit);
                        this.allCity = this.BLLCity.GetAllCityItems();
                        this.setDataBind(allCity);

                        //重新设置 listview 的长度，这里是计算缓存的总大小
                        this.lsvJournalName.VirtualListSize = this.CountryCache.Count;

                        this.lsvJournalName.Items[this.itemindex].Selected = true;
                        this.lsvJournalName.Items[this.itemindex].EnsureVisible();

                        EditorCountry.ok = false;//重置

                        break;
                    #endregion
                    default:
                        break;
                }
            }
        }
        #endregion
        #endregion

        #region 点击修改按钮
        /// <summary>
        /// Opens the update dialog for the selected row. The check needs one selected index in
        /// 0..Items.Count-1; for a virtual list Items.Count reports VirtualListSize.
        /// </summary>
        private void tsbtnUpdate_Click(object sender, EventArgs e)
        {
            if (this.lsvJournalName.SelectedIndices.Count > 0 &&
                    this.lsvJournalName.SelectedIndices[0] != -1 &&
                    this.lsvJournalName.SelectedIndices[0] < this.lsvJournalName.Items.Count)
            {

                //以下是修改的操作

                int i = this.lsvJournalName.SelectedIndices[0];

                // itemindex and op are stored before ShowDialog so the FormClosed handler can put
                // the saved object back at the same row.
                itemindex = i;
                op = "Update";
                switch (this.tvDictionary.SelectedNode.Name)
                {
                    case Node_JournalName:
                        // The row index is used directly as the cache index, since
                        // RetrieveVirtualItem draws row i from cache entry i.
                        JournalName jn = this.JournalNameCache[i];
                        //设置编辑对话框中的值为当前记录

                        //显示编辑对话框
                        editor = new EditorJournalName("Update", jn);
                        editor.FormClosed += new FormClosedEventHandler(this.frm2_FormClosed);
                        editor.ShowDialog();
                        break;
                    case Node_Publisher:
                        Publisher p = this.PublisherCache[i];
                        //显示编辑对话框
                        editorPublisher = new EditorPublisher("Update", p);
                        editorPublisher.FormClosed += new FormClosedEventHandler(this.EditorPublisher_FormClosed);
                        editorPublisher.ShowDialog();
                        break;
                    case Node_GrantDrgreeUnit:
                        GrantDrgreeUnit g = this.GrantDrgreeUnitCache[i];
                        //显示编辑对话框
                        editorGrantDrgreeUnit = new EditorGrantDrgreeUnit("Update", g);
                        editorGrantDrgreeUnit.FormClosed += new FormClosedEventHandler(this.EditorGrantDrgreeUnit_FormClosed);
                        editorGrantDrgreeUnit.ShowDialog();
                        break;
                    case Node_City:
                        City c = this.CityCache[i];
                        //显示编辑对话框
                        editorCity = new EditorCity("Update", c);
                        editorCity.FormClosed += new FormClosedEventHandler(this.EditorCity_FormClosed);
                        editorCity.ShowDialog();
                        break;
                    case Node_Country:
                        Country cr = this.CountryCache[i];
                        //显示编辑对话框
                        editorCountry = new EditorCountry("Update", cr);
                        editorCountry.FormClosed += new FormClosedEventHandler(this.EditorCountry_FormClosed);
                        editorCountry.ShowDialog();
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region 点击删除
        /// <summary>
        /// Hands deletion of the selected row to the method for the selected type, under the same
        /// index check as update. Each method asks for confirmation, deletes through the business
        /// layer and then prunes the in-memory lists.
        /// </summary>
        private void tsbtnDel_Click(object sender, EventArgs e)
        {
            if (this.lsvJournalName.SelectedIndices.Count > 0 &&
                this.lsvJournalName.SelectedIndices[0] != -1 &&
                this.lsvJournalName.SelectedIndices[0] < this.lsvJournalName.Items.Count)
            {
                switch (this.tvDictionary.SelectedNode.Name)
                {
                    case Node_JournalName:
                        DeleteJournalName();
                        break;
                    case Node_Publisher:
                        DeletePublisher();
                        break;
                    case Node_GrantDrgreeUnit:
                        DeleteGrantDrgreeUnit();
                        break;
                    case Node_City:
                        DeleteCity();
                        break;
                    case Node_Country:
                        DeleteCountry();
                        break;
                    default:
                        break;
                }
            }
        }
        #region 删除期刊名称信息
        private void DeleteJournalName()
        {
            #region 删除期刊名称数据
            // Button2 (No) is the default button, so pressing Enter on the prompt does not delete.
            if (MessageBox.Show("是否删除这条信息？", "提示", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The selection is read after the prompt; the modal box keeps the user from
                // changing it in between.
                int i = this.lsvJournalName.SelectedIndices[0];

                JournalName jn = this.JournalNameCache[i];
                // The business-layer delete runs before any local change, so if it throws, the
                // caches, counts and rows are left as they were.
                this.BLLJournalName.DeleteJournalName(jn.JournalId);
                this.JournalNameCache.RemoveAt(i);//将要删除的元素从缓存中删除

                // Removes the first full-list entry whose FullName equals the deleted one's. When
                // the cache is allJournalNames itself, the RemoveAt above has already taken the
                // entry out.
                int existindex = 0;
                bool exist = false;
                foreach (JournalName j in allJournalNames)
                {
                    if (j.FullName == jn.FullName)
                    {
                        exist = true;
                        break;
                    }
                    else
                    {
                        existindex++;
                    }
                }
                if (exist)
                {
                    allJournalNames.RemoveAt(existindex);
                }
                //重新设置 listview 的长度，这里是计算缓存的总大小
                this.lsvJournalName.VirtualListSize = this.JournalNameCache.Count;
                // The list is shrunk to the new cache count and repainted, since rows from index i
                // on now map to different cache objects.
                this.lsvJournalName.Invalidate();

                // Focusing the form and then the list gives the list keyboard focus, so the
                // reselected row shows as selected and the Delete key can be pressed again.
                this.Focus();
                this.lsvJournalName.Focus();//选择列表框

                // Reselects the row that moved into the deleted one's place, or the new last row.
                // Example: 5 rows, delete index 1 → 4 rows, 1 < 3, index 1 is selected; delete
                // index 4 → 4 rows, 4 ≥ 3, index 3 is selected. With no rows left nothing is
                // selected.
                if (this.lsvJournalName.Items.Count > 0)
                {
                    if (i >= this.lsvJournalName.Items.Count - 1)
                    {
                        this.lsvJournalName.Items[this.lsvJournalName.Items.Count - 1].Selected = true;
                        this.lsvJournalName.Items[this.lsvJournalName.Items.Count - 1].EnsureVisible();
                    }
                    else
                    {
                        this.lsvJournalName.Items[i].Selected = true;
                        this.lsvJournalName.Items[i].EnsureVisible();
                    }
                }

                // The counts fall by the same CJK rule that raised them in frm2_FormClosed: the
                // Chinese count for a name with CJK ideographs, also the Chinese-with-foreign
                // count if ForeignName is not empty, otherwise the foreign count.
                if (Regex.Matches(jn.FullName, "[一-龥]+", RegexOptions.IgnoreCase) != null &&
                            Regex.Matches(jn.FullName, "[一-龥]+", RegexOptions.IgnoreCase).Count > 0)
                {

                    this.linkLabelChinese.Text = (int.Parse(this.linkLabelChinese.Text) - 1).ToString();
                    if (!string.IsNullOrEmpty(jn.ForeignName))
                    {
                        this.linkLabelChineseForeign.Text = (int.Parse(this.linkLabelChineseForeign.Text) - 1).ToString();
                    }
                }
                else
                {
                    this.linkLabelForeign.Text = (int.Parse(this.linkLabelForeign.Text) - 1).ToString();
                }

                // The total falls by one for each deleted journal, whichever branch above was
                // taken.
                this.linkAll.Text = (int.Parse(this.linkAll.Text) - 1).ToString();
            }
            #endregion
        }
        #endregion

        #region 删除出版社信息
        /// <summary>
        /// Same steps as DeleteJournalName for a publisher, without any count links.
        /// </summary>
        private void DeletePublisher()
        {
            #region 删除出版社数据
            if (MessageBox.Show("是否删除这条信息？", "提示", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Row index of the publisher to delete; it is also the index into PublisherCache.
                int i = this.lsvJournalName.SelectedIndices[0];

                Publisher p = this.PublisherCache[i];
                this.BLLPublisher.DeletePublisher(p.PublisherId);
                this.PublisherCache.RemoveAt(i);//将要删除的元素从缓存中删除

                int existindex = 0;
                bool exist = false;
                foreach (Publisher pub in allPublisher)
                {
                    // Removes the deleted entry by its Id. When the cache is the full list itself,
                    // the entry is gone already and nothing else is removed.
                    if (pub.PublisherId == p.PublisherId)
                    {
                        exist = true;
                        break;
                    }
                    else
                    {
                        existindex++;
                    }
                }
                if (exist)
                {
                    allPublisher.RemoveAt(existindex);
                }
                //重新设置 listview 的长度，这里是计算缓存的总大小
                this.lsvJournalName.VirtualListSize = this.PublisherCache.Count;
                // Repaint so rows from index i on are drawn from the shifted cache.
                this.lsvJournalName.Invalidate();

                this.Focus();
                this.lsvJournalName.Focus();//选择列表框

                // Same reselection rule as for journals: the row now at i, or the last row when i
                // has run past the end.
                if (this.lsvJournalName.Items.Count > 0)
                {
                    if (i >= this.lsvJournalName.Items.Count - 1)
                    {
                        this.lsvJournalName.Items[this.lsvJournalName.Items.Count - 1].Selected = true;
                        this.lsvJournalName.Items[this.lsvJournalName.Items.Count - 1].EnsureVisible();
                    }
                    else
                    {
                        this.lsvJournalName.Items[i].Selected = true;
                        this.lsvJournalName.Items[i].EnsureVisible();
                    }
                }
            }
            #endregion
        }
        #endregion

        #region 删除学位授予单位信息
        /// <summary>
        /// Same steps for a GrantDrgreeUnit entry, matched in the full list by GrantDrgreeUnitId.
        /// </summary>
        private void DeleteGrantDrgreeUnit()
        {
            #region 删除学位授予单位数据
            if (MessageBox.Show("是否删除这条信息？", "提示", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Row index of the entry to delete, used directly as the cache index.
                int i = this.lsvJournalName.SelectedIndices[0];

                GrantDrgreeUnit g = this.GrantDrgreeUnitCache[i];
                this.BLLGrantDrgreeUnit.DeleteGrantDrgreeUnit(g.GrantDrgreeUnitId);
                this.GrantDrgreeUnitCache.RemoveAt(i);//将要删除的元素从缓存中删除

                int existindex = 0;
                bool exist = false;
                foreach (GrantDrgreeUnit gdu in allGrantDrgreeUnit)
                {
                    // Removes the deleted entry by its Id, as for publishers.
                    if (gdu.GrantDrgreeUnitId == g.GrantDrgreeUnitId)
                    {
                        exist = true;
                        break;
                    }
                    else
                    {
                        existindex++;
                    }
                }
                if (exist)
                {
                    allGrantDrgreeUnit.RemoveAt(existindex);
                }
                //重新设置 listview 的长度，这里是计算缓存的总大小
                this.lsvJournalName.VirtualListSize = this.GrantDrgreeUnitCache.Count;
                this.lsvJournalName.Invalidate();

                this.Focus();
                this.lsvJournalName.Focus();//选择列表框

                // Same reselection rule: the row now at i, or the last row.
                if (this.lsvJournalName.Items.Count > 0)
                {
                    if (i >= this.lsvJournalName.Items.Count - 1)
                    {
                        this.lsvJournalName.Items[this.lsvJournalName.Items.Count - 1].Selected = true;
                        this.lsvJournalName.Items[this.lsvJournalName.Items.Count - 1].EnsureVisible();
                    }
                    else
                    {
                        this.lsvJournalName.Items[i].Selected = true;
                        this.lsvJournalName.Items[i].EnsureVisible();
                    }
                }
            }
            #endregion
        }
        #endregion

        #region 删除城市信息
        /// <summary>
        /// City delete: besides the city, it removes that city's publishers and GrantDrgreeUnit
        /// entries from memory, which the confirmation text says are deleted along with it.
        /// </summary>
        private void DeleteCity()
        {
            #region 删除城市信息
            if (MessageBox.Show("删除城市信息，将删除所属这个城市所有的出版社信息和学位授予单位信息，是否确定删除？", "提示", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Row index of the city to delete, used directly as the index into CityCache.
                int i = this.lsvJournalName.SelectedIndices[0];

                City c = this.CityCache[i];
                this.BLLCity.DeleteCity(c.CityId);
                this.CityCache.RemoveAt(i);//将要删除的元素从缓存中删除

                int existindex = 0;
                bool exist = false;
                foreach (City ci in allCity)
                {
                    // The full list is searched by name rather than by Id: the first city whose
                    // CityName equals the deleted one's, or whose CityEnName does, is the one
                    // removed.
                    if (ci.CityName == c.CityName || ci.CityEnName == c.CityEnName)
                    {
                        exist = true;
                        break;
                    }
                    else
                    {
                        existindex++;
                    }
                }
                if (exist)
                {
                    allCity.RemoveAt(existindex);
                }
                //删除城市下的出版社信息和学位授予单位信息
                this.DeleteCityCache(c.CityId);

                //重新设置 listview 的长度，这里是计算缓存的总大小
                this.lsvJournalName.VirtualListSize = this.CityCache.Count;
                // DeleteCityCache does not touch CityCache, so the size set just above is one less
                // than before the delete.
                this.lsvJournalName.Invalidate();

                this.Focus();
                this.lsvJournalName.Focus();//选择列表框

                // Same reselection rule as the other deletes.
                if (this.lsvJournalName.Items.Count > 0)
                {
                    if (i >= this.lsvJournalName.Items.Count - 1)
                    {
                        this.lsvJournalName.Items[this.lsvJournalName.Items.Count - 1].Selected = true;
                        this.lsvJournalName.Items[this.lsvJournalName.Items.Count - 1].EnsureVisible();
                    }
                    else
                    {
                        this.lsvJournalName.Items[i].Selected = true;
                        this.lsvJournalName.Items[i].EnsureVisible();
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 删除城市下的出版社信息和学位授予单位信息
        /// </summary>
        /// <param name="cityId">城市ID</param>
        public void DeleteCityCache(Guid cityId)
        {
            #region 删除城市下的学位授予单位缓存信息
            // Matches are collected first and removed in a second loop, because removing inside
            // the indexed loop would shift later entries down and skip one. Example: entries at
            // indices 2 and 3 both in the city; removing index 2 in place moves the other to index
            // 2 while i moves on to 3.
            List<GrantDrgreeUnit> guds = new List<GrantDrgreeUnit>();
            for (int i = 0; i < GrantDrgreeUnitCache.Count; i++)
            {
                if (GrantDrgreeUnitCache[i].CityId == cityId)
                {
                    guds.Add(GrantDrgreeUnitCache[i]);
                }
            }

            // List.Remove takes out the first entry equal to each collected object; with reference
            // equality that is the collected entry itself.
            for (int i = 0; i < guds.Count; i++)
            {
                GrantDrgreeUnitCache.Remove(guds[i]);
            }
            //从总的学位授予单位组中删除
            guds = new List<GrantDrgreeUnit>();
            // When GrantDrgreeUnitCache and allGrantDrgreeUnit are one list, the first pass has
            // already removed the matches and this pass finds none; with a filtered cache bound,
            // it removes them from the full list.
            for (int i = 0; i < allGrantDrgreeUnit.Count; i++)
            {
                if (allGrantDrgreeUnit[i].CityId == cityId)
                {
                    guds.Add(allGrantDrgreeUnit[i]);
                }
            }

            for (int i = 0; i < guds.Count; i++)
            {
                allGrantDrgreeUnit.Remove(guds[i]);
            }
            #endregion

            #region 删除出版社缓存信息
            // The same two passes for publishers, matched by CityId, first in the cache and then
            // in the full list.
            List<Publisher> puds = new List<Publisher>();
            for (int i = 0; i < PublisherCache.Count; i++)
            {
                if (PublisherCache[i].CityId == cityId)
                {
                    puds.Add(PublisherCache[i]);
                }
            }

            for (int i = 0; i < puds.Count; i++)
            {
                PublisherCache.Remove(puds[i]);
            }
            //从总的出版社集合信息中删除
            puds = new List<Publisher>();
            for (int i = 0; i < allPublisher.Count; i++)
            {
                if (allPublisher[i].CityId == cityId)
                {
                    puds.Add(allPublisher[i]);
                }
            }

            for (int i = 0; i < puds.Count; i++)
            {
                allPublisher.Remove(puds[i]);
            }
            #endregion
        }
        #endregion

        #region 删除国家信息
        /// <summary>
        /// Country delete: besides the country, it removes the country's cities from memory and,
        /// through DeleteCityCache, their publishers and GrantDrgreeUnit entries.
        /// </summary>
        private void DeleteCountry()
        {
            #region 删除国家信息
            if (MessageBox.Show("删除国家信息，将删除所属这个国家所有的城市信息、出版社信息和学位授予单位信息，是否确定删除？", "提示", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Row index of the country to delete, used directly as the index into
                // CountryCache.
                int i = this.lsvJournalName.SelectedIndices[0];

                Country c = this.CountryCache[i];
                this.BLLCountry.DeleteCountry(c.CountryId);
                this.CountryCache.RemoveAt(i);//将要删除的元素从缓存中删除

                int existindex = 0;
                bool exist = false;
                foreach (Country ci in allCountry)
                {
                    // Like cities, matched by name: the first country whose CountryName or
                    // CountryEnName equals the deleted one's is removed from the full list.
                    if (ci.CountryName == c.CountryName || ci.CountryEnName == c.CountryEnName)
                    {
                        exist = true;
                        break;
                    }
                    else
                    {
                        existindex++;
                    }
                }
                if (exist)
                {
                    allCountry.RemoveAt(existindex);
                }
                //删除国家下的城市信息、出版社信息和学位授予单位信息
                this.DeleteCountryCache(c.CountryId);

                //重新设置 listview 的长度，这里是计算缓存的总大小
                this.lsvJournalName.VirtualListSize = this.CountryCache.Count;
                this.lsvJournalName.Invalidate();

                this.Focus();
                this.lsvJournalName.Focus();//选择列表框

                // Same reselection rule as the other deletes.
                if (this.lsvJournalName.Items.Count > 0)
                {
                    if (i >= this.lsvJournalName.Items.Count - 1)
                    {
                        this.lsvJournalName.Items[this.lsvJournalName.Items.Count - 1].Selected = true;
                        this.lsvJournalName.Items[this.lsvJournalName.Items.Count - 1].EnsureVisible();
                    }
                    else
                    {
                        this.lsvJournalName.Items[i].Selected = true;
                        this.lsvJournalName.Items[i].EnsureVisible();
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 删除国家下的城市信息、出版社信息和学位授予单位信息
        /// </summary>
        /// <param name="countryId">国家ID</param>
        public void DeleteCountryCache(Guid countryId)
        {
            // The country's cities are fetched from the business layer by CountryId. For each one,
            // DeleteCityCache prunes its publishers and units, and the first CityCache and allCity
            // entries with that CityId are collected.
            List<EvleVo.KMS.Clients.Model.City> cs = BLLCountry.GetCityByCountryId(countryId);
            List<City> citys = new List<City>();
            List<City> allcitys = new List<City>();
            for (int i = 0; i < cs.Count; i++)
            {
                this.DeleteCityCache(cs[i].CityId);

                for (int j = 0; j < CityCache.Count; j++)
                {
                    if (cs[i].CityId == CityCache[j].CityId)
                    {
                        citys.Add(CityCache[j]);
                        break;
                    }
                }

                for (int j = 0; j < allCity.Count; j++)
                {
                    if (cs[i].CityId == allCity[j].CityId)
                    {
                        allcitys.Add(allCity[j]);
                        break;
                    }
                }
                
            }
            // Removal waits until after the loop so the lists are not changed while they are being
            // searched. When CityCache and allCity are one list, the same object is collected
            // twice and the second Remove simply finds nothing.
            for (int i = 0; i < citys.Count; i++)
            {
                CityCache.Remove(citys[i]);
            }

            for (int i = 0; i < allcitys.Count; i++)
            {
                allCity.Remove(allcitys[i]);
            }
        }
        #endregion
        #endregion

        #region 列表选择项改变
        /// <summary>
        /// Enables Update and Delete while a row is selected and disables them for an index of -1
        /// or one beyond Items.Count. With no selection at all nothing changes, so the buttons keep
        /// their last state; handlers that may leave the list empty disable them themselves.
        /// </summary>
        private void lsvJournalName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lsvJournalName.SelectedIndices.Count > 0)
            {
                if (this.lsvJournalName.SelectedIndices[0] == -1 ||
                    this.lsvJournalName.SelectedIndices[0] > this.lsvJournalName.Items.Count)
                {
                    this.tsbtnUpdate.Enabled = false;
                    this.tsbtnDel.Enabled = false;
                }
                else
                {
                    this.tsbtnUpdate.Enabled = true;
                    this.tsbtnDel.Enabled = true;
                }
            }
        }
        #endregion

        #region 设置期刊统计链接
        /// <summary>
        /// Recomputes the four journal counts when called with "JournalName" and hides the bottom
        /// count row for any other key.
        /// </summary>
        private void SetLinkLabel(string currentNodeName)
        {
            // Every caller queues this method on a thread-pool thread; the links and the lists
            // behind them belong to the UI thread, so the work is handed there with Invoke, which
            // blocks the worker until it is done.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.SetLinkLabel(currentNodeName); }));
                return;
            }
            switch (currentNodeName)
            {
                case "JournalName":
                    // All nine labels and links in the bottom row are shown only for journals.
                    this.labelAll.Visible = true;
                    this.label4.Visible = true;
                    this.label2.Visible = true;
                    this.label3.Visible = true;
                    this.label1.Visible = true;
                    this.linkAll.Visible = true;
                    this.linkLabelChinese.Visible = true;
                    this.linkLabelChineseForeign.Visible = true;
                    this.linkLabelForeign.Visible = true;

                    // The three groups are rebuilt from allJournalNames in one pass. Example:
                    // "测试学报" with a ForeignName, "样例通报" without one and "Journal of Tests" give
                    // all 3, Chinese 2, Chinese-with-foreign 1, foreign 1.
                    this.chineseJournalNames.Clear();
                    this.chinese_foreignJournalNames.Clear();
                    this.foreignJournalNames.Clear();
                    foreach (JournalName jn in this.allJournalNames)
                    {
                        if (Regex.Matches(jn.FullName, "[一-龥]+", RegexOptions.IgnoreCase) != null &&
                            Regex.Matches(jn.FullName, "[一-龥]+", RegexOptions.IgnoreCase).Count > 0)
                        {
                            chineseJournalNames.Add(jn);
                            if (!string.IsNullOrEmpty(jn.ForeignName))
                            {
                                chinese_foreignJournalNames.Add(jn);
                            }
                        }
                        else
                        {
                            foreignJournalNames.Add(jn);
                        }
                    }

                    // The link texts are written as plain counts, keeping them parseable by the
                    // int.Parse calls in the create and delete paths.
                    this.linkAll.Text = this.allJournalNames.Count.ToString();
                    this.linkLabelChinese.Text = this.chineseJournalNames.Count.ToString();
                    this.linkLabelChineseForeign.Text = this.chinese_foreignJournalNames.Count.ToString();
                    this.linkLabelForeign.Text = this.foreignJournalNames.Count.ToString();
                    // This is the only place AllowClose becomes true, so
                    // JournalNameManager_FormClosing lets the form close only after the journal
                    // counts have been computed once.
                    this.AllowClose = true;
                    break;
                // Hiding leaves the link texts as they were; the journal branch recomputes them
                // the next time the journal node is chosen.
                default:
                    this.labelAll.Visible = false;
                    this.label4.Visible = false;
                    this.label2.Visible = false;
                    this.label3.Visible = false;
                    this.label1.Visible = false;
                    this.linkAll.Visible = false;
                    this.linkLabelChinese.Visible = false;
                    this.linkLabelChineseForeign.Visible = false;
                    this.linkLabelForeign.Visible = false;
                    break;
            }
        }
        #endregion

        #region 列表的按键事件
        /// <summary>
        /// The Delete key calls the click handler directly, so the toolbar button's Enabled state
        /// is not consulted; the handler's own index check still applies.
        /// </summary>
        private void lsvJournalName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.tsbtnDel_Click(sender, EventArgs.Empty);
            }
        }
        #endregion

        #region 列表鼠标的双击事件
        /// <summary>
        /// A left double-click opens the update dialog for the selected row, the same way
        /// tsbtnUpdate_Click does, with op set after the dialog is created but before it is shown.
        /// </summary>
        private void lsvJournalName_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.lsvJournalName.SelectedIndices.Count > 0 &&
                    this.lsvJournalName.SelectedIndices[0] != -1 &&
                    this.lsvJournalName.SelectedIndices[0] < this.lsvJournalName.Items.Count)
                {
                    // Stored in itemindex so the FormClosed handler replaces and reselects this
                    // same row.
                    int i = this.lsvJournalName.SelectedIndices[0];

                    itemindex = i;
                    switch (this.tvDictionary.SelectedNode.Name)
                    {
                        case Node_JournalName:
                            JournalName jn = this.JournalNameCache[i];
                            //设置编辑对话框中的值为当前记录

                            //显示编辑对话框
                            editor = new EditorJournalName("Update", jn);
                            op = "Update";
                            editor.FormClosed += new FormClosedEventHandler(this.frm2_FormClosed);
                            editor.ShowDialog();
                           
                            break;
                        case Node_Publisher:
                            Publisher p = this.PublisherCache[i];
                            //显示编辑对话框
                            editorPublisher = new EditorPublisher("Update", p);
                            op = "Update";
                            editorPublisher.FormClosed += new FormClosedEventHandler(this.EditorPublisher_FormClosed);
                            editorPublisher.ShowDialog();
                           
                            break;
                        case Node_GrantDrgreeUnit:
                            GrantDrgreeUnit g = this.GrantDrgreeUnitCache[i];
                            //显示编辑对话框
                            editorGrantDrgreeUnit = new EditorGrantDrgreeUnit("Update", g);
                            op = "Update";
                            editorGrantDrgreeUnit.FormClosed += new FormClosedEventHandler(this.EditorGrantDrgreeUnit_FormClosed);
                            editorGrantDrgreeUnit.ShowDialog();
                           
                            break;
                        case Node_City:
                            City c = this.CityCache[i];
                            //显示编辑对话框
                            editorCity = new EditorCity("Update", c);
                            op = "Update";
                            editorCity.FormClosed += new FormClosedEventHandler(this.EditorCity_FormClosed);
                            editorCity.ShowDialog();
                           
                            break;
                        case Node_Country:
                            Country cr = this.CountryCache[i];
                            //显示编辑对话框
                            editorCountry = new EditorCountry("Update", cr);
                            op = "Update";
                            editorCountry.FormClosed += new FormClosedEventHandler(this.EditorCountry_FormClosed);
                            editorCountry.ShowDialog();
                            
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        #endregion

        #region 点击关闭按钮
        /// <summary>
        /// btnClose is also the form's CancelButton, so Esc takes this path too; both still pass
        /// through the FormClosing check on AllowClose.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 检索框输入内容改变
        /// <summary>
        /// Runs a keyword search on every text change. Empty text only restores the search icon and
        /// tooltip; other text switches the button to the clear icon and rebinds the list with the
        /// matches.
        /// </summary>
        private void tstxtJournalName_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.tstxtJournalName.Text))
            {
                this.tsbtnSearch.Image = EvleVo.KMS.Clients.UI.Resources.Search;
                this.tsbtnSearch.ToolTipText = "搜索";
            }
            else
            {
                this.tsbtnSearch.Image = EvleVo.KMS.Clients.UI.Resources.DeleteAll;
                this.tsbtnSearch.ToolTipText = "删除搜索条件";
                if (!string.IsNullOrEmpty(this.tstxtJournalName.Text))
                {

                    #region 根据关键词查询
                    // The search follows the selected node, so a node without a case changes only
                    // the icon.
                    switch (this.tvDictionary.SelectedNode.Name)
                    {
                        case Node_JournalName:
                            // Journals are searched through the business layer with the keyword
                            // alone, while the other types hand their in-memory full list to the
                            // business method together with the keyword.
                            List<JournalName> jns = this.BLLJournalName.GetJournalNamesByKeyWord(this.tstxtJournalName.Text);
                            this.setDataBind(jns);
                            // Count is read without a null check, so the business methods must
                            // return a list even when nothing matches.
                            if (jns.Count > 0)
                            {
                                this.lsvJournalName.Items[0].Selected = true;
                                this.lsvJournalName.Items[0].EnsureVisible();
                            }
                            else
                            {
                                // With no matches setDataBind sets the size to 0 but keeps the old
                                // cache, so Update and Delete are disabled to keep them off rows
                                // that are no longer shown.
                                this.tsbtnDel.Enabled = false;
                                this.tsbtnUpdate.Enabled = false;
                            }
                            break;
                        case Node_Publisher:
                            List<Publisher> pbls = this.BLLPublisher.GetPublisherItemsByKeyWords(this.tstxtJournalName.Text, this.allPublisher);
                            this.setDataBind(pbls);
                            if (pbls.Count > 0)
                            {
                                this.lsvJournalName.Items[0].Selected = true;
                                this.lsvJournalName.Items[0].EnsureVisible();
                            }
                            else
                            {
                                this.tsbtnDel.Enabled = false;
                                this.tsbtnUpdate.Enabled = false;
                            }
                            break;
                        case Node_GrantDrgreeUnit:
                            List<GrantDrgreeUnit> gduts = this.BLLGrantDrgreeUnit.GetGrantDrgreeUnitItemsByKeyWords(this.tstxtJournalName.Text, this.allGrantDrgreeUnit);
                            this.setDataBind(gduts);
                            if (gduts.Count > 0)
                            {
                                this.lsvJournalName.Items[0].Selected = true;
                                this.lsvJournalName.Items[0].EnsureVisible();
                            }
                            else
                            {
                                this.tsbtnDel.Enabled = false;
                                this.tsbtnUpdate.Enabled = false;
                            }
                            break;
                        case Node_City:
                            List<City> ctys = this.BLLCity.GetCityItemsByKeyWords(this.tstxtJournalName.Text, this.allCity);
                            this.setDataBind(ctys);
                            if (ctys.Count > 0)
                            {
                                this.lsvJournalName.Items[0].Selected = true;
                                this.lsvJournalName.Items[0].EnsureVisible();
                            }
                            else
                            {
                                this.tsbtnDel.Enabled = false;
                                this.tsbtnUpdate.Enabled = false;
                            }
                            break;
                        case Node_Country:
                            List<Country> cnts = this.BLLCountry.GetCountryItemsByKeyWords(this.tstxtJournalName.Text, this.allCountry);
                            this.setDataBind(cnts);
                            if (cnts.Count > 0)
                            {
                                this.lsvJournalName.Items[0].Selected = true;
                                this.lsvJournalName.Items[0].EnsureVisible();
                            }
                            else
                            {
                                this.tsbtnDel.Enabled = false;
                                this.tsbtnUpdate.Enabled = false;
                            }
                            break;
                        default:
                            break;
                    }
                    #endregion

                }

            }
        }
        #endregion
       
        #region 输入框的全选快捷键事件
        /// <summary>
        /// Ctrl+A inside a ToolStripTextBox selects all of its text; SuppressKeyPress keeps the
        /// keystroke from being passed on any further. Other keys and senders of other types are
        /// left alone.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            ToolStripTextBox txtbox = sender as ToolStripTextBox;
            if (txtbox != null)
            {
                if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)//判断是否输入了ctrl+A，因为输入到textbox里的快捷键和主窗口的一样，所以需要特别指定
                {
                    txtbox.SelectAll();
                    e.SuppressKeyPress = true;
                }
            }
        }
        #endregion

        #region 中文期刊链接
        /// <summary>
        /// Shows only journals whose FullName contains CJK ideographs, rebuilding
        /// chineseJournalNames from allJournalNames first so adds and deletes since the last count
        /// are included.
        /// </summary>
        private void linkLabelChinese_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            #region
            this.chineseJournalNames.Clear();
            foreach (JournalName jn in this.allJournalNames)
            {
                if (Regex.Matches(jn.FullName, "[一-龥]+", RegexOptions.IgnoreCase) != null &&
                            Regex.Matches(jn.FullName, "[一-龥]+", RegexOptions.IgnoreCase).Count > 0)
                {
                    chineseJournalNames.Add(jn);
                }
            }
            // Binding makes chineseJournalNames the journal cache, so edits made from this view
            // change that list, and the create handler's Contains check then also adds new entries
            // to allJournalNames.
            this.setDataBind(chineseJournalNames);
            // setDataBind has already selected row 0 when rows exist; with none, Update and Delete
            // are disabled here.
            if (this.lsvJournalName.Items.Count > 0)
            {
                this.lsvJournalName.Items[0].Selected = true;
            }
            else
            {
                this.tsbtnUpdate.Enabled = false;
                this.tsbtnDel.Enabled = false;
            }
            #endregion
        }
        #endregion

        #region 中文外文对应期刊链接
        /// <summary>
        /// Shows Chinese-named journals that also have a non-empty ForeignName, rebuilt from
        /// allJournalNames in the same way.
        /// </summary>
        private void linkLabelChineseForeign_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            #region
            this.chinese_foreignJournalNames.Clear();
            foreach (JournalName jn in this.allJournalNames)
            {
                if (Regex.Matches(jn.FullName, "[一-龥]+", RegexOptions.IgnoreCase) != null &&
                            Regex.Matches(jn.FullName, "[一-龥]+", RegexOptions.IgnoreCase).Count > 0 && !String.IsNullOrEmpty(jn.ForeignName))
                {
                    chinese_foreignJournalNames.Add(jn);
                }
            }
            this.setDataBind(chinese_foreignJournalNames);
            if (this.lsvJournalName.Items.Count > 0)
            {
                this.lsvJournalName.Items[0].Selected = true;
            }
            else
            {
                this.tsbtnUpdate.Enabled = false;
                this.tsbtnDel.Enabled = false;
            }
            #endregion
        }
        #endregion

        #region 外文期刊链接
        /// <summary>
        /// Shows journals whose FullName has no CJK ideograph at all, rebuilt from allJournalNames.
        /// </summary>
        private void linkLabelForeign_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            #region
            this.foreignJournalNames.Clear();
            foreach (JournalName jn in this.allJournalNames)
            {
                if (Regex.Matches(jn.FullName, "[一-龥]+", RegexOptions.IgnoreCase) == null ||
                            Regex.Matches(jn.FullName, "[一-龥]+", RegexOptions.IgnoreCase).Count <= 0)
                {
                    foreignJournalNames.Add(jn);
                }
            }
            this.setDataBind(foreignJournalNames);
            if (this.lsvJournalName.Items.Count > 0)
            {
                this.lsvJournalName.Items[0].Selected = true;
            }
            else
            {
                this.tsbtnUpdate.Enabled = false;
                this.tsbtnDel.Enabled = false;
            }
            #endregion
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// Binds a journal list to the virtual list. Called from another thread, the same steps are
        /// sent to the UI thread with Invoke, which blocks the caller until they finish; on the UI
        /// thread they run inline.
        /// </summary>
        private void setDataBind(List<JournalName> list)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker showMethodInvoker = new MethodInvoker(
                     delegate()
                     {
                         this.lsvJournalName.VirtualListSize = 0; //重新设置 listview 的长度，这里是计算缓存的总大小
                         if (!this.lsvJournalName.VirtualMode) this.lsvJournalName.Items.Clear();          //先清空ListView (a virtual list has no items of its own; Mono throws on Clear)
                         this.lastRetrieveVirtualItemIndex = -1;     //将上一次检索到的列表项目的编号记录重新设置为-1,目的是为了解决第一次加载时不进行重新建立的问题

                         // A null or empty list leaves the size at 0 and the previous cache in
                         // place, so the cache keeps its old objects while no rows are shown.
                         if (list != null && list.Count > 0)
                         {
                             this.JournalNameCache = list;
                             this.lsvJournalName.VirtualListSize = list.Count;
                             // Selecting row 0 raises SelectedIndexChanged, which enables Update
                             // and Delete. The status label is blanked on every call, whether or
                             // not rows were bound.
                             this.lsvJournalName.Items[0].Selected = true;
                         }
                         this.StripLabelStatue.Text = "";
                     }
                    );
                this.Invoke(showMethodInvoker);
            }
            else
            {
                // Same steps inline when already on the UI thread: size 0, reset of the held row,
                // then cache and size from the list.
                this.lsvJournalName.VirtualListSize = 0; //重新设置 listview 的长度，这里是计算缓存的总大小
                if (!this.lsvJournalName.VirtualMode) this.lsvJournalName.Items.Clear();          //先清空ListView (a virtual list has no items of its own; Mono throws on Clear)
                this.lastRetrieveVirtualItemIndex = -1;     //将上一次检索到的列表项目的编号记录重新设置为-1,目的是为了解决第一次加载时不进行重新建立的问题

                if (list != null && list.Count > 0)
                {
                    this.JournalNameCache = list;
                    this.lsvJournalName.VirtualListSize = list.Count;
                    this.lsvJournalName.Items[0].Selected = true;
                }
                this.StripLabelStatue.Text = "";
            }
        }

        /// <summary>
        /// Same binding as the journal overload, storing the list in PublisherCache.
        /// </summary>
        private void setDataBind(List<Publisher> list)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker showMethodInvoker = new MethodInvoker(
                     delegate()
                     {
                         this.lsvJournalName.VirtualListSize = 0; //重新设置 listview 的长度，这里是计算缓存的总大小
                         if (!this.lsvJournalName.VirtualMode) this.lsvJournalName.Items.Clear();          //先清空ListView (a virtual list has no items of its own; Mono throws on Clear)
                         this.lastRetrieveVirtualItemIndex = -1;     //将上一次检索到的列表项目的编号记录重新设置为-1,目的是为了解决第一次加载时不进行重新建立的问题

                         if (list != null && list.Count > 0)
                         {
                             this.PublisherCache = list;
                             this.lsvJournalName.VirtualListSize = list.Count;
                             this.lsvJournalName.Items[0].Selected = true;
                         }
                         this.StripLabelStatue.Text = "";
                     }
                    );
                this.Invoke(showMethodInvoker);
            }
            else
            {
                this.lsvJournalName.VirtualListSize = 0; //重新设置 listview 的长度，这里是计算缓存的总大小
                if (!this.lsvJournalName.VirtualMode) this.lsvJournalName.Items.Clear();          //先清空ListView (a virtual list has no items of its own; Mono throws on Clear)
                this.lastRetrieveVirtualItemIndex = -1;     //将上一次检索到的列表项目的编号记录重新设置为-1,目的是为了解决第一次加载时不进行重新建立的问题

                if (list != null && list.Count > 0)
                {
                    this.PublisherCache = list;
                    this.lsvJournalName.VirtualListSize = list.Count;
                    this.lsvJournalName.Items[0].Selected = true;
                }
                this.StripLabelStatue.Text = "";
            }
        }

        /// <summary>
        /// Same binding, storing the list in GrantDrgreeUnitCache.
        /// </summary>
        private void setDataBind(List<GrantDrgreeUnit> list)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker showMethodInvoker = new MethodInvoker(
                     delegate()
                     {
                         this.lsvJournalName.VirtualListSize = 0; //重新设置 listview 的长度，这里是计算缓存的总大小
                         if (!this.lsvJournalName.VirtualMode) this.lsvJournalName.Items.Clear();          //先清空ListView (a virtual list has no items of its own; Mono throws on Clear)
                         this.lastRetrieveVirtualItemIndex = -1;     //将上一次检索到的列表项目的编号记录重新设置为-1,目的是为了解决第一次加载时不进行重新建立的问题

                         if (list != null && list.Count > 0)
                         {
                             this.GrantDrgreeUnitCache = list;
                             this.lsvJournalName.VirtualListSize = list.Count;
                             this.lsvJournalName.Items[0].Selected = true;
                         }
                         this.StripLabelStatue.Text = "";
                     }
                    );
                this.Invoke(showMethodInvoker);
            }
            else
            {
                this.lsvJournalName.VirtualListSize = 0; //重新设置 listview 的长度，这里是计算缓存的总大小
                if (!this.lsvJournalName.VirtualMode) this.lsvJournalName.Items.Clear();          //先清空ListView (a virtual list has no items of its own; Mono throws on Clear)
                this.lastRetrieveVirtualItemIndex = -1;     //将上一次检索到的列表项目的编号记录重新设置为-1,目的是为了解决第一次加载时不进行重新建立的问题

                if (list != null && list.Count > 0)
                {
                    this.GrantDrgreeUnitCache = list;
                    this.lsvJournalName.VirtualListSize = list.Count;
                    this.lsvJournalName.Items[0].Selected = true;
                }
                this.StripLabelStatue.Text = "";
            }
        }

        /// <summary>
        /// Same binding, storing the list in CityCache.
        /// </summary>
        private void setDataBind(List<City> list)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker showMethodInvoker = new MethodInvoker(
                     delegate()
                     {
                         this.lsvJournalName.VirtualListSize = 0; //重新设置 listview 的长度，这里是计算缓存的总大小
                         if (!this.lsvJournalName.VirtualMode) this.lsvJournalName.Items.Clear();          //先清空ListView (a virtual list has no items of its own; Mono throws on Clear)
                         this.lastRetrieveVirtualItemIndex = -1;     //将上一次检索到的列表项目的编号记录重新设置为-1,目的是为了解决第一次加载时不进行重新建立的问题
                         if (list != null && list.Count > 0)
                         {
                             this.CityCache = list;
                             this.lsvJournalName.VirtualListSize = list.Count;
                             this.lsvJournalName.Items[0].Selected = true;
                         }
                         this.StripLabelStatue.Text = "";
                     }
                    );
                this.Invoke(showMethodInvoker);
            }
            else
            {
                this.lsvJournalName.VirtualListSize = 0; //重新设置 listview 的长度，这里是计算缓存的总大小
                if (!this.lsvJournalName.VirtualMode) this.lsvJournalName.Items.Clear();          //先清空ListView (a virtual list has no items of its own; Mono throws on Clear)
                this.lastRetrieveVirtualItemIndex = -1;     //将上一次检索到的列表项目的编号记录重新设置为-1,目的是为了解决第一次加载时不进行重新建立的问题

                if (list != null && list.Count > 0)
                {
                    this.CityCache = list;
                    this.lsvJournalName.VirtualListSize = list.Count;
                    this.lsvJournalName.Items[0].Selected = true;
                }
                this.StripLabelStatue.Text = "";
            }
        }

        /// <summary>
        /// Same binding, storing the list in CountryCache.
        /// </summary>
        private void setDataBind(List<Country> list)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker showMethodInvoker = new MethodInvoker(
                     delegate()
                     {
                         this.lsvJournalName.VirtualListSize = 0; //重新设置 listview 的长度，这里是计算缓存的总大小
                         if (!this.lsvJournalName.VirtualMode) this.lsvJournalName.Items.Clear();          //先清空ListView (a virtual list has no items of its own; Mono throws on Clear)
                         this.lastRetrieveVirtualItemIndex = -1;     //将上一次检索到的列表项目的编号记录重新设置为-1,目的是为了解决第一次加载时不进行重新建立的问题
                         if (list != null && list.Count > 0)
                         {
                             this.CountryCache = list;
                             this.lsvJournalName.VirtualListSize = list.Count;
                             this.lsvJournalName.Items[0].Selected = true;
                         }
                         this.StripLabelStatue.Text = "";
                     }
                    );
                this.Invoke(showMethodInvoker);
            }
            else
            {
                this.lsvJournalName.VirtualListSize = 0; //重新设置 listview 的长度，这里是计算缓存的总大小
                if (!this.lsvJournalName.VirtualMode) this.lsvJournalName.Items.Clear();          //先清空ListView (a virtual list has no items of its own; Mono throws on Clear)
                this.lastRetrieveVirtualItemIndex = -1;     //将上一次检索到的列表项目的编号记录重新设置为-1,目的是为了解决第一次加载时不进行重新建立的问题

                if (list != null && list.Count > 0)
                {
                    this.CountryCache = list;
                    this.lsvJournalName.VirtualListSize = list.Count;
                    this.lsvJournalName.Items[0].Selected = true;
                }
                this.StripLabelStatue.Text = "";
            }
        }
        #endregion

        #region lsvJournalName列表的虚拟列表项索引指示事件
        /// <summary>
        /// Supplies row e.ItemIndex of the virtual list from the cache of the selected type. The
        /// list asks for rows as it paints them; the last built row is held and reused while the
        /// same index is asked for again.
        /// </summary>
        private void lsvJournalName_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            switch (this.tvDictionary.SelectedNode.Name)
            {
                case Node_JournalName:
                    // GetObjectByIndex returns null for an index outside the cache; the last built
                    // row is handed back instead so e.Item is still set.
                    JournalName jn = GetObjectByIndex("JournalName", e.ItemIndex) as JournalName;
                    if (jn == null)
                    {
                        e.Item = lastRetrieveVirtualItem;
                        return;
                    }
                    else
                    {
                        //当当前要检索的栏目项目的编号和上一次不相同时重新创建显示列表栏目项目，
                        //这样可以解决在点击事件中（例如删除选择的项目后）重新设置listview的虚拟列表长度
                        //但是缓存中已经不存在 此下标所指示的值的问题
                        if (lastRetrieveVirtualItemIndex != e.ItemIndex)
                        {
                            lastRetrieveVirtualItemIndex = e.ItemIndex;
                            lastRetrieveVirtualItem = CreateItem(jn, e.ItemIndex);
                        }
                    }
                    break;
                case Node_Publisher:
                    // Same lookup against PublisherCache, with the held row reused for an
                    // unchanged index.
                    Publisher p = GetObjectByIndex("Publisher", e.ItemIndex) as Publisher;
                    if (p == null)
                    {
                        e.Item = lastRetrieveVirtualItem;
                        return;
                    }
                    else
                    {
                        //当当前要检索的栏目项目的编号和上一次不相同时重新创建显示列表栏目项目，
                        //这样可以解决在点击事件中（例如删除选择的项目后）重新设置listview的虚拟列表长度
                        //但是缓存中已经不存在 此下标所指示的值的问题
                        if (lastRetrieveVirtualItemIndex != e.ItemIndex)
                        {
                            lastRetrieveVirtualItemIndex = e.ItemIndex;
                            lastRetrieveVirtualItem = CreateItem(p, e.ItemIndex);
                        }
                    }
                    break;
                case Node_GrantDrgreeUnit:
                    // Same lookup against GrantDrgreeUnitCache.
                    GrantDrgreeUnit g = GetObjectByIndex("GrantDrgreeUnit", e.ItemIndex) as GrantDrgreeUnit;
                    if (g == null)
                    {
                        e.Item = lastRetrieveVirtualItem;
                        return;
                    }
                    else
                    {
                        //当当前要检索的栏目项目的编号和上一次不相同时重新创建显示列表栏目项目，
                        //这样可以解决在点击事件中（例如删除选择的项目后）重新设置listview的虚拟列表长度
                        //但是缓存中已经不存在 此下标所指示的值的问题
                        if (lastRetrieveVirtualItemIndex != e.ItemIndex)
                        {
                            lastRetrieveVirtualItemIndex = e.ItemIndex;
                            lastRetrieveVirtualItem = CreateItem(g, e.ItemIndex);
                        }
                    }
                    break;
                case Node_City:
                    // Same lookup against CityCache.
                    City c = GetObjectByIndex("City", e.ItemIndex) as City;
                    if (c == null)
                    {
                        e.Item = lastRetrieveVirtualItem;
                        return;
                    }
                    else
                    {
                        //当当前要检索的栏目项目的编号和上一次不相同时重新创建显示列表栏目项目，
                        //这样可以解决在点击事件中（例如删除选择的项目后）重新设置listview的虚拟列表长度
                        //但是缓存中已经不存在 此下标所指示的值的问题
                        if (lastRetrieveVirtualItemIndex != e.ItemIndex)
                        {
                            lastRetrieveVirtualItemIndex = e.ItemIndex;
                            lastRetrieveVirtualItem = CreateItem(c, e.ItemIndex);
                        }
                    }
                    break;
                case Node_Country:
                    // Same lookup against CountryCache.
                    Country cr = GetObjectByIndex("Country", e.ItemIndex) as Country;
                    if (cr == null)
                    {
                        e.Item = lastRetrieveVirtualItem;
                        return;
                    }
                    else
                    {
                        //当当前要检索的栏目项目的编号和上一次不相同时重新创建显示列表栏目项目，
                        //这样可以解决在点击事件中（例如删除选择的项目后）重新设置listview的虚拟列表长度
                        //但是缓存中已经不存在 此下标所指示的值的问题
                        if (lastRetrieveVirtualItemIndex != e.ItemIndex)
                        {
                            lastRetrieveVirtualItemIndex = e.ItemIndex;
                            lastRetrieveVirtualItem = CreateItem(cr, e.ItemIndex);
                        }
                    }
                    break;
                default:
                    // The default branch covers nodes without a case, such as the parent node;
                    // lastDataTypeName, set in BeforeSelect from the node being left, decides
                    // which cache is read.
                    object o = GetObjectByIndex(this.lastDataTypeName, e.ItemIndex);
                    if (o == null)
                    {
                        e.Item = lastRetrieveVirtualItem;
                        return;
                    }
                    else
                    {
                        //当当前要检索的栏目项目的编号和上一次不相同时重新创建显示列表栏目项目，
                        //这样可以解决在点击事件中（例如删除选择的项目后）重新设置listview的虚拟列表长度
                        //但是缓存中已经不存在 此下标所指示的值的问题
                        if (lastRetrieveVirtualItemIndex != e.ItemIndex)
                        {
                            lastRetrieveVirtualItemIndex = e.ItemIndex;
                            lastRetrieveVirtualItem = CreateItem(o, e.ItemIndex);
                        }
                    }
                    break;
            }
            //关联项目到当前大顺项目编号的引用对象
            e.Item = lastRetrieveVirtualItem;
        }


        #region 创建检索到的 待显示的列表项目对象
        /// <summary>
        /// Builds the display row for one object: the first cell plus added subitems, in the same
        /// order as the columns made by the matching Set*ListView method. Rows alternate White for
        /// even and WhiteSmoke for odd indices, e.g. 0 white, 1 smoke, 2 white. An object of any
        /// other type yields null.
        /// </summary>
        private BrightIdeasSoftware.OLVListItem CreateItem(object obj, int index)
        {
            BrightIdeasSoftware.OLVListItem olvitem = null;

            if (obj is JournalName)
            {
                #region JournalName
                JournalName jn = obj as JournalName;

                // The row keeps the journal object it was built from.
                olvitem = new BrightIdeasSoftware.OLVListItem(jn);

                // Six cells, one per journal column: full name, foreign name and the four
                // abbreviations.
                olvitem.SubItems[0].Text = jn.FullName;
                olvitem.SubItems.Add(jn.ForeignName);
                olvitem.SubItems.Add(jn.APAName);
                olvitem.SubItems.Add(jn.SCIName);
                olvitem.SubItems.Add(jn.ISO4Name);
                olvitem.SubItems.Add(jn.PubMedName);
                olvitem.BackColor = index % 2 == 0 ? Color.White : Color.WhiteSmoke;
                #endregion
            }
            else if (obj is Publisher)
            {
                #region Publisher
                Publisher p = obj as Publisher;

                olvitem = new BrightIdeasSoftware.OLVListItem(p);
                // Five cells: name, English name, city, city English name and country.
                olvitem.SubItems[0].Text = p.PublisherName;//出版社
                olvitem.SubItems.Add(p.PublisherEnName);//出版社英文
                olvitem.SubItems.Add(p.CityName);//所在城市
                olvitem.SubItems.Add(p.CityEnName);//所在城市英文
                olvitem.SubItems.Add(p.CountryName);//国家
                olvitem.BackColor = index % 2 == 0 ? Color.White : Color.WhiteSmoke;
                #endregion
            }
            else if (obj is GrantDrgreeUnit)
            {
                #region GrantDrgreeUnit
                GrantDrgreeUnit g = obj as GrantDrgreeUnit;

                olvitem = new BrightIdeasSoftware.OLVListItem(g);
                // Five cells in the same layout as publishers.
                olvitem.SubItems[0].Text = g.GrantDrgreeUnitName;//学位授予单位
                olvitem.SubItems.Add(g.GrantDrgreeUnitEnName);//学位授予单位英文
                olvitem.SubItems.Add(g.CityName);//所在城市
                olvitem.SubItems.Add(g.CityEnName);//所在城市英文
                olvitem.SubItems.Add(g.CountryName);//国家
                olvitem.BackColor = index % 2 == 0 ? Color.White : Color.WhiteSmoke;
                #endregion
            }
            else if (obj is City)
            {
                #region City
                City c = obj as City;

                olvitem = new BrightIdeasSoftware.OLVListItem(c);
                // Six cells matching SetCityListView: city, English name, province, its English
                // name, its short name and country.
                olvitem.SubItems[0].Text = c.CityName;//城市
                olvitem.SubItems.Add(c.CityEnName);//城市英文
                olvitem.SubItems.Add(c.ProvinceName);//省
                olvitem.SubItems.Add(c.ProvinceEnName);//省英文
                olvitem.SubItems.Add(c.ProvinceShortName);//省简称
                olvitem.SubItems.Add(c.CountryName);//国家
                olvitem.BackColor = index % 2 == 0 ? Color.White : Color.WhiteSmoke;
                #endregion
            }
            else if (obj is Country)
            {
                #region Country
                Country c = obj as Country;

                olvitem = new BrightIdeasSoftware.OLVListItem(c);
                // Four cells, the ISO code first, matching SetCountryListView.
                olvitem.SubItems[0].Text = c.ISOName;//ISO代码
                olvitem.SubItems.Add(c.CountryName);//国家
                olvitem.SubItems.Add(c.CountryEnName);//国家英文
                olvitem.SubItems.Add(c.CountryShortName);//国家简称
                olvitem.BackColor = index % 2 == 0 ? Color.White : Color.WhiteSmoke;
                #endregion
            }

            return olvitem;

        }
        #endregion
        #region 从缓存中获取指定类型、指定下标的数据
        /// <summary>
        /// Returns the cache entry at index for the type key, or null when the key is unknown or
        /// index lies outside 0..Count-1 of that cache. Example: with 3 cities cached, indices 0 to
        /// 2 return cities while 3 or -1 return null.
        /// </summary>
        private object GetObjectByIndex(string type, int index)
        {
            switch (type)
            {
                #region JournalName
                case "JournalName":
                    if (index > -1 && index < JournalNameCache.Count)
                    {
                        return JournalNameCache[index];
                    }
                    break;
                #endregion
                #region Publisher
                case "Publisher":
                    if (index > -1 && index < PublisherCache.Count)
                    {
                        return PublisherCache[index];
                    }
                    break;
                #endregion
                #region GrantDrgreeUnit
                case "GrantDrgreeUnit":
                    if (index > -1 && index < GrantDrgreeUnitCache.Count)
                    {
                        return GrantDrgreeUnitCache[index];
                    }
                    break;
                #endregion
                #region City
                case "City":
                    if (index > -1 && index < CityCache.Count)
                    {
                        return CityCache[index];
                    }
                    break;
                #endregion
                #region Country
                case "Country":
                    if (index > -1 && index < CountryCache.Count)
                    {
                        return CountryCache[index];
                    }
                    break;
                #endregion
                default:
                    break;
            }
            return null;

        }
        #endregion
        #endregion

        #region 关闭窗体最后一步事件
        /// <summary>
        /// Starts false, so every close is cancelled until SetLinkLabel's journal branch has set it
        /// true.
        /// </summary>
        bool AllowClose = false;//控制是否允许关闭
        private void JournalNameManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling here also stops btnClose and Esc, since both end in Close.
            if (!AllowClose)
            {
                e.Cancel = true;
            }
        }
        #endregion

        #region 全部期刊链接
        private void linkAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Binding the full list makes allJournalNames the journal cache again after a filtered
            // view.
            this.setDataBind(this.allJournalNames);

            if (this.lsvJournalName.Items.Count > 0)
            {
                this.lsvJournalName.Items[0].Selected = true;
            }
            else
            {
                this.tsbtnUpdate.Enabled = false;
                this.tsbtnDel.Enabled = false;
            }
        }
        #endregion 

        #region 设置按钮工具栏的注释
        /// <summary>
        /// Fills in the four toolbar tooltips with the type name; for example "出版社" gives
        /// "搜索出版社信息". The search tooltip is overwritten later by tstxtJournalName_TextChanged and
        /// tsbtnSearch_Click.
        /// </summary>
        private void SetButtonToolTipText(string name)
        {
            this.tsbtnSearch.ToolTipText=string.Format("搜索{0}信息",name);
            this.tsbtnAdd.ToolTipText=string.Format("创建{0}信息",name);
            this.tsbtnUpdate.ToolTipText = string.Format("修改{0}信息", name);
            this.tsbtnDel.ToolTipText = string.Format("删除{0}信息", name);
        }
        #endregion

        #region 选择信息类型
        /// <summary>
        /// A type's full list is fetched only while it is empty, so an empty dictionary is asked
        /// for again each time its node is chosen. Columns are rebuilt before binding. The count
        /// links are refreshed through a thread-pool thread, which hands the work back to the UI
        /// thread, and for types other than journals that call only hides them.
        /// </summary>
        private void tvDictionary_AfterSelect(object sender, TreeViewEventArgs e)
        {
            switch (this.tvDictionary.SelectedNode.Name)
            {
                #region  期刊名称
                case Node_JournalName:
                    #region 显示期刊名称列表
                    // The columns are replaced before binding, and the journal rows built by
                    // CreateItem fill them in the same order.
                    this.SetJournalNameListView();
                    #endregion

                    #region 显示数据
                    // An empty list is fetched again; a list that already holds entries, including
                    // one changed by edits or deletes, is reused as it is.
                    if (this.allJournalNames.Count == 0)
                    {
                        this.allJournalNames = this.BLLJournalName.GetAllJournalNames();
                    }
                    // The lambda runs on a pool thread and calls SetLinkLabel, which invokes back
                    // onto the UI thread; that thread is busy in this handler, so the counts are
                    // filled in once it is free again, from allJournalNames as it then stands.
                    ThreadPool.QueueUserWorkItem(new WaitCallback((a) =>
                    {
                        this.SetLinkLabel("JournalName");
                    }));
                    // After this call JournalNameCache and allJournalNames are one list object, if
                    // the list is not empty.
                    this.setDataBind(this.allJournalNames);
                    #endregion

                    #region 更改按钮的提示信息
                    this.SetButtonToolTipText("期刊名称");
                    #endregion
                    break;
                #endregion

                #region 出版社
                case Node_Publisher:
                    #region 显示出版社列表
                    // Publisher columns replace the previous ones before the publisher list is
                    // bound.
                    this.SetPublisherListView();
                    #endregion

                    #region 显示数据
                    if (this.allPublisher.Count == 0)
                    {
                        this.allPublisher = this.BLLPublisher.GetAllPublisherItems();
                    }
                    ThreadPool.QueueUserWorkItem(new WaitCallback((a) =>
                    {
                        this.SetLinkLabel("Publisher");
                    }));
                    this.setDataBind(this.allPublisher);
                    #endregion

                    #region 更改按钮的提示信息
                    this.SetButtonToolTipText("出版社");
                    #endregion
                    break;
                #endregion

                #region 学位授予单位
                case Node_GrantDrgreeUnit:
                    #region 显示学位授予单位列表
                    // GrantDrgreeUnit columns replace the previous ones before binding.
                    this.SetGrantDrgreeUnitListView();
                    #endregion

                    #region 显示数据
                    if (this.allGrantDrgreeUnit.Count == 0)
                    {
                        this.allGrantDrgreeUnit = this.BLLGrantDrgreeUnit.GetAllGrantDrgreeUnitItems();
                    }
                    ThreadPool.QueueUserWorkItem(new WaitCallback((a) =>
                    {
                        this.SetLinkLabel("GrantDrgreeUnit");
                    }));
                    this.setDataBind(this.allGrantDrgreeUnit);
                    #endregion

                    #region 更改按钮的提示信息
                    this.SetButtonToolTipText("学位授予单位");
                    #endregion
                    break;
                #endregion

                #region 城市
                case Node_City:
                    #region 显示城市列表
                    // City columns replace the previous ones before binding.
                    this.SetCityListView();
                    #endregion

                    #region 显示数据
                    if (this.allCity.Count == 0)
                    {
                        this.allCity = this.BLLCity.GetAllCityItems();
                    }
                    ThreadPool.QueueUserWorkItem(new WaitCallback((a) =>
                    {
                        this.SetLinkLabel("City");
                    }));
                    this.setDataBind(this.allCity);
                    #endregion

                    #region 更改按钮的提示信息
                    this.SetButtonToolTipText("城市");
                    #endregion
                    break;
                #endregion

                #region 国家
                case Node_Country:
                    #region 显示国家列表
                    // Country columns replace the previous ones before binding.
                    this.SetCountryListView();
                    #endregion

                    #region 显示数据
                    if (this.allCountry.Count == 0)
                    {
                        this.allCountry = this.BLLCountry.GetAllCountryItems();
                    }
                    ThreadPool.QueueUserWorkItem(new WaitCallback((a) =>
                    {
                        this.SetLinkLabel("Country");
                    }));
                    this.setDataBind(this.allCountry);
                    #endregion

                    #region 更改按钮的提示信息
                    this.SetButtonToolTipText("国家");
                    #endregion
                    break;
                #endregion

                default:
                    break;
            }

            // setDataBind has already selected row 0 when there are rows; with none, Update and
            // Delete are disabled here, since SelectedIndexChanged does not run without a
            // selection.
            if (this.lsvJournalName.Items.Count > 0)
            {
                this.lsvJournalName.Items[0].Selected = true;
            }
            else
            {
                this.tsbtnUpdate.Enabled = false;
                this.tsbtnDel.Enabled = false;
            }
        }

        /// <summary>
        /// Six journal columns, replacing the designer's columns at first use or the previous
        /// type's columns later.
        /// </summary>
        private void SetJournalNameListView()
        {
            this.lsvJournalName.Columns.Clear();

            ColumnHeader colJournalName = new ColumnHeader();
            colJournalName.Name = "colJournalName";
            colJournalName.Text = "期刊名称";
            colJournalName.Width = 180;
            this.lsvJournalName.Columns.Add(colJournalName);

            ColumnHeader colForeignName = new ColumnHeader();
            colForeignName.Name = "colForeignName";
            colForeignName.Text = "外文名称";
            colForeignName.Width = 120;
            this.lsvJournalName.Columns.Add(colForeignName);

            ColumnHeader colAPAName = new ColumnHeader();
            colAPAName.Name = "colAPAName";
            colAPAName.Text = "APA缩写";
            colAPAName.Width = 85;
            this.lsvJournalName.Columns.Add(colAPAName);

            ColumnHeader colSCIName = new ColumnHeader();
            colSCIName.Name = "colSCIName";
            colSCIName.Text = "SCI缩写";
            colSCIName.Width = 85;
            this.lsvJournalName.Columns.Add(colSCIName);

            ColumnHeader colISO4Name = new ColumnHeader();
            colISO4Name.Name = "colISO4Name";
            colISO4Name.Text = "ISO4缩写";
            colISO4Name.Width = 85;
            this.lsvJournalName.Columns.Add(colISO4Name);

            ColumnHeader colPubMedName = new ColumnHeader();
            colPubMedName.Name = "colPubMedName";
            colPubMedName.Text = "PubMed缩写";
            colPubMedName.Width = 85;
            this.lsvJournalName.Columns.Add(colPubMedName);
        }

        /// <summary>
        /// Five publisher columns, in the order CreateItem fills a Publisher row.
        /// </summary>
        private void SetPublisherListView()
        {
            this.lsvJournalName.Columns.Clear();

            ColumnHeader colPublisherName = new ColumnHeader();
            colPublisherName.Name = "colPublisherName";
            colPublisherName.Text = "出版社";
            colPublisherName.Width = 180;
            this.lsvJournalName.Columns.Add(colPublisherName);

            ColumnHeader colPublisherEnName = new ColumnHeader();
            colPublisherEnName.Name = "colPublisherEnName";
            colPublisherEnName.Text = "出版社英文";
            colPublisherEnName.Width = 80;
            this.lsvJournalName.Columns.Add(colPublisherEnName);

            ColumnHeader colCityName = new ColumnHeader();
            colCityName.Name = "colCityName";
            colCityName.Text = "所在城市";
            colCityName.Width = 60;
            this.lsvJournalName.Columns.Add(colCityName);

            ColumnHeader colCityEnName = new ColumnHeader();
            colCityEnName.Name = "colCityEnName";
            colCityEnName.Text = "所在城市英文";
            colCityEnName.Width = 120;
            this.lsvJournalName.Columns.Add(colCityEnName);

            ColumnHeader colCountryName = new ColumnHeader();
            colCountryName.Name = "colCountryName";
            colCountryName.Text = "国家";
            colCountryName.Width = 60;
            this.lsvJournalName.Columns.Add(colCountryName);
        }

        /// <summary>
        /// Five GrantDrgreeUnit columns, the same layout as publishers apart from the first two
        /// headers.
        /// </summary>
        private void SetGrantDrgreeUnitListView()
        {
            this.lsvJournalName.Columns.Clear();

            ColumnHeader colGrantDrgreeUnitName = new ColumnHeader();
            colGrantDrgreeUnitName.Name = "GrantDrgreeUnitName";
            colGrantDrgreeUnitName.Text = "学位授予单位";
            colGrantDrgreeUnitName.Width = 180;
            this.lsvJournalName.Columns.Add(colGrantDrgreeUnitName);

            ColumnHeader colGrantDrgreeUnitEnName = new ColumnHeader();
            colGrantDrgreeUnitEnName.Name = "GrantDrgreeUnitEnName";
            colGrantDrgreeUnitEnName.Text = "学位授予单位英文";
            colGrantDrgreeUnitEnName.Width = 120;
            this.lsvJournalName.Columns.Add(colGrantDrgreeUnitEnName);

            ColumnHeader colCityName = new ColumnHeader();
            colCityName.Name = "colCityName";
            colCityName.Text = "所在城市";
            colCityName.Width = 60;
            this.lsvJournalName.Columns.Add(colCityName);

            ColumnHeader colCityEnName = new ColumnHeader();
            colCityEnName.Name = "colCityEnName";
            colCityEnName.Text = "所在城市英文";
            colCityEnName.Width = 120;
            this.lsvJournalName.Columns.Add(colCityEnName);

            ColumnHeader colCountryName = new ColumnHeader();
            colCountryName.Name = "colCountryName";
            colCountryName.Text = "国家";
            colCountryName.Width = 60;
            this.lsvJournalName.Columns.Add(colCountryName);
        }

        /// <summary>
        /// Six city columns, in the order CreateItem fills a City row.
        /// </summary>
        private void SetCityListView()
        {
            this.lsvJournalName.Columns.Clear();

            ColumnHeader colCityName = new ColumnHeader();
            colCityName.Name = "colCityName";
            colCityName.Text = "城市";
            colCityName.Width = 120;
            this.lsvJournalName.Columns.Add(colCityName);

            ColumnHeader colCityEnName = new ColumnHeader();
            colCityEnName.Name = "colCityEnName";
            colCityEnName.Text = "城市英文";
            colCityEnName.Width = 120;
            this.lsvJournalName.Columns.Add(colCityEnName);

            ColumnHeader colProvinceName = new ColumnHeader();
            colProvinceName.Name = "colProvinceName";
            colProvinceName.Text = "省";
            colProvinceName.Width = 100;
            this.lsvJournalName.Columns.Add(colProvinceName);

            ColumnHeader colProvinceEnName = new ColumnHeader();
            colProvinceEnName.Name = "colProvinceEnName";
            colProvinceEnName.Text = "省英文";
            colProvinceEnName.Width = 100;
            this.lsvJournalName.Columns.Add(colProvinceEnName);

            ColumnHeader colProvinceShortName = new ColumnHeader();
            colProvinceShortName.Name = "colProvinceShortName";
            colProvinceShortName.Text = "省简称";
            colProvinceShortName.Width = 100;
            this.lsvJournalName.Columns.Add(colProvinceShortName);

            ColumnHeader colCountryName = new ColumnHeader();
            colCountryName.Name = "colCountryName";
            colCountryName.Text = "国家";
            colCountryName.Width = 100;
            this.lsvJournalName.Columns.Add(colCountryName);
        }

        /// <summary>
        /// Four country columns, the ISO code first.
        /// </summary>
        private void SetCountryListView()
        {
            this.lsvJournalName.Columns.Clear();

            ColumnHeader colISOName = new ColumnHeader();
            colISOName.Name = "colISOName";
            colISOName.Text = "ISO代码";
            colISOName.Width = 120;
            this.lsvJournalName.Columns.Add(colISOName);

            ColumnHeader colCountryName = new ColumnHeader();
            colCountryName.Name = "colCountryName";
            colCountryName.Text = "国家";
            colCountryName.Width = 120;
            this.lsvJournalName.Columns.Add(colCountryName);

            ColumnHeader colCountryEnName = new ColumnHeader();
            colCountryEnName.Name = "colCountryEnName";
            colCountryEnName.Text = "国家英文";
            colCountryEnName.Width = 120;
            this.lsvJournalName.Columns.Add(colCountryEnName);

            ColumnHeader colCountryShortName = new ColumnHeader();
            colCountryShortName.Name = "colCountryShortName";
            colCountryShortName.Text = "国家简称";
            colCountryShortName.Width = 120;
            this.lsvJournalName.Columns.Add(colCountryShortName);
        }
        #endregion

        #region 当前选择结点将要更改前的设置
        /// <summary>
        /// Runs before the selection moves, while SelectedNode is still the node being left, and
        /// records that node's type key in lastDataTypeName. On the first selection from Load there
        /// is no node yet, so it returns at once; leaving a node without a case, such as the
        /// parent, keeps the earlier key.
        /// </summary>
        private void tvDictionary_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (this.tvDictionary.SelectedNode == null)
            {
                return;
            }

            switch (this.tvDictionary.SelectedNode.Name)
            {
                case Node_JournalName:
                    this.lastDataTypeName = "JournalName";
                    break;
                case Node_Publisher:
                    this.lastDataTypeName = "Publisher";
                    break;
                case Node_GrantDrgreeUnit:
                    this.lastDataTypeName = "GrantDrgreeUnit";
                    break;
                case Node_City:
                    this.lastDataTypeName = "City";
                    break;
                case Node_Country:
                    this.lastDataTypeName = "Country";
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
