/*
 * Holds the state of one task in plain fields behind get/set properties. It keeps its own Guid and
 * the Guids of the child server and bibliography it refers to. It also holds a job number, create
 * and end times, and integer values for state, priority, process stage and put-back status. String
 * data covers the bibliography text, databases visited, origin URL and resolvers. Nothing here
 * enforces the value ranges described in the property comments. Any int can be stored, so callers
 * must keep to those ranges themselves.
 */
using System;

namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 任务实体类
    /// </summary>
    public class MasterServerTask
    {
        Guid taskID;

        public Guid TaskID
        {
            get { return taskID; }
            set { taskID = value; }
        }
        Guid childServerID;

        public Guid ChildServerID
        {
            get { return childServerID; }
            set { childServerID = value; }
        }
        Guid bibliographyID;

        public Guid BibliographyID
        {
            get { return bibliographyID; }
            set { bibliographyID = value; }
        }
        int jobNumber;

        public int JobNumber
        {
            get { return jobNumber; }
            set { jobNumber = value; }
        }
        DateTime createTime;

        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }
        /// <summary>
        /// DateTime is a value type, so an EndTime that was never assigned reads as
        /// DateTime.MinValue, not null.
        /// </summary>
        DateTime endTime;

        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }
        int taskState;

        public int TaskState
        {
            get { return taskState; }
            set { taskState = value; }
        }
        string bibliographyData;

        public string BibliographyData
        {
            get { return bibliographyData; }
            set { bibliographyData = value; }
        }
        string databasesVisited;

        public string DatabasesVisited
        {
            get { return databasesVisited; }
            set { databasesVisited = value; }
        }

        string originURL;

        public string OriginURL
        {
            get { return originURL; }
            set { originURL = value; }
        }
        

        string resolvers;
        /// <summary>
        /// 正要解析的
        /// </summary>
        public string Resolvers
        {
            get { return resolvers; }
            set { resolvers = value; }
        }
        int putBackStatus;
        /// <summary>
        /// 任务回放状态 3：回放失败 默认为为回放0
        /// </summary>
        public int PutBackStatus
        {
            get { return putBackStatus; }
            set { putBackStatus = value; }
        }
        /// <summary>
        /// A larger number means a higher priority. Sorting tasks by this value in descending order
        /// therefore puts level 3 first and level 0 last.
        /// </summary>
        int priority;
        /// <summary>
        /// 优先级别  0:最低级 1:一级 2:二级 3:三级 数字越大优先级别越高 回放任务优先级别大于0
        /// </summary>
        public int Priority
        {
            get { return priority; }
            set { priority = value; }
        }
        int processStage;
        /// <summary>
        /// 任务进度阶段 1:开始 2:单引擎中 ... 50:结束
        /// </summary>
        public int ProcessStage
        {
            get { return processStage; }
            set { processStage = value; }
        }
    }
}
