/*
 * Maps matter metadata to a view row with its name, required flag, value, choice and allowed
 * values. The reverse mapping writes the row's edited value into the tagged metadata.
 */
using System.Linq;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
	static class MetaDataExtensions
	{
		public static MetaDataViewRow ToRow(this MetaData metadata)
		{
			var row = new MetaDataViewRow(metadata)
			{
				Name = metadata.FieldName,
				Required = metadata.Required,
				Value = metadata.DataContent,
				Items = metadata.MetaDataValue.Select(x => x.Value),
				Choice = metadata.Choice,
			};
			return row;
		}

		public static MetaData ToMetaData(this MetaDataViewRow row)
		{
			var metadata = (MetaData)row.Tag;
			metadata.DataContent = row.Value;
			return metadata;
		}
	}
}
