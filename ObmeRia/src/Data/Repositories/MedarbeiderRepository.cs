/*
 * Reads and saves Medarbeider objects through the IDataAccess given to the base Repository. Every
 * read takes a fresh MedarbeiderReadParam from DefaultReadParams and sets whether the user profile
 * is included. It then sends one or more ReadCommands filtered by employee number, by a
 * last-changed timestamp, or by a username and password pair. Single reads return the first object
 * as a Medarbeider, or null. List reads keep only the objects that are Medarbeider.
 */
using SelviVio;
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    /// <summary>
    /// This is a repository fot Medarbeider object. This employee objects represent persons that has an IT profile. Note that these Medarbeider objects does not necessarily reflect data from regular old employee objects in the t1000 system
    /// </summary>
    public class MedarbeiderRepository : Repository<Medarbeider>, IMedarbeiderRepository
    {
        public MedarbeiderRepository(IDataAccess<Medarbeider> dataAccess) : base(dataAccess) { }

        protected override TypeId TypeId => TypeId.Medarbeider;

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // Unboxes the id, so anything but a boxed int throws InvalidCastException.
            return MedarbeiderId.Create((int)id);
        }

        /// <summary>
        /// A new instance on each access, so the profile flag each method sets never leaks into
        /// another call. The timebank balance and LesMelrefenUtePassord are always requested.
        /// </summary>
        protected override ExtraReadParams DefaultReadParams => new MedarbeiderReadParam
        {
            LesTimebankSaldo = true,
            LesMelrefenUtePassord = true,
        };

        public async Task<Medarbeider> GetMedarbeiderAsync(int medarbNr, bool includeUserProfile)
        {
            // Only LesCordeluteProfil varies per call; the other read flags keep the defaults set
            // above.
            var readParams = (MedarbeiderReadParam)DefaultReadParams;
            readParams.LesCordeluteProfil = includeUserProfile;

            var readCommands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Medarbeider, new ObjectIdFilter(MedarbeiderId.Create(medarbNr)))
                {
                    Params = readParams
                }
            };

            // Null when no employee matches or the first returned object is not a Medarbeider.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).FirstOrDefault() as Medarbeider;
        }

        public async Task<IEnumerable<Medarbeider>> GetMedarbeidereAsync(
            bool includeUserProfile,
            int? pageNumber = null,
            int? pageSize = null,
            DateTime? lastUpdated = null)
        {
            MedarbeiderReadParam readParams = (MedarbeiderReadParam)DefaultReadParams;
            readParams.LesCordeluteProfil = includeUserProfile;

            OperatorFilter lastUpdatedFilter = null;
            if (lastUpdated.HasValue)
            {
                // Inclusive lower bound on MedarbeiderSistEndret. Without lastUpdated, the command
                // has no filter.
                lastUpdatedFilter = new OperatorFilter(
                    FeltId.MedarbeiderSistEndret,
                    FilterOperator.GreaterThanOrEqual,
                    new FilterValue(lastUpdated));
            }

            var readCommands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Medarbeider, lastUpdatedFilter)
                {
                    // Pagination is sent only with a pageNumber; a pageSize given alone is
                    // ignored.
                    Pagination = !pageNumber.HasValue ? null : new Pagination(pageNumber, pageSize),
                    Params = readParams
                }
            };

            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).OfType<Medarbeider>();
        }

        public async Task<Medarbeider> GetMedarbeiderAsync(
            string cuUsername,
            string cuPassword,
            bool includeUserProfile)
        {
            MedarbeiderReadParam readParams = (MedarbeiderReadParam)DefaultReadParams;
            readParams.LesCordeluteProfil = includeUserProfile;

            // AndGroup requires both conditions to hold: the username field and the password field
            // must each equal the given value.
            var filter = new AndGroup();
            filter.Add(new OperatorFilter(
                FeltId.MedarbeiderUteAdmUser,
                FilterOperator.Equals,
                new FilterValue(cuUsername)));
            filter.Add(new OperatorFilter(
                FeltId.MedarbeiderUteAdmPassord,
                FilterOperator.Equals,
                new FilterValue(cuPassword)));

            var readCommands = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Medarbeider, filter)
                {
                    Params = readParams,
                }
            };
            // If several employees match these values, only the first returned is kept; with no
            // match the result is null.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).FirstOrDefault() as Medarbeider;
        }

        public async Task<IEnumerable<Medarbeider>> GetMedarbeidereByIdsAsync(
            List<int> medarbeiderNummer,
            bool includeUserProfile)
        {
            var readParams = (MedarbeiderReadParam)this.DefaultReadParams;
            readParams.LesCordeluteProfil = includeUserProfile;

            // Builds one ReadCommand per number, all sharing the same readParams object. An empty
            // list yields an empty command collection, and duplicate numbers yield duplicate
            // commands.
            var readCommands = new ReadCommandCollection();

            foreach (var medNumber in medarbeiderNummer)
            {
                readCommands.Add(new ReadCommand(TypeId.Medarbeider, new ObjectIdFilter(MedarbeiderId.Create(medNumber)))
                {
                    Params = readParams
                });
            }

            // Objects that are not Medarbeider are dropped from the combined result.
            return (await _dataAccess.FetchObjectsByReadCommandsAsync(readCommands)).OfType<Medarbeider>();
        }

        public async Task<Medarbeider> UpdateMedarbeider(Medarbeider medarb)
        {
            // Delegates to the base SaveAsync without capturing the synchronization context.
            return await SaveAsync(medarb).ConfigureAwait(false);
        }
    }
}
