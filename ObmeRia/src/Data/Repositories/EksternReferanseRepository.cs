/*
 * Stores and looks up EksternReferanse objects through the shared data access layer. Saves pass
 * straight through, either one object or a collection. Both lookups build an AND filter on the
 * reference type plus either the element reference or the DbTag, and return the first match or
 * null. Deletion builds the id directly from the type and the tag, with no lookup first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;

namespace ObmeRia.Data.Repositories {
    public class EksternReferanseRepository : Repository<EksternReferanse>, IEksternReferanseRepository {
        public EksternReferanseRepository(IDataAccess<EksternReferanse> dataAccess) : base(dataAccess) {
        }

        /// <summary>
        /// The id must be a string or null, or the cast throws. Ids created this way always use
        /// EksternReferanseType.Generell.
        /// </summary>
        protected override MelrefenObjectId CreateObjectId(object id) =>
            EksternReferanseId.Create(EksternReferanseType.Generell, (string) id);

        protected override TypeId TypeId => TypeId.Eksternreferanse;

        public async Task<EksternReferanse> SaveEksternReferanseAsync(EksternReferanse data) {
            return await _dataAccess.SaveOneObjectAsync(data);
        }

        public async Task<bool> SaveEksternReferanserAsync(IEnumerable<EksternReferanse> data) {
            return await _dataAccess.SaveObjectsAsync(data);
        }

        /// <summary>
        /// Henter en eksternreferanse fra serveren basert på en referanse til objektet, og type referanse
        /// </summary>
        /// <param name="objectId">Referanse til objektet</param>
        /// <param name="referenceType">Type referanse</param>
        /// <returns>Eksternreferansen for objektet det ble søkt etter</returns>
        public async Task<EksternReferanse> GetEksternReferanse(string objectId, EksternReferanseType referenceType) {

            var filterGroup = new AndGroup {
                new OperatorFilter(FeltId.EKSTERNREFERANSE_ELEMENTREFERANSE, FilterOperator.Equals, new FilterValue(objectId)),
                new OperatorFilter(FeltId.EKSTERNREFERANSE_TYPE, FilterOperator.Equals, new FilterValue(referenceType)),
            };

            var readCommands = new ReadCommandCollection {
                new ReadCommand(TypeId.Eksternreferanse, filterGroup)
            };

            // OfType drops any result that is not an EksternReferanse before the count check. No
            // match gives null rather than an exception.
            var referanser = (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands).ConfigureAwait(false)).OfType<EksternReferanse>();
            // eksternreferanse regnes som unik, så resultatlisten skal bare inneholde ett objekt
            if (referanser.Count() != 0) {
                return referanser.First();
            }

            return null;
        }

        /// <summary>
        /// Works the same way as GetEksternReferanse, but filters on EKSTERNREFERANSE_DBTAG. If
        /// more than one match comes back, the first one is returned.
        /// </summary>
        public async Task<EksternReferanse> GetEksternReferanseByDbTag(DbTag dbTag,
            EksternReferanseType referenceType)
        {

            var filterGroup = new AndGroup {
                new OperatorFilter(FeltId.EKSTERNREFERANSE_DBTAG, FilterOperator.Equals, new FilterValue(dbTag)),
                new OperatorFilter(FeltId.EKSTERNREFERANSE_TYPE, FilterOperator.Equals, new FilterValue(referenceType)),
            };

            var readCommands = new ReadCommandCollection {
                new ReadCommand(TypeId.Eksternreferanse, filterGroup)
            };

            var referanser = (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands).ConfigureAwait(false)).OfType<EksternReferanse>();
            // eksternreferanse regnes som unik, så resultatlisten skal bare inneholde ett objekt
            if (referanser.Count() != 0) {
                return referanser.First();
            }

            return null;
        }

        public async Task<bool> DeleteEksternReferanseByDbTag(DbTag dbTag, EksternReferanseType referenceType) {
            // The id is built from dbTag.Tag, so a null dbTag throws NullReferenceException before
            // anything reaches the server.
            return await DataAccessHelper.DeleteObjectAsync(_dataAccess, EksternReferanseId.Create(referenceType, dbTag.Tag));
        }

    }
}
