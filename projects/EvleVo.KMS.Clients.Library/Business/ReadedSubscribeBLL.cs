/*
 * Stores read-subscription records through a static per-user PhysicalData instance. Create checks
 * for an existing record with the same PrimaryKey and skips the insert if one is found, so
 * repeated calls add no duplicates. Delete parses PrimaryKey as a Guid, and GetAll passes null
 * query terms to fetch everything.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.IDataAccess;
using System.Data.SQLite;

namespace EvleVo.KMS.Clients.Business
{
    public class ReadedSubscribeBLL
    {
        static PhysicalData<ReadedSubscribe> readDal = PhysicalData<ReadedSubscribe>.GetInstance(UserContext.Current.UserId);

        public void Create(ReadedSubscribe readedSubscribe)
        {
            if (GetReadedByPrimatyKey(readedSubscribe.PrimaryKey) != null)
            {
                return;
            }
            readDal.Insert(readedSubscribe);
        }
        public void Delete(ReadedSubscribe readedSubscribe)
        {
            // new Guid throws FormatException when PrimaryKey is not in a Guid format.
            readDal.Delete(new Guid(readedSubscribe.PrimaryKey));
        }
        public void Update(ReadedSubscribe readedSubscribe)
        {
            readDal.Update(readedSubscribe);
        }
        public List<ReadedSubscribe> GetAll()
        {
            return readDal.SelectItemSetByQueryTerms(null, null);
        }
        public ReadedSubscribe GetReadedByPrimatyKey(string primaryKey)
        {
            // Looks up the per-user instance again and casts it with as, so the lookup needs that
            // instance to implement IReadedSubscribeDAL.
            IReadedSubscribeDAL readDal = PhysicalData<ReadedSubscribe>.GetInstance(UserContext.Current.UserId) as IReadedSubscribeDAL;
            return readDal.SelectItemByItemIdString(primaryKey);
        }
    }
}
