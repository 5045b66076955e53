using System;
using System.Threading.Tasks;

namespace SelviVio
{
    /// <summary>
    /// Serie med hjelpemetoder for IMelrefenClient som gjør lesing og skriving av data så mye enklere
    /// </summary>
    public static class IMelrefenClientExtensions
    {
        /// <summary>
        /// Leser et objekt basert på Id
        /// </summary>
        /// <param name="Id">Id til objektet som skal hentes</param>
        /// <param name="ReadParams">Svarer til de ExtraReadParams som kan sendes inn i en ReadCommand</param>
        /// <returns>MelrefenObject hvis funnet, ellers null</returns>
        public static MelrefenObject ReadOneObject(this IMelrefenClient client, MelrefenObjectId Id, ExtraReadParams ReadParams = null)
        {
            // A null result and an object not found both return null, so the two cases cannot be
            // told apart.
            ReadCommandCollection readcol = ReadCommandCollection.ReadOneObject(Id, ReadParams);
            ReadResult result = client.Read(readcol);

            if (result != null)
            {
                return result.GetObject(Id);
            }

            return null;
        }

        /// <summary>
        /// Leser et objekt basert på Id
        /// </summary>
        /// <param name="Id">Id til objektet som skal hentes</param>
        /// <param name="ReadParams">Svarer til de ExtraReadParams som kan sendes inn i en ReadCommand</param>
        /// <returns>MelrefenObject hvis funnet, ellers null</returns>
        public static async Task<MelrefenObject> ReadOneObjectAsync(this IMelrefenClient client, MelrefenObjectId Id, ExtraReadParams ReadParams = null)
        {
            ReadCommandCollection readcol = ReadCommandCollection.ReadOneObject(Id, ReadParams);
            // ConfigureAwait(false) lets the continuation run off the caller's context, which
            // avoids deadlocks when callers block on the task.
            ReadResult result = await client.ReadAsync(readcol).ConfigureAwait(false);

            if (result != null)
            {
                return result.GetObject(Id);
            }

            return null;
        }

        /// <summary>
        /// Leser et objekt basert på Id, og caster det til en spesifisert type
        /// </summary>
        /// <param name="Id">Id til objektet som skal hentes</param>
        /// <param name="ReadParams">Svarer til de ExtraReadParams som kan sendes inn i en ReadCommand</param>
        /// <returns>T hvis funnet, hvis ikke null</returns>
        public static T ReadOne<T>(this IMelrefenClient client, MelrefenObjectId Id, ExtraReadParams ReadParams = null) where T : MelrefenObject
        {
            // A wrong type T gives null, just as a missing object does.
            object obj = client.ReadOneObject(Id, ReadParams);
            return obj as T;
        }

        /// <summary>
        /// Leser et objekt basert på Id, og caster det til en spesifisert type
        /// </summary>
        /// <param name="Id">Id til objektet som skal hentes</param>
        /// <param name="ReadParams">Svarer til de ExtraReadParams som kan sendes inn i en ReadCommand</param>
        /// <returns>T hvis funnet, hvis ikke null</returns>
        public async static Task<T> ReadOneAsync<T>(this IMelrefenClient client, MelrefenObjectId Id, ExtraReadParams ReadParams = null) where T : MelrefenObject
        {
            object obj = await client.ReadOneObjectAsync(Id, ReadParams).ConfigureAwait(false);
            return obj as T;
        }

        /// <summary>
        /// Returnerer regsetup for typen
        /// </summary>
        public static RegSetup ReadRegSetup(this IMelrefenClient client, TypeId Type)
        {
            // Filters RegSetup on the requested object type and keeps only the first match. Any
            // further matches are ignored.
            ReadCommandCollection readcol = new ReadCommandCollection()
            {
                new ReadCommand(TypeId.RegSetup, new OperatorFilter(FeltId.RegSetup__ObjektType, FilterOperator.eq, new FilterValue(Type))),
            };

            ReadResult result = client.Read(readcol);
            if (result != null)
            {
                return result.GetFirstObject() as RegSetup;
            }
            return null;
        }

        /// <summary>
        /// Returnerer regsetup for typen
        /// </summary>
        public async static Task<RegSetup> ReadRegSetupAsync(this IMelrefenClient client, TypeId Type)
        {
            ReadCommandCollection readcol = new ReadCommandCollection()
            {
                new ReadCommand(TypeId.RegSetup, new OperatorFilter(FeltId.RegSetup__ObjektType, FilterOperator.eq, new FilterValue(Type))),
            };

            // Unlike ReadOneObjectAsync, this await has no ConfigureAwait(false), so it resumes on
            // the caller's context.
            ReadResult result = await client.ReadAsync(readcol);
            if (result != null)
            {
                return result.GetFirstObject() as RegSetup;
            }
            return null;
        }

        /// <summary>
        /// Helper for å gjøre lese en og en readCommand med et formulert filter
        /// </summary>
        /// <param name="readCommand">readCommand som skal kjøres</param>
        public static ReadResult Read(this IMelrefenClient client, ReadCommand readCommand)
        {
            ReadCommandCollection readcol = new ReadCommandCollection()
            {
                readCommand,
            };
            return client.Read(readcol);
        }

        /// <summary>
        /// Helper for å lese en og en readCommand med et formulert filter
        /// </summary>
        /// <param name="typeId">Typen objekt å lese</param>
        /// <param name="filter">Filteret som skal brukes for å lete etter objekter</param>
        /// <param name="readParams">Spesialhåndteringer som dette objektet skal ha (f.eks. inline ordrelinjer på ordre)</param>
        /// <returns>MelrefenObject hvis funnet, ellers null</returns>
        public static ReadResult Read(this IMelrefenClient client, TypeId typeId, BaseFilter filter, ExtraReadParams readParams = null)
        {
            ReadCommand readCommand = new ReadCommand(typeId, filter);
            // A null readParams leaves Params null, which means a plain read.
            readCommand.Params = readParams;
            return client.Read(readCommand);
        }

        /// <summary>
        /// Lagrer et Objekt i denne transaksjonen, men før svaret sendes tilbake til kunden
        /// </summary>
        public static bool SaveObject(this IMelrefenClient client, MelrefenObject obj, ExtraSaveParams saveParams = null)
        {
            // Each call commits its own transaction, so several SaveObject calls are not atomic
            // together.
            Transaction transaksjon = new Transaction();
            transaksjon.Save(obj, saveParams);
            TransactionResult result = client.Commit(transaksjon);
            return (result != null) && result.Committed;
        }

        /// <summary>
        /// Lagrer et Objekt i denne tranksjonen og returnerer Id til det nye objektet
        /// </summary>
        /// <returns>MelrefenObjectId</returns>
        public static MelrefenObjectId SaveNewObject(this IMelrefenClient client, MelrefenObject obj, ExtraSaveParams saveParams = null)
        {
            Transaction transaksjon = new Transaction();

            // The command id returned by Save is the only way to find this object's result in the
            // commit.
            int commandId = transaksjon.Save(obj, saveParams);

            TransactionResult result = client.Commit(transaksjon);
            if ((result != null) && result.Committed)
            {
                TransactionCommandResult objectResult = result.GetResult(commandId);
                if (objectResult != null)
                {
                    return objectResult.SavedId;
                }
            }

            // A rejected commit, a null result, or a missing command result all return null.
            return null;
        }

        /// <summary>
        /// Sletter et objekt
        /// </summary>
        public static bool DeleteObject(this IMelrefenClient client, MelrefenObjectId id)
        {
            Transaction transaksjon = new Transaction();

            transaksjon.Delete(id);

            TransactionResult result = client.Commit(transaksjon);
            // A false result does not say whether the object existed.
            return (result != null) && result.Committed;

        }
    }
}
