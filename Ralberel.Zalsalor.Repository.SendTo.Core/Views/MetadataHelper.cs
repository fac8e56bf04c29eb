using System.Collections.Generic;
using System.Linq;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    /// <summary>
    /// A cache of metadata rows per item
    /// </summary>
    public static class MetadataHelper
    {
        /// <summary>
        /// Reset this cache
        /// </summary>
        public static void Reset()
        {
            m_metadata = new List<FilesMetada>();
        }

        /// <summary>
        /// Add copies of the rows for an item
        /// </summary>
        public static void AddMetadata(List<MetaDataViewRow> rows, ItemDescription item)
        {
            List<MetaDataViewRow> rw = new List<MetaDataViewRow>();
            foreach (MetaDataViewRow row in rows)
            {
                rw.Add(DeepCopy(row));
            }
            m_metadata.Add(new FilesMetada { Item = item, Rows = rw });
        }

        /// <summary>
        /// Get the list of metadata
        /// </summary>
        public static List<MetaDataViewRow> GetMetaDataViewRows(ItemDescription item)
        {
            return m_metadata.First(x => x.Item.DocumentId == item.DocumentId).Rows;
        }

        /// <summary>
        /// Update a single row in the cache   
        /// </summary>
        public static void UpdateMetadata(MetaDataViewRow row, ItemDescription item)
        {
            MetaDataViewRow r = m_metadata.First(x => x.Item == item).Rows.First(x => x.Name == row.Name);
            m_metadata.First(x => x.Item == item).Rows.Remove(r);
            m_metadata.First(x => x.Item == item).Rows.Add(DeepCopy(row));
        }

        /// <summary>
        /// replace all existing values with this list of values
        /// </summary>
        public static void UpdateMetadata(List<MetaDataViewRow> rows, ItemDescription item)
        {
            List<MetaDataViewRow> rw = new List<MetaDataViewRow>();
            foreach (MetaDataViewRow row in rows)
            {
                rw.Add(DeepCopy(row));
            }
            m_metadata.First(x => x.Item == item).Rows=rw;
        }

        /// <summary>
        /// Responsible for updateting the first matadata, because the first is always selected.
        /// </summary>
        public static void UpdateFirstMetadata(List<MetaDataViewRow> rows)
        {

            List<MetaDataViewRow> rw = new List<MetaDataViewRow>();
            foreach (MetaDataViewRow row in rows)
            {
                rw.Add(DeepCopy(row));
            }
            m_metadata.First().Rows = rw;

        }

        /// <summary>
        /// Checks if an item exists in the cache
        /// </summary>
        public static bool ItemExists(ItemDescription item)
        {
            return m_metadata.Any(x => x.Item == item);
        }

        //List of metadata per file from list
        private static List<FilesMetada> m_metadata = new List<FilesMetada>();

        //A copy of the MetadataViewRow
        public static MetaDataViewRow DeepCopy(MetaDataViewRow other)
        {
            return new MetaDataViewRow(new MetaData()) { Choice = other.Choice, Items = other.Items, Name = other.Name, Required = other.Required, Tag = other.Tag, Value = other.Value };
        }
    }

    public class FilesMetada
    {
        public List<MetaDataViewRow> Rows = new List<MetaDataViewRow>();

        public ItemDescription Item = new ItemDescription();
    }
}
