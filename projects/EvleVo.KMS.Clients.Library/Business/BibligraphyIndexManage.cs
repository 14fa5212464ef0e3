/*
 * Declares an empty public class in the business namespace; it has no members.
 */
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.ClientMessage;
using System.Data.SQLite;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    public class BibligraphyIndexManage
    {
    }
}
