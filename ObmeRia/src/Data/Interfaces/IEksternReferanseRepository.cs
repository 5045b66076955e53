/*
 * Task-based contract for EksternReferanse: save one or many, look one up by an object id string
 * or a DbTag together with an EksternReferanseType, and delete by DbTag and type.
 */
using SelviVio;
using System.Threading.Tasks;

namespace ObmeRia.Data.Interfaces
{
    public interface IEksternReferanseRepository
    {
        Task<EksternReferanse> SaveEksternReferanseAsync(EksternReferanse data);
        Task<bool> SaveEksternReferanserAsync(System.Collections.Generic.IEnumerable<EksternReferanse> data);
        Task<EksternReferanse> GetEksternReferanse(string objectId, EksternReferanseType referenceType);
        Task<EksternReferanse> GetEksternReferanseByDbTag(DbTag dbTag, EksternReferanseType referenceType);
        Task<bool> DeleteEksternReferanseByDbTag(DbTag dbTag, EksternReferanseType referenceType);
    }
}
