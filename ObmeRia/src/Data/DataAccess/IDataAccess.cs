using ObmeRia.Data.Factories;
using SelviVio;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObmeRia.Data.DataAccess
{
    public interface IDataAccess
    {
        /// <summary>
        /// Pool that supplies the IMelrefenClient instances used for data access.
        /// </summary>
        IClientPool clientPool { get; set; }
    }

    /// <summary>
    /// Typed data access for one MelrefenObject type.
    /// </summary>
    public interface IDataAccess<TMelrefen> : IDataAccess
        where TMelrefen : MelrefenObject
    {
        /// <summary> Fetches all objects in a timely manner. This can potentially be a very heavy operation, especially
        /// if you fetch all the records in a table that has a lot of records, or large binary objects.
        /// Have mercy.
        /// </summary>
        /// <param name="typeId">The type of the melrefenObjects. Should only be one type in any given table.</param>
        /// <param name="readParams">Simple Query filter param</param>
        /// <param name="pageNumber">Page number if pagination is needed, null to get all objects</param>
        /// <param name="numItems">Number of items per page</param>
        /// <returns>List of object from a given typeid</returns>
        List<TMelrefen> FetchAllObjects(TypeId typeId, ExtraReadParams readParams = null, int? pageNumber = null, int? numItems = null);
        /// <summary>
        /// Async form of FetchAllObjects, with the same paging rules: a null pageNumber returns all
        /// objects.
        /// </summary>
        Task<List<TMelrefen>> FetchAllObjectsAsync(TypeId typeId, ExtraReadParams readParams = null, int? pageNumber = null, int? numItems = null);

        /// <summary>
        /// Jokery exists over the type of the returned class in this query, but only to allow for specific readparam strings
        /// on multiple different objects. If you know the names and object type strings, you should call this instead of
        /// calling the FetchAllObjects n times, n being the number of string-types you know, in a good way.
        /// </summary>
        /// <param name="readCommands">A list of commands, stating the name of the object sought and additional parameters.</param>
        /// <returns>A full list with all results.</returns>
        List<MelrefenObject> FetchObjectsByReadCommands(ReadCommandCollection readCommands);
        /// <summary>
        /// Async form of FetchObjectsByReadCommands; its results may be of mixed types.
        /// </summary>
        Task<List<MelrefenObject>> FetchObjectsByReadCommandsAsync(ReadCommandCollection readCommands);

        /// <summary> Fetch one object with a specified id, optionally give some readParams. Small operation.
        /// </summary>
        /// <param name="id">MelrefenId, it contains both OID and typeid.</param>
        /// <param name="param">May contain more information about the read operation, such as filter and format.</param>
        /// <returns>A fully loaded melrefenObject, other sub operations should not be necessary.</returns>
        TMelrefen FetchOneObject(MelrefenObjectId id, ExtraReadParams param = null);
        /// <summary>
        /// Async form of FetchOneObject; the id carries both the OID and the type id.
        /// </summary>
        Task<TMelrefen> FetchOneObjectAsync(MelrefenObjectId id, ExtraReadParams param = null);

        /// <summary> A method for saving multiple objects for a specific class, all objects a type stated in the 
        /// inheriting TMelrefen parameter (optimally). No lazy loading, options setting what objects to save.
        /// </summary>
        /// <param name="objects">A few MelrefenObjects of the same type</param>
        /// <returns>Boolean indicating whether or not more data should be retrieved for any of the objects.
        /// If this evaluates to true, consider the possibility of calling "FetchAllObjects" with two parameters.</returns>
        bool SaveObjects(IEnumerable<TMelrefen> objects);
        /// <summary>
        /// Unlike SaveObjects, this form also takes save parameters.
        /// </summary>
        Task<bool> SaveObjectsAsync(IEnumerable<TMelrefen> objects, ExtraSaveParams saveParams = null);

        /// <summary>
        /// Saves one MelrefenObject with standard settings by using the interface ISaveable.
        /// </summary>
        /// <param name="obj"> Any MelrefenObject connected to a IMelrefenClient </param>
        /// <param name="saveParams"> A set of instructions for the save function </param>
        TMelrefen SaveOneObject(TMelrefen obj, ExtraSaveParams saveParams = null, ExtraReadParams readParams = null);
        /// <summary>
        /// Returns the saved object as read back, using the given read parameters.
        /// </summary>
        Task<TMelrefen> SaveOneObjectAsync(TMelrefen obj, ExtraSaveParams saveParams = null, ExtraReadParams readParams = null);
        /// <summary>
        /// Deletes by id only; the id carries its own type.
        /// </summary>
        void DeleteOneObject(MelrefenObjectId id);
    }
}
