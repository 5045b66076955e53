/*
 * Reads the Boligmappa configuration object through the shared data access, in a blocking or an
 * awaitable form. Both readers issue one unfiltered ReadCommand for TypeId.Boligmappa with a fresh
 * BoligmappaConfigReadParam. They fall back to a new BoligmappaConfig when nothing is returned, so
 * an empty store yields a default object instead of null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ObmeRia.Data.Interfaces;
using SelviVio;

namespace ObmeRia.Data.Repositories
{
    public class BoligmappaConfigRepository : Repository<BoligmappaConfig>, IBoligmappaConfigRepository
    {
        public BoligmappaConfigRepository(Data.DataAccess.IDataAccess<BoligmappaConfig> dataAccess)
            : base(dataAccess)
        {
        }

        protected override TypeId TypeId
        {
            get { return TypeId.Boligmappa; }
        }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The id argument is not used; the id comes from BoligmappaConfigId.Create() with no
            // input.
            return BoligmappaConfigId.Create();
        }

        protected override ExtraReadParams DefaultReadParams
        {
            get
            {
                return new BoligmappaConfigReadParam();
            }
        }

        public BoligmappaConfig GetConfig()
        {
            var param = this.DefaultReadParams as BoligmappaConfigReadParam;

            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Boligmappa)
                {
                    Params = param
                }
            };

            return _dataAccess.FetchObjectsByReadCommands(q).DefaultIfEmpty(new BoligmappaConfig()).First() as BoligmappaConfig;
        }

        public async Task<BoligmappaConfig> GetConfigAsync()
        {
            var param = this.DefaultReadParams as BoligmappaConfigReadParam;

            var q = new ReadCommandCollection
            {
                new ReadCommand(TypeId.Boligmappa)
                {
                    Params = param
                }
            };

            // This await has no ConfigureAwait(false), unlike the Henvendelse reads, so the
            // continuation resumes on the caller's captured context if there is one.
            return ((await _dataAccess.FetchObjectsByReadCommandsAsync(q)).DefaultIfEmpty(new BoligmappaConfig()).First()) as BoligmappaConfig;
        }
    }
}
