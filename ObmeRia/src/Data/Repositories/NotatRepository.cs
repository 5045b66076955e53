/*
 * Saves lists of Notat objects one at a time through the inherited single-object SaveAsync.
 * Building an id from a raw value is not supported for this type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObmeRia.Data.Interfaces;
using SelviVio;

namespace ObmeRia.Data.Repositories
{
    public class NotatRepository : Repository<Notat>, INotatRepository
    {
        public NotatRepository(DataAccess.IDataAccess<Notat> dataAccess) : base(dataAccess) { }


        #region IRepository<Notat> interface-members

        protected override TypeId TypeId
        {
            get { return TypeId.Notat; }
        }

        protected override MelrefenObjectId CreateObjectId(object id)
        {
            // Any base path that needs an id built from a raw value throws NotSupportedException
            // for Notat.
            throw new System.NotSupportedException();
        }


        public List<Notat> Save(List<Notat> notater)
        {
            List <Notat> res = new List<Notat> ();

            foreach (var notat in notater)
            {
                // Blocks on each save in list order and collects the objects the saves return, so
                // the result can hold different instances than the input.
                res.Add(SaveAsync(notat).Result);
            }

            return (res);
        }


        public async Task<List<Notat>> SaveAsync(List<Notat> notater)
        {
            foreach (var notat in notater)
            {
                await SaveAsync(notat);
            }

            // Awaits each save in order but returns the input list itself, not the objects the
            // saves return.
            return (notater);
        }

        #endregion
    }
}
