/*
 * Declares change-notification contracts and serializable callback delegates for bibliography
 * work. ISupportChangeNotify raises an event that carries only the source, while
 * ISupportChildChangeNotify also passes the child and its change type.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 改变属性事件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    [Serializable]
    public delegate void ChangeNotifyHandle<T>(T source);

    public interface ISupportChangeNotify<T>
    {
        event ChangeNotifyHandle<T> ChangeNotify;
    }

    [Serializable]
    public delegate void ChildChangeNotifyHandle<T, C>(T source, C child, EnumChildChangeType changeType);

    /// <summary>
    /// acitveDocument
    /// </summary>
    /// <param name="documents"></param>
    [Serializable]
    public delegate void ActiveDocument(string documents);

    [Serializable]
    public delegate bool IsDataBaseError();

    [Serializable]
    public delegate string EditBibliographyHandler(Guid biblioraphy);

    /// <summary>
    /// 编辑参考文献
    /// </summary>
    /// <param name="BibId"></param>
    /// <returns></returns>
    [Serializable]
    public delegate Bibliography EditBibItemByBibId(Guid BibId);

    [Serializable]
    public delegate void ImportBibFileHandler(string filePath);

    /// <summary>
    /// Implementers raise ChildChangeNotify with an EnumChildChangeType value (Add, Remove, Clear
    /// or Update). OnChildChange takes only the child, so it does not carry which kind of change
    /// happened.
    /// </summary>
    public interface ISupportChildChangeNotify<T, C>
    {
        event ChildChangeNotifyHandle<T, C> ChildChangeNotify;

        void OnChildChange(C child);
    }

    /// <summary>
    /// Takes a list of bibliography id and last-update pairs, which unlike a dictionary may hold
    /// repeated ids, and returns Bibliography objects.
    /// </summary>
    [Serializable]
    public delegate List<Bibliography> SearchByIdXLastupdate(List<KeyValuePair<Guid, DateTime>> bibliographyIdXLastupdate);
}
