/*
 * Shows a drop-down of regions built from a fixed list of two-letter codes. Each code goes through
 * RegionInfo to get its display name. All pickers share one static item list, which DoDataBind
 * rebuilds. A placeholder entry whose Name equals Empty comes first. SelectedItem is read back as
 * a RegionItem and is set by matching Name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

namespace EvleVo.KMS.Clients.Controls
{
    public partial class RegionPicker : ComboBox
    {
        public class RegionItem
        {
            public string DisplayName { get; set; }
            public string Name { get; set; }
            #region Methods of Object
            /// <summary>
            /// The combo box shows an item through ToString, so the display name is what appears in
            /// the list.
            /// </summary>
            public override string ToString()
            {
                return this.DisplayName;
            }
            #endregion
        }

        /// <summary>
        /// javascript的region格式是ISO_3166-1，符合此格式的区域最多有 9 * 26 = 234 个
        /// ref：http://www-01.ibm.com/support/knowledgecenter/ssw_aix_61/com.ibm.aix.nls/doc/nlsgdrf/iso3166.htm
        /// wiki:http://zh.wikipedia.org/wiki/ISO_3166-1
        /// </summary>
        private const string ALL_REGION_STRING = @"CN,US,JP,DE,FR,GB,IT,CA,SE,DK,NO,FI,BE,LU,CH,AT,NL,AU,NZ,AE,AL,AM,AR,AZ,BG,BH,BN,BO,BR,BY,BZ,CL,CO,CR,CZ,DO,DZ,EC,EE,EG,ES,FO,GE,GR,GT,HK,HN,HR,HU,ID,IE,IL,IN,IQ,IR,IS,JM,JO,KE,KG,KR,KW,KZ,LB,LI,LT,LV,LY,MA,MC,MK,MN,MO,MV,MX,MY,NI,OM,PA,PE,PH,PK,PL,PR,PT,PY,QA,RO,RU,SA,SG,SI,SK,SV,SY,TH,TN,TR,TT,TW,UA,UY,UZ,VE,VN,YE,ZA,ZW";
        /// <summary>
        /// This list is static, so a rebind in any picker replaces the list for all of them.
        /// </summary>
        private static List<RegionItem> ALL_REGIONS = new List<RegionItem>();

        public new RegionItem SelectedItem
        {
            get
            {
                return base.SelectedItem as RegionItem;
            }
            set
            {
                // Null values and the placeholder are ignored, so the current selection stays as
                // it is.
                if (value != null && value.Name != Empty)
                    this.SetLanguageValue(value.Name);
            }
        }

        public List<RegionItem> Items
        {
            get
            {
                // If the list is empty, it is bound on first access, which also fills this
                // picker's own entries.
                if (ALL_REGIONS.Count == 0)
                    this.DoDataBind();
                return ALL_REGIONS;
            }
        }

        public RegionPicker()
            : base()
        {
            InitializeComponent();
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            // Sorting orders the entries by display name rather than by the order of the code
            // string.
            this.Sorted = true;
            if (!this.DesignMode)
                this.DoDataBind();
        }

        public void DoDataBind()
        {
            ALL_REGIONS.Clear();
            ALL_REGIONS.Add(new RegionItem { Name = Empty, DisplayName = "请选择国家" });
            foreach (string name in ALL_REGION_STRING.Split(','))
            {
                // RegionInfo throws on a code it does not recognise, which would stop the rebuild
                // part way through.
                var info = new RegionInfo(name);
                ALL_REGIONS.Add(new RegionItem { Name = info.Name, DisplayName = info.DisplayName });
            }
            base.Items.Clear();
            base.Items.AddRange(ALL_REGIONS.ToArray());
        }

        private void SetLanguageValue(string regionName)
        {
            ALL_REGIONS.Add(new RegionItem { Name = Empty, DisplayName = "请选择国家" });
            // The first entry whose Name matches is selected, and if no entry matches the
            // selection is left unchanged.
            for (int i = 0; i < base.Items.Count; i++)
            {
                if (((RegionItem)base.Items[i]).Name == regionName)
                {
                    this.SelectedIndex = i;
                    break;
                }
            }
        }
        
        public static string Empty = "NULL";
    }
}
