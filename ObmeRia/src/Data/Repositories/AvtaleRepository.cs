/*
 * Reads, saves, updates and deletes Avtale objects, keyed by int ids wrapped through
 * AvtaleId.Create. Listing filters by employee number and an optional date window. Updating is
 * read-modify-write: it loads the stored Avtale by the incoming Id, copies the editable fields
 * onto it and saves that object. Fields that are not copied keep their stored values.
 */
using ObmeRia.Data.DataAccess;
using ObmeRia.Data.Interfaces;
using SelviVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObmeRia.Data.Repositories
{
    public class AvtaleRepository : Repository<Avtale>, IAvtaleRepository
    {
        public AvtaleRepository(IDataAccess<Avtale> dataAccess) : base(dataAccess)
        {
        }
        protected override TypeId TypeId => TypeId.Avtale;

        /// <summary>
        /// The id must be a boxed int, and any other type throws InvalidCastException from the
        /// cast.
        /// </summary>
        protected override MelrefenObjectId CreateObjectId(object id)
        {
            return AvtaleId.Create((int)id);
        }

        public async Task<IEnumerable<Avtale>> GetAvtaler(int employeeNumber, DateTime? fromDate, DateTime? toDate)
        {
            // The employee condition is always present, and each date bound is added only when
            // given, so two null dates return every Avtale for that employee.
            var filter = new AndGroup();
            filter.Add(new OperatorFilter(FeltId.avtaleMedarbeidernr,
                FilterOperator.Equals, new FilterValue(employeeNumber)));
            if (fromDate != null)
                filter.Add(new OperatorFilter(FeltId.avtaleDate,
                    FilterOperator.GreaterThan, new FilterValue(fromDate)));
            if (toDate != null)
                filter.Add(new OperatorFilter(FeltId.avtaleDate,
                    FilterOperator.LessThan, new FilterValue(toDate)));
            var rcc = new ReadCommandCollection
            {
                new ReadCommand(TypeId, filter)
            };
            var avtaler = await _dataAccess.FetchObjectsByReadCommandsAsync(rcc).ConfigureAwait(true);
            return avtaler.OfType<Avtale>();
        }

        public async Task<Avtale> GetAvtale(int appointmentId)
        {
            return await DataAccessHelper.FetchOneObjectAsync<Avtale>(_dataAccess, AvtaleId.Create(appointmentId));
        }
        public async Task<Avtale> SaveAvtaleAsync(Avtale data)
        {
            return await _dataAccess.SaveOneObjectAsync(data);
        }
        public async Task<bool> UpdateAvtaleAsync(Avtale data)
        {
            var avtale = await GetAvtale(data.Id);
            var updatedAvtale = updateAppointmentFields(avtale, data);
            var res = await _dataAccess.SaveOneObjectAsync(updatedAvtale);
            // Success means the save returned an object, and a null result reports false.
            return res != null;
        }

        /// <summary>
        /// Copies nine fields from newData onto oldData in place and returns that same instance.
        /// </summary>
        private Avtale updateAppointmentFields(Avtale oldData, Avtale newData)
        {
            oldData.Beskrivelse = newData.Beskrivelse;
            oldData.Sted = newData.Sted;
            oldData.Start = newData.Start;
            oldData.Slutt = newData.Slutt;
            oldData.TypeKode = newData.TypeKode;
            oldData.OrdreNummer = newData.OrdreNummer;
            oldData.JobbNummer = newData.JobbNummer;
            oldData.MedarbeiderNummer = newData.MedarbeiderNummer;
            oldData.AvtaleType = newData.AvtaleType;

            return oldData;
        }
        /// <summary>
        /// Deletion goes by id alone, and the bool comes straight from
        /// DataAccessHelper.DeleteObjectAsync.
        /// </summary>
        public async Task<bool> SlettAvtaleAsync(int avtaleId)
        {
            return await DataAccessHelper.DeleteObjectAsync(_dataAccess, AvtaleId.Create(avtaleId)).ConfigureAwait(false);
        }
    }

}
