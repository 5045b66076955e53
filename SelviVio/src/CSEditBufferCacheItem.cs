/*
 * Stores a byte buffer under a string key. EditBufferCacheItemId wraps the key and tags it
 * EditBufferCacheItem, and GetId rebuilds that id from Id. TryGetValues unpacks a generic id into
 * the struct by ref.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public struct EditBufferCacheItemId
    {
        public readonly string Id;

        public EditBufferCacheItemId(string id)
        {
            Id = id;
        }

        public static MelrefenObjectId Create(string id)
        {
            return new MelrefenObjectId<EditBufferCacheItemId>(TypeId.EditBufferCacheItem, new EditBufferCacheItemId(id));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref EditBufferCacheItemId IdValues)
        {
            return MelrefenObjectId<EditBufferCacheItemId>.TryGetValues(Id, ref IdValues);
        }
    }

    [Serializable]
    public class EditBufferCacheItem : MelrefenObject
    {
        public override TypeId Type
        {
            get
            {
                return TypeId.EditBufferCacheItem;
            }
        }

        public override MelrefenObjectId GetId()
        {
            return EditBufferCacheItemId.Create(this.Id);
        }

        public string Id { get; set; }

        /// <summary>
        /// The auto-property hands out the same array it holds without copying it, so a change made
        /// through either reference is seen by both.
        /// </summary>
        public byte[] Buffer { get; set; }

    }
}
