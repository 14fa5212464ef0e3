/*
 * Keeps a list of editor settings unique by key, with a dictionary mirroring each added item.
 * Reading a missing key creates and stores a setting with an empty value.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
  public class HTMLEditorCoreSettings : System.Collections.Generic.List<HTMLEditorCoreSetting>
  {
    public void Add(HTMLEditorCoreSetting item)
    {
      // A setting whose key is already present is dropped, so the first one added wins.
      if (_innerIndex.ContainsKey(item.Key))
        return;
      _innerIndex.Add(item.Key, item);
      base.Add(item);
    }

    public void AddRange(System.Collections.Generic.IEnumerable<HTMLEditorCoreSetting> collection)
    {
      // Goes through Add so duplicate keys in the input are skipped the same way.
      foreach (var setting in collection)
        this.Add(setting);
    }

    public HTMLEditorCoreSetting this[SettingKeyEnum key]
    {
      get
      {
        if (!_innerIndex.ContainsKey(key))
          this.Add(new HTMLEditorCoreSetting()
          {
            Key = key,
            Value = string.Empty
          });
        return _innerIndex[key];
      }
    }

    public new HTMLEditorCoreSetting this[int index]
    {
      get { return base[index]; }
      private set { }
    }

    private System.Collections.Generic.Dictionary<SettingKeyEnum, HTMLEditorCoreSetting> _innerIndex = new System.Collections.Generic.Dictionary<SettingKeyEnum, HTMLEditorCoreSetting>();
  }
}
