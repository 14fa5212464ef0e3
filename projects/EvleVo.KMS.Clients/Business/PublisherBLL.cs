using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>出版社: the publishers of the dictionary, kept like the cities and countries (CityBLL).</summary>
    public class PublisherBLL
    {
        /// <summary>
        /// Static, as in BibliographyHeadBLL. It is bound once to the user id current at first use
        /// and does not follow later user changes.
        /// </summary>
        private static PhysicalData<Publisher> publisherDAL = PhysicalData<Publisher>.GetInstance(UserContext.Current.UserId);

        /// <summary>All publishers, by name.</summary>
        public List<Publisher> GetAllPublisherItems()
        {
            SortOrder order = new SortOrder(new SortField(typeof(Publisher), "PublisherName", SortDirection.Ascending));
            return publisherDAL.SelectItemSetByQueryTerms(new QueryTerms(), order);
        }

        /// <summary>The publishers of the list whose names hold the keyword (case ignored).</summary>
        public List<Publisher> GetPublisherItemsByKeyWords(string keyWords, List<Publisher> list)
        {
            // A null keyword throws here. The keyword and each field are lowered with the current
            // culture, so the match ignores case.
            keyWords = keyWords.ToLower();
            List<Publisher> publishers = new List<Publisher>();
            foreach (Publisher publisher in list)
            {
                // A null field is read as empty, so it matches only an empty keyword. An empty
                // keyword keeps every publisher. The English name and the city are searched as
                // well as the name.
                if ((publisher.PublisherName ?? string.Empty).ToLower().Contains(keyWords) ||
                    (publisher.PublisherEnName ?? string.Empty).ToLower().Contains(keyWords) ||
                    (publisher.CityName ?? string.Empty).ToLower().Contains(keyWords))
                {
                    publishers.Add(publisher);
                }
            }
            return publishers;
        }

        public void AddPublisher(Publisher publisher)
        {
            publisherDAL.Insert(publisher);
        }

        public void UpdatePublisher(Publisher publisher)
        {
            publisherDAL.Update(publisher);
        }

        public void DeletePublisher(Guid publisherId)
        {
            publisherDAL.Delete(publisherId);
        }
    }
}
