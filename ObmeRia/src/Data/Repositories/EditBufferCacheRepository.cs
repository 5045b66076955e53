/*
 * Reads and deletes edit-buffer cache items keyed by a string; CreateObjectId and Delete build the
 * same string-based item id.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;

namespace ObmeRia.Data.Repositories
{
	public class EditBufferCacheRepository : Repository<EditBufferCacheItem>
	{
		public EditBufferCacheRepository(IDataAccess<EditBufferCacheItem> dataAccess) : base(dataAccess)
		{
		}

		protected override TypeId TypeId => TypeId.EditBufferCacheItem;
		protected override MelrefenObjectId CreateObjectId(object id)
		{
			return EditBufferCacheItemId.Create((string)id);
		}

		public void Delete(string key)
		{
			_dataAccess.DeleteOneObject(EditBufferCacheItemId.Create(key));
		}
	}
}
