using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    //设置表头并校对列表
    public delegate void SetDataProofRead(Dictionary<string, string> column_templete, List<EvleVo.KMS.Clients.Model.ProofRead> listProofRead);
}
