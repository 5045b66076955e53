/*
 * Maps PosHardwareConfig to TypeId.PosHardwareConfig and builds its ids from string keys. All
 * other behaviour comes from the base Repository.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;

namespace ObmeRia.Data.Repositories
{
    public class PosHardwareConfigRepository : Repository<PosHardwareConfig>
    {
        public PosHardwareConfigRepository(Data.DataAccess.IDataAccess<PosHardwareConfig> dataAccess)
            : base(dataAccess)
        {
        }

        protected override TypeId TypeId
        {
            get { return TypeId.PosHardwareConfig; }
        }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // The boxed id must be a string; any other type throws InvalidCastException.
            return new MelrefenObjectId<PosHardwareConfigId>(TypeId, new PosHardwareConfigId((string)id));
        }
    }
}
