using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// Edits one entry of the dictionaries (journal, publisher, degree-granting unit, city,
    /// country): one box per text field; "Create" makes a new entry, "Update" changes the one given.
    /// </summary>
    public abstract class DictionaryEditor<T> : Form where T : class, new()
    {
        private readonly Dictionary<PropertyInfo, TextBox> boxes = new Dictionary<PropertyInfo, TextBox>();
        protected readonly bool isCreate;
        protected readonly T item;

        protected DictionaryEditor(string title, string mode, T item, string idProperty)
        {
            isCreate = mode == "Create" || item == null;
            this.item = item ?? new T();
            if (isCreate)
                typeof(T).GetProperty(idProperty).SetValue(this.item, Guid.NewGuid(), null);
            Text = (isCreate ? "新建" : "编辑") + title;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            int y = 10;
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                if (property.PropertyType == typeof(string) && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    Label label = new Label { Text = property.Name + "：", TextAlign = ContentAlignment.MiddleRight };
                    label.SetBounds(10, y, 140, 23);
                    TextBox box = new TextBox { Text = (string)property.GetValue(this.item, null) };
                    box.SetBounds(155, y, 250, 23);
                    Controls.Add(label);
                    Controls.Add(box);
                    boxes.Add(property, box);
                    y += 30;
                }
            }
            ClientSize = new Size(420, y + 45);
            Button ok = new Button { Text = "确定" };
            ok.SetBounds(247, y + 10, 75, 26);
            ok.Click += ok_Click;
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(330, y + 10, 75, 26);
            Controls.AddRange(new Control[] { ok, cancel });
            CancelButton = cancel;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            foreach (KeyValuePair<PropertyInfo, TextBox> box in boxes)
                box.Key.SetValue(item, box.Value.Text.Trim(), null);
            string error = Check();
            if (error != null)
            {
                MessageBox.Show(error, Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Save(isCreate);
            SetOk();
            DialogResult = DialogResult.OK;
        }

        /// <summary>Why the entry can't be stored (an empty or repeated name), or null.</summary>
        protected virtual string Check()
        {
            return null;
        }

        /// <summary>Stores the entry.</summary>
        protected abstract void Save(bool create);

        /// <summary>Tells the manager (through the editor's static ok) that the entry was saved.</summary>
        protected abstract void SetOk();
    }

    public class EditorJournalName : DictionaryEditor<JournalName>
    {
        public static bool ok;
        public JournalName journal { get { return item; } }
        public EditorJournalName(string mode, JournalName journal) : base("期刊", mode, journal, "JournalId") { }
        protected override string Check()
        {
            JournalName same = item.FullName.Length == 0 ? null : new JournalNameBLL().CheckJournalName(item.FullName);
            return item.FullName.Length == 0 ? "请输入期刊名称(FullName)。" : same != null && same.JournalId != item.JournalId ? "该期刊已存在。" : null;
        }
        protected override void Save(bool create) { if (create) new JournalNameBLL().AddJournalName(item); else new JournalNameBLL().UpdateJournalName(item); }
        protected override void SetOk() { ok = true; }
    }

    public class EditorPublisher : DictionaryEditor<Publisher>
    {
        public static bool ok;
        public Publisher publisher { get { return item; } }
        public EditorPublisher(string mode, Publisher publisher) : base("出版社", mode, publisher, "PublisherId") { }
        protected override void Save(bool create) { if (create) new PublisherBLL().AddPublisher(item); else new PublisherBLL().UpdatePublisher(item); }
        protected override void SetOk() { ok = true; }
    }

    public class EditorGrantDrgreeUnit : DictionaryEditor<GrantDrgreeUnit>
    {
        public static bool ok;
        public GrantDrgreeUnit grantDrgreeUnit { get { return item; } }
        public EditorGrantDrgreeUnit(string mode, GrantDrgreeUnit unit) : base("学位授予单位", mode, unit, "GrantDrgreeUnitId") { }
        protected override void Save(bool create) { if (create) new GrantDrgreeUnitBLL().AddGrantDrgreeUnit(item); else new GrantDrgreeUnitBLL().UpdateGrantDrgreeUnit(item); }
        protected override void SetOk() { ok = true; }
    }

    public class EditorCity : DictionaryEditor<City>
    {
        public static bool ok;
        public City city { get { return item; } }
        public EditorCity(string mode, City city) : base("城市", mode, city, "CityId") { }
        protected override string Check()
        {
            if (item.CityName.Length == 0 || item.CityEnName.Length == 0)
                return "请输入城市名称(CityName)和英文名称(CityEnName)。";
            Country country = item.CountryName.Length == 0 ? null : CountryBLL.GetCountryItemsByKeyWords(item.CountryName);
            if (item.CountryName.Length > 0 && country == null)
                return "国家“" + item.CountryName + "”不在国家字典中。";
            item.CountryId = country == null ? Guid.Empty : country.CountryId;
            item.CountryName = country == null ? string.Empty : country.CountryName;
            return new CityBLL().CheckCityName(item, !isCreate) != null ? "该城市已存在。" : null;
        }
        protected override void Save(bool create) { if (create) new CityBLL().AddCity(item); else new CityBLL().UpdateCity(item); }
        protected override void SetOk() { ok = true; }
    }

    public class EditorCountry : DictionaryEditor<Country>
    {
        public static bool ok;
        public Country country { get { return item; } }
        public EditorCountry(string mode, Country country) : base("国家", mode, country, "CountryId") { }
        protected override string Check()
        {
            if (item.CountryName.Length == 0 || item.CountryEnName.Length == 0)
                return "请输入国家名称(CountryName)和英文名称(CountryEnName)。";
            return new CountryBLL().CheckCountryName(item, !isCreate) != null ? "该国家已存在。" : null;
        }
        protected override void Save(bool create) { if (create) new CountryBLL().AddCountry(item); else new CountryBLL().UpdateCountry(item); }
        protected override void SetOk() { ok = true; }
    }
}
