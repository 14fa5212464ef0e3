using System.Collections.Generic;


using Ixririo.EvleVo.Model;

using System.Data;


namespace EvleVo.KMS.Clients.IDataAccess
{
    /// <summary>
    /// The template store is held locally; deleteFile works by path and the getters read the local
    /// data.
    /// </summary>
    public interface ITemplate
    {
        /// <summary>
        /// Returns a List of Template from the local store.
        /// </summary>
        List<Template> getLocalDataBase();

        /// <summary>
        /// 当进行升级或者删除后台上的数据的时候，首先要删除本地的同名模版
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        int deleteFile(string path);

        /// <summary>
        /// 当本地的主表中有这条数据，说明下载次模版，查看更新时间  2010 10 25 当前增加一个参数是因为单位库目前存在多个SOURCLE ，故需要区分
        /// </summary>
        /// <param name="SourceID"></param>
        /// <returns></returns>

        List<Template> getLocalTemplateBySourceID(int SourceID);


        /// <summary>
        /// 获取本地主数据库中的模版数据
        /// </summary>
        /// <returns></returns>
        List<Template> getUserTempFromLocalData();

        /// <summary>
        /// Returns an int rather than a bool; its meaning rests with the implementation.
        /// </summary>
        int isHaveTeam();

        /// <summary>
        /// 获取指定用户的全部组ID
        /// </summary>
        DataTable getAllGroupName(string userID);
    }
}
