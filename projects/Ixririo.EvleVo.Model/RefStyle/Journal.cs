/*
 * Holds the settings of one reference-style definition, together with the keyed list it uses for
 * its collections. Proxy<T> pairs a value with three kinds of key: a string Name, a
 * BibliographyType and a ReferenceSystem. NFList<T> is a List of these pairs that looks an entry
 * up by any one kind of key with a linear scan and takes the first match. Journal gathers the
 * formatting settings, many of them as sub-objects created on construction, and uses NFList for
 * its language-system, in-text author-year and reference-list collections. Add never checks for an
 * existing key, so duplicate keys can coexist, and later duplicates stay hidden from lookups until
 * the earlier ones are removed.
 */
using System;
using System.Collections.Generic;

namespace Ixririo.EvleVo.Model.RefStyle
{
    /// <summary>
    /// 自定义泛型集合(类似字典类型)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable()]
    public class Proxy<T>
    {
        /// <summary>
        /// 键值
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 要求类型
        /// </summary>
        public BibliographyType Type { get; set; }

        /// <summary>
        /// 参考文献交叉引用系统
        /// </summary>
        public ReferenceSystem RefSystem { get; set; }

        /// <summary>
        /// 值内容
        /// </summary>
        public T Value { get; set; }
    }

    /// <summary>
    /// Each Add overload sets only its own key on the new Proxy and leaves the other two keys at
    /// their defaults. An entry still takes part in the Type and RefSystem scans with those default
    /// values.
    /// </summary>
    [Serializable()]
    public class NFList<T> : List<Proxy<T>>
    {
        // 定义索引器根据键读取值，这是key的索引器
        public T this[string key]
        {
            // A missing key returns default(T) rather than throwing. So when T is a value type, or
            // an entry holds null, a default result is ambiguous, and TryGetValue or ContainsKey
            // tells the two cases apart.
            get { return ContansThisKey(key); }
            set
            {
                // The setter never adds an entry: this["x"] = v on a list without "x" throws, so
                // Add must come first. With duplicate keys, only the first matching entry is
                // changed.
                int keyIndex = this.GetKeyIndex(key);
                if (keyIndex == -1)
                    throw new KeyNotFoundException("找不到key");
                // Proxy<T> is a class, so this[keyIndex] returns the stored entry itself, and
                // setting its Value changes the list contents in place without moving the entry.
                this[keyIndex].Value = value;

            }
        }
        // 定义索引器根据键读取值，这是type的索引器
        public T this[BibliographyType type]
        {
            // Matches on Type with Equals, so entries added by string or by ReferenceSystem are
            // also compared, using their unset, default Type.
            get { return ContansThisKey(type); }
            set
            {
                int keyIndex = this.GetKeyIndex(type);
                if (keyIndex == -1)
                    throw new KeyNotFoundException("找不到key");
                this[keyIndex].Value = value;
            }
        }
        // 定义索引器根据键读取值，这是refsystem的索引器
        public T this[ReferenceSystem refSystem]
        {
            // Works like the type indexer, but compares each entry's RefSystem, including entries
            // whose RefSystem other Add overloads left at its default.
            get { return ContansThisKey(refSystem); }
            set
            {
                int keyIndex = this.GetKeyIndex(refSystem);
                if (keyIndex == -1)
                    throw new KeyNotFoundException("找不到key");
                this[keyIndex].Value = value;
            }
        }
        /// <summary>
        /// 新增个对象
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, T value)
        {
            // There is no duplicate check. After Add("a",1) and Add("a",2), this["a"] returns 1
            // until Remove("a") deletes that first entry, and then it returns 2.
            Proxy<T> p = new Proxy<T>();
            p.Name = key;
            p.Value = value;
            base.Add(p);
        }
        /// <summary>
        /// 新增个对象
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(ReferenceSystem refSystem, T value)
        {
            // Name stays null on this entry, so string-keyed lookups skip it.
            Proxy<T> p = new Proxy<T>();
            p.RefSystem = refSystem;
            p.Value = value;
            base.Add(p);
        }
        /// <summary>
        /// 新增个对象
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(BibliographyType type, T value)
        {
            // Entries added this way keep Name null and RefSystem at its default.
            Proxy<T> p = new Proxy<T>();
            p.Type = type;
            p.Value = value;
            base.Add(p);
        }

        /// <summary>
        /// 删除对象，以键为条件删除
        /// </summary>
        /// <param name="key"></param>
        public void Remove(string key)
        {
            // Removes only the first entry with the key. It throws KeyNotFoundException when no
            // entry has the key, so removing an absent key is an error rather than a no-op.
            int deletekIndex = -1;
            if ((deletekIndex = this.GetKeyIndex(key)) == -1)
                throw new KeyNotFoundException("要删除的键值不存在...");
            this.RemoveAt(deletekIndex);

        }
        /// <summary>
        /// 删除对象，以键为条件删除
        /// </summary>
        /// <param name="key"></param>
        public void Remove(BibliographyType type)
        {
            int deletekIndex = -1;
            if ((deletekIndex = this.GetKeyIndex(type)) == -1)
                throw new KeyNotFoundException("要删除的键值不存在...");
            this.RemoveAt(deletekIndex);

        }
        /// <summary>
        ///  删除对象，以键为条件删除
        /// </summary>
        /// <param name="key"></param>
        public void Remove(ReferenceSystem refSystem)
        {
            // Removes the first entry whose RefSystem matches, and every later entry moves down
            // one position.
            int deletekIndex = -1;
            if ((deletekIndex = this.GetKeyIndex(refSystem)) == -1)
                throw new KeyNotFoundException("要删除的键值不存在...");
            this.RemoveAt(deletekIndex);
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool TryGetValue(string key, out T value)
        {
            // value is set to default(T) first, because an out parameter must be assigned on every
            // path, including the one that returns false.
            value = default(T);
            int keyIndex = this.GetKeyIndex(key);
            if (keyIndex != -1)
                value = base[keyIndex].Value;
            else
                return false;
            return true;
        }
        /// <summary>
        /// 读数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool TryGetValue(BibliographyType type, out T value)
        {
            value = default(T);
            int keyIndex = this.GetKeyIndex(type);
            if (keyIndex != -1)
                value = base[keyIndex].Value;
            else
                return false;
            return true;
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool TryGetValue(ReferenceSystem refSystem, out T value)
        {
            // Follows the string overload but is keyed on RefSystem, returning true with the first
            // match's value.
            value = default(T);
            int keyIndex = this.GetKeyIndex(refSystem);
            if (keyIndex != -1)
                value = base[keyIndex].Value;
            else
                return false;
            return true;
        }
        /// <summary>
        /// 判断是否存在以key键的所对应的对象
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(string key)
        {
            // This tests whether an entry with the key exists, whatever its stored value.
            if (GetKeyIndex(key) == -1)
                return false;
            return true;
        }
        /// <summary>
        /// 判断是否存在以key键的所对应的对象
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(BibliographyType type)
        {
            if (GetKeyIndex(type) == -1)
                return false;
            return true;
        }
        /// <summary>
        /// 判断是否存在以key键的所对应的对象
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(ReferenceSystem refSystem)
        {
            if (GetKeyIndex(refSystem) == -1)
                return false;
            return true;
        }
        /// <summary>
        /// 根据key，得到对应的值，有效性验证
        /// </summary>
        /// <param name="key"></param>
        private T ContansThisKey(string key)
        {
            // The same scan as GetKeyIndex(string), but it returns the value. A null key never
            // matches, because Equals(null) on a string is false, so this[null] reads default(T).
            T t;
            t = default(T);
            for (int i = 0; i < Count; i++)
            {
                // Any entry added by type or refSystem has a null Name, so the scan skips it.
                if (base[i].Name != null && base[i].Name.Equals(key))
                {
                    // i is an int variable, so this[i] resolves to List's own positional indexer,
                    // not to the keyed ones.
                    t = this[i].Value;
                    break;
                }       
            }

            return t;
        }
        /// <summary>
        /// 根据key，得到对应的值，有效性验证
        /// </summary>
        /// <param name="key"></param>
        private T ContansThisKey(BibliographyType type)
        {
            T t;
            t = default(T);
            for (int i = 0; i < Count; i++)
            {
                if (base[i].Type.Equals(type))
                {
                    t = this[i].Value;
                    break;
                }
            }

            return t;
        }
        /// <summary>
        /// 根据key，得到对应的值，有效性验证
        /// </summary>
        /// <param name="key"></param>
        private T ContansThisKey(ReferenceSystem refSystem)
        {
            // Returns the Value of the first entry whose RefSystem equals refSystem, or default(T)
            // when no entry matches.
            T t;
            t = default(T);
            for (int i = 0; i < Count; i++)
            {
                if (base[i].RefSystem.Equals(refSystem))
                {
                    t = this[i].Value;
                    break;
                }
            }

            return t;
        }
        /// <summary>
        /// 获取指定的 键值
        /// </summary>
        /// <returns></returns>
        private int GetKeyIndex(string key)
        {
            // Returns the position of the first entry whose Name equals key, or -1. The indexer
            // setters, Remove and TryGetValue all rely on this -1 sentinel.
            int index = -1;
            for (int i = 0; i < Count; i++)
            {
                if (base[i].Name != null && base[i].Name.Equals(key))
                {
                    index = i;
                    break;
                }
            }
            return index; 
        }
        /// <summary>
        /// 获取指定的 键值
        /// </summary>
        /// <returns></returns>
        private int GetKeyIndex(BibliographyType type)
        {
            int index = -1;
            for (int i = 0; i < Count; i++)
            {
                if (base[i].Type.Equals(type))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// 获取指定的 键值
        /// </summary>
        /// <returns></returns>
        private int GetKeyIndex(ReferenceSystem refSystem)
        {
            // The ReferenceSystem indexer setter, Remove and TryGetValue all use this method. The
            // loop stops at the first hit, so later duplicates are never reported.
            int index = -1;
            for (int i = 0; i < Count; i++)
            {
                if (base[i].RefSystem.Equals(refSystem))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
    }

    /// <summary>
    /// 目前只能用于期刊类型的参考文献格式
    /// </summary>
    [Serializable()]
    public class Journal
    {
        #region 属性
        /// <summary>
		/// AUTHOR_YEAR_GENERAL表的数据映射关系
		/// </summary>
        private General _General = new General();
        /// <summary>
        /// 通用定义
        /// </summary>
        public General General
        {
            // The backing field starts as a new General, so this getter returns a usable object
            // unless the property is later set to null.
            get { return _General; }
            set { _General = value; }
        }
        /// <summary>
        /// AUTHOR_CHINA_PINYIN表的数据映射关系
        /// </summary>
        private AuthorChineseSpell _AuthorSpell = new AuthorChineseSpell();
        /// <summary>
		/// 著者姓名汉语拼音格式设置
        /// </summary>
        public AuthorChineseSpell AuthorSpell
        {
            // AuthorSpell likewise starts as a fresh AuthorChineseSpell and can be replaced as a
            // whole.
            get { return _AuthorSpell; }
            set { _AuthorSpell = value; }
        }
        /// <summary>
        /// 用于多语言系统
        /// </summary>
        private NFList<List<LanguageSystem>> _MutilLanguageSystem = new NFList<List<LanguageSystem>>();
        /// <summary>
        /// 用于多语言系统
        /// </summary>
        public NFList<List<LanguageSystem>> MutilLanguageSystem
        {
            // Each entry holds a whole List<LanguageSystem>, so one key maps to a list of items
            // rather than to a single item.
            get { return _MutilLanguageSystem; }
            set { _MutilLanguageSystem = value; }
        }
        /// <summary>
        /// 文中引用著者年制(引用标注通用设定) m_in_text_author_year_id
        /// </summary>
        private InTextAuthorYearGeneral _AuthorYearGeneral = new InTextAuthorYearGeneral();
        /// <summary>
        /// 正文引用格式设置(引用标注通用设定)
        /// </summary>
        public InTextAuthorYearGeneral AuthorYearGeneral
        {
            // Starts as a new InTextAuthorYearGeneral. PageFormat and the other auto-properties
            // below have no initializer and start at their type's default.
            get { return _AuthorYearGeneral; }
            set { _AuthorYearGeneral = value; }
        }
        /// <summary>
        /// 	在文中引用编码制对应数字序号的设置 m_in_text_coded_order_id
        /// </summary>
        private InTextCodedOrder _CodedOrder = new InTextCodedOrder();
        /// <summary>
        /// 在文中引用编码制对应数字序号的设置
        /// </summary>
        public InTextCodedOrder CodedOrder
        {
            get { return _CodedOrder; }
            set { _CodedOrder = value; }
        }
        /// <summary>
        /// 脚注文献（上标格式）
        /// </summary>
        private FootNoteSet _FootNote = new FootNoteSet();
        /// <summary>
        /// 脚注文献（上标格式）
        /// </summary>
        public FootNoteSet FootNote
        {
            get { return _FootNote; }
            set { _FootNote = value; }
        }
        /// <summary>
        /// 页码格式 页码格式设置
        /// </summary>
        public PageFormat PageFormat { get; set; }


        /// <summary>
        /// 期刊名称简化写法
        /// </summary>
        public JournalNameType ShortStyleName { get; set; }
        /// <summary>
        /// 期刊名称大小写
        /// </summary>        
        public CaseStyleName CaseStyleName { get; set; }
        /// <summary>
        /// 参考文献条目题名文字处理规范
        /// </summary>
        public TitleCapitalType RefTitleHandle { get; set; }
        /// <summary>
        /// 著者机构地址首字母大小写
        /// </summary>
        public OrganAuthorCapitalType OrganAuthorCapitalHandle { get; set; }
        /// <summary>
        /// 出版者首字母大小写
        /// </summary>
        public PublisherCapitalType PublisherCapitalTypeHandle { get; set; }
        /// <summary>
        /// 出版地地址首字母大小写
        /// </summary>
        public PublisherAddressCapitalType PublisherAddressCapitalHandle { get; set; }
        
        /// <summary>
        /// 参考文献列表题录序号格式
        /// </summary>
        public OrderNumberFormat RefListSerialShowFormat { get; set; }
        /// <summary>
        /// 参考文献题录标题信息
        /// </summary>
        private ReferenceTitle _ReferenceTitle = new ReferenceTitle();
        /// <summary>
        /// 参考文献题录标题信息
        /// </summary>
        public ReferenceTitle ReferenceTitle
        {
            get { return _ReferenceTitle; }
            set { _ReferenceTitle = value; }
        }
        /// <summary>
        /// 参考文献文献整理表格设置
        /// </summary>
        private ReferenceCollateSetting _ReferenceCollateSetting = new ReferenceCollateSetting();
        /// <summary>
        /// 参考文献文献整理表格设置
        /// </summary>
        public ReferenceCollateSetting ReferenceCollateSetting
        {
            // The collate settings start as a new ReferenceCollateSetting, so callers can set its
            // members without creating one first.
            get { return _ReferenceCollateSetting; }
            set { _ReferenceCollateSetting = value; }
        }
        /// <summary>
        /// 参考文献列表题录序号数字前面格式，比如"["
        /// </summary>
        public string RefListSerialBrforeFormat { get; set; }
        /// <summary>
        /// 录序号数字后面格式，比如"]"
        /// </summary>
        public string RefListSerialAfterFormat { get; set; }
        /// <summary>
        /// 参考文献列表题录序号数字格式,阿拉伯数字和数字方法组合
        /// </summary>
        public NumberFormat RefListSerialNumberType { get; set; }
        /// <summary>
        /// 文中引用著者年制列表
        /// </summary>
        private NFList<InTextAuthorYear> _AuthorYearInText = new NFList<InTextAuthorYear>();
        /// <summary>
        /// 文中引用著者年制列表
        /// </summary>
        public NFList<InTextAuthorYear> AuthorYearInText
        {
            // Starts empty. In-text author-year formats are added under a key through NFList's Add
            // overloads.
            get { return _AuthorYearInText; }
            set { _AuthorYearInText = value; }
        }
        /// <summary>
        /// 参考文献条目格式
        /// </summary>
        private NFList<ReferenceList> _ReferenceList = new NFList<ReferenceList>();
        /// <summary>
        /// 参考文献条目格式
        /// </summary>
        public NFList<ReferenceList> ReferenceList
        {
            // Setting this property replaces the whole list object, so changes made through an
            // earlier reference to the old list no longer reach this Journal.
            get { return _ReferenceList; }
            set { _ReferenceList = value; }
        }
        /// <summary>
        /// 参考文献条目格式（具体的格式处理）
        /// </summary>
        private ReferenceListFormat _ReferenceListFormat = new ReferenceListFormat();
        /// <summary>
        /// 参考文献条目格式（具体的格式处理）
        /// </summary>
        public ReferenceListFormat ReferenceListFormat
        {
            get { return _ReferenceListFormat; }
            set { _ReferenceListFormat = value; }
        }
        #endregion
    }
}
