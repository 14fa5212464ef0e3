using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model;
using System.Runtime.CompilerServices;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// Gets the current version.
    /// </summary>
    [Serializable]
    public delegate string GetVersionHandler();

    /// <summary>
    /// Returns the product string as text; a null return is not ruled out by the signature, so
    /// callers should allow for it.
    /// </summary>
    [Serializable]
    public delegate string GetProductHandler();

    /// <summary>
    /// Gets all the style.
    /// </summary>
    [Serializable]
    public delegate string GetStyleHandler(GetStyleMode mode);

    /// <summary>
    /// Unlike GetStyleByNameHandler, this hands back a Journal object rather than text, so both
    /// delegates can coexist for the same style name.
    /// </summary>
    [Serializable]
    public delegate Journal GetStyleByName(string styleName);

    /// <summary>
    /// Returns the named style as a string; GetStyleByName returns the Journal object for the same
    /// name.
    /// </summary>
    [Serializable]
    public delegate string GetStyleByNameHandler(string styleName);

    /// <summary>
    /// Takes no arguments, so any selection state must live with the target of the delegate.
    /// </summary>
    [Serializable]
    public delegate string SelectStyleItem();

    // Summary:
    //     Enumerates the reference styles get mode.
    [Serializable]
    public enum GetStyleMode
    {
        // Summary:
        //     the default mode.
        Default,
        //
        // Summary:
        //     the Selected mode.
        Selected,
    }

    /// <summary>
    /// Gets a xml string that contains data of selected bibliographies.
    /// </summary>
    [Serializable]
    public delegate string GetSelectionBibliographiesHandler();

    /// <summary>
    /// Imports bilbiographies into database.
    /// </summary>
    /// <param name="bibliographies"></param>
    /// <returns></returns>
    [Serializable]
    public delegate int ImportBibliographiesHandler(string bibliographies);

    /// <summary>
    /// Export bilbiographies into database
    /// </summary>
    /// <param name="bibliography"></param>
    /// <returns></returns>
    [Serializable]
    public delegate int ExportToDatabase(List<Bibliography> bibliography);

    /// <summary>
    /// Opens main form.
    /// </summary>
    /// <param name="flag"></param>
    /// <returns></returns>
    [Serializable]
    public delegate int OpenMainForm(int flag);

    /// <summary>
    /// Returns an int count with no arguments; the meaning of the number lies with the handler that
    /// is bound.
    /// </summary>
    [Serializable]
    public delegate int AddInNumberHandler();

    /// <summary>
    /// Matches the standard EventHandler shape, so any method taking (object, EventArgs) can be
    /// attached.
    /// </summary>
    [Serializable]
    public delegate void ActionButtonClickEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Puts the current bibliography into document
    /// </summary>
    /// <param name="bibliography">the current bibliography xml text</param>
    [Serializable]
    public delegate void InsertBibliographyHandler(string bibliography);

    /// <summary>
    /// Get the bibliography with the special guid.
    /// </summary>
    /// <param name="bibliographyId">the id for searching</param>
    /// <returns></returns>
    [Serializable]
    public delegate string GetBibliographyHandler(Guid bibliographyId);
    
    /// <summary>
    /// 根据自动的
    /// </summary>
    /// <param name="bibliographies"></param>
    /// <param name="document"></param>
    /// <returns></returns>
    [Serializable]
    public delegate string AutoImportBibliographiesHandler(string bibliographies, string document);

    /// <summary>
    /// Processes the proofread request.
    /// </summary>
    /// <param name="document">the document xml that will be proofread</param>
    /// <param name="id_templete">dictionary for rule rules.</param>
    /// <param name="argument">arguments</param>
    /// <param name="id_report">holds the mapping of report's names and ids</param>
    [Serializable]
    public delegate void ProofreadHandler(string document, ProofreadMapping[] id_templete, string[] argument, ProofreadMapping[] id_report);

    /// <summary>
    /// Determines whether the bibliography source is CT
    /// </summary>
    /// <param name="text">the current data source</param>
    [Serializable]
    public delegate void GetSourceFileBySaveTypeHandler(string text);

    /// <summary>
    /// Gets all the state.
    /// </summary>
    [Serializable]
    public delegate string GetStateListHandler();
    /// <summary>
    /// Gets the English name of the degree-granting unit.
    /// </summary>
    [Serializable]
    public delegate string GetGrantDrgreeUnitEnNameHandler(string grantDrgreeUnitName);

    /// <summary>
    /// Gets the English name of the publisher.
    /// </summary>
    [Serializable]
    public delegate string GetPublisherEnNameHandler(string publisherName);

    /// <summary>
    /// Gets the journal name of the specified type.
    /// </summary>
    [Serializable]
    public delegate string GetJournalNameHandler(string journalName,JournalNameType type);

    /// <summary>
    /// Gets all the journalname.
    /// </summary>
    [Serializable]
    public delegate string GetJournalNamesById(Guid guid);

    /// <summary>
    /// gotoProofread
    /// </summary>
    [Serializable]
    public delegate void StartBackMissionItemHandler(object sender, BackMissionEventArgs e);

    /// <summary>
    /// updatebackground
    /// </summary>
    [Serializable]
    public delegate void UpdateBackMissinItemHandler(object sender, BackMissionEventArgs e);

    /// <summary>
    /// completeBackground
    /// </summary>
    [Serializable]
    public delegate void CompleteBackMissionItemHandler(object sender, BackMissionEventArgs e);

    ///<summary>
    /// Indicates whether the current user can update the resource rule.
    ///</summary>
    [Serializable]
    public delegate bool IsProofRead();

    /// <summary>
    /// Takes the flag directly rather than returning it; IsDownLoad and IsProofRead are the query
    /// counterparts.
    /// </summary>
    [Serializable]
    public delegate void IsShowInfor(bool isShowInformation);

    /// <summary>
    /// The answer is a bool, so a handler cannot signal an error other than by throwing.
    /// </summary>
    [Serializable]
    public delegate bool IsDownLoad();

    /// <summary>
    /// The bool chooses between showing and hiding; the same handler serves both full-text download
    /// and auto-bibliography.
    /// </summary>
    [Serializable]
    public delegate void DownLoadFullTextOrAutoBibEvent(bool isShow);

    ///<summary>
    /// Determines whether the
    ///</summary>
    [Serializable]
    public delegate bool IsFindAbbrHandler(string journalName,JournalNameType type);

    ///<summary>
    /// Determines whether it's in trial.
    ///</summary>
    [Serializable]
    public delegate bool IsTrial();

    /// <summary>
    /// 获得验证的规则列表
    /// </summary>
    [Serializable]
    public delegate string GetProofReadSettingHandler();

    /// <summary>
    /// Same signature as GetJournalNamesById; either can be bound to a method taking a Guid and
    /// returning a string.
    /// </summary>
    [Serializable]
    public delegate string GetJournalNamesByIdHandler(Guid guid);

    /// <summary>
    /// Returns a string for the given name; the result for an unknown name depends on the bound
    /// handler.
    /// </summary>
    [Serializable]
    public delegate string GetCountryEnNameHandler(string countryName);

    /// <summary>
    /// Same shape as GetCountryEnNameHandler, so a single lookup method can satisfy both.
    /// </summary>
    [Serializable]
    public delegate string GetCityEnNameHandler(string cityName);

    /// <summary>
    /// No arguments and no result, so it suits any parameterless void callback into the host.
    /// </summary>
    [Serializable]
    public delegate void HostMethod();


    #region 夜间挂起关键字验证

    /// <summary>
    /// 挂起后台的委托
    /// </summary>
    [Serializable]
    public delegate bool BackgroundProofReadHandler();

    /// <summary>
    /// 报告修改过的验证规则的ID
    /// </summary>
    [Serializable]
    public delegate string GetProperNounList();

    /// <summary>
    /// 获取验证规则数量
    /// </summary>
    [Serializable]
    public delegate int ProofReadNumberHandler();
    #endregion

    /// <summary>
    /// The value is untyped, so handlers must cast it and allow for null.
    /// </summary>
    [Serializable]
    public delegate void SearchedItemHandler(object value);

    /// <summary>
    /// No arguments; the text it sets must come from state the handler already holds.
    /// </summary>
    [Serializable]
    public delegate void SetMainText();
    #region 删除搜索数据
    /// <summary>
    /// 删除搜索的数据委托
    /// </summary>
    [Serializable]
    public delegate List<Bibliography> GetSelectedBibliographies();

    /// <summary>
    /// Returns a raw window handle; IntPtr.Zero is a possible value and should be checked before
    /// use.
    /// </summary>
    [Serializable]
    public delegate IntPtr GetFromInPtr();

    /// <summary>
    /// Also returns a raw IntPtr window handle, so the same zero check applies.
    /// </summary>
    [Serializable]
    public delegate IntPtr GetMainfromHandler();
    #endregion
}
