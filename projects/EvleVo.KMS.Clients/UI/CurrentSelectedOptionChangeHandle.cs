namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// 当前选中的标签控件页发生改变时执行的操作
    /// </summary> 
    /// <param name="oldObj"></param>
    /// <param name="newObj"></param>
    public delegate void CurrentSelectedOptionChangeHandle(object oldObj, object newObj);
}
