using System;
using System.Collections.Generic;

namespace SelviVio {
    /// <summary>
    /// Kommandoklasse som kan sendes til MelrefenServer for å hente objekter fra databasen
    /// </summary>
    [Serializable]
    public class ReadCommandCollection : IEnumerable<ReadCommand> {
        /// <summary>
        /// Commands are kept in the order they were added, and enumeration returns them in that
        /// same order.
        /// </summary>
        private List<ReadCommand> _commands = new List<ReadCommand>();

        public void Add(ReadCommand cmd) {
            _commands.Add(cmd);
        }

        public Int32 Count {
            get { return _commands.Count; }
        }

        /// <summary>
        /// Convenience for the common case: a collection holding exactly one read of a single
        /// object.
        /// </summary>
        public static ReadCommandCollection ReadOneObject(MelrefenObjectId Id) {
            return new ReadCommandCollection() { ReadCommand.ReadOneObject(Id) };
        }


        public static ReadCommandCollection ReadOneObject(MelrefenObjectId Id, ExtraReadParams ReadParams) {
            return new ReadCommandCollection() { ReadCommand.ReadOneObject(Id, ReadParams) };
        }


        #region Diverse interfaces (IEnumerable)
        public IEnumerator<ReadCommand> GetEnumerator() {
            return _commands.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return _commands.GetEnumerator();
        }
        #endregion
    }





    /// <summary>
    /// Holds the objects returned for one ReadCommand, linked back to it by ReadCommandTag rather
    /// than by reference.
    /// </summary>
    [Serializable]
    public class ReadCommandResult : IEnumerable<MelrefenObject> {

        public Int32 ReadCommandTag { get; private set; }
        public String ErrorMessage { get; set; }
        public Int64 ElapsedMilliseconds { get; set; }

        protected List<MelrefenObject> objects = new List<MelrefenObject>();

        /// <summary>
        /// Only the command's Tag is kept, so the command itself is not carried with the result.
        /// </summary>
        public ReadCommandResult(ReadCommand readCommand) {
            this.ReadCommandTag = readCommand.Tag;
        }

        /// <summary>
        /// Konstruktør for enklere konverteringer mellom typer
        /// </summary>
        public ReadCommandResult(ReadCommandResult copyFrom) {
            this.ReadCommandTag = copyFrom.ReadCommandTag;
            this.ErrorMessage = copyFrom.ErrorMessage;
            this.ElapsedMilliseconds = copyFrom.ElapsedMilliseconds;
        }

        public void Add(MelrefenObject obj) {
            objects.Add(obj);
        }

        public void Add(IEnumerable<MelrefenObject> objects) {
            foreach (MelrefenObject o in objects) {
                Add(o);
            }
        }

        /// <summary>
        /// Antall objekter i resultatet (spørringen)
        /// </summary>
        public Int32 Count {
            get {
                return objects.Count;
            }
        }

        /// <summary>
        /// Henter objektet med rett id fra spørringen
        /// </summary>
        public MelrefenObject GetObject(MelrefenObjectId Id) {
            foreach (MelrefenObject o in objects) {
                if (o.GetId() == Id) {
                    return o;
                }
            }
            return null;
        }

        /// <summary>
        /// Gå gjennom objektene i spørringen, og returnere objektet som matcher predikatet
        /// </summary>
        public List<MelrefenObject> GetObjectsWhere(Func<MelrefenObject, bool> Predicate) {
            List<MelrefenObject> result = new List<MelrefenObject>();
            foreach (MelrefenObject o in objects) {
                if (Predicate.Invoke(o)) {
                    result.Add(o);
                }
            }
            return result;
        }


        #region Diverse IEnumerable-interfaces
        public IEnumerator<MelrefenObject> GetEnumerator() {
            return objects.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return objects.GetEnumerator();
        }
        #endregion
    }




    /// <summary>
    /// Et treresultat er et resultat med en treform
    /// </summary>
    [Serializable]
    public class ReadTreeCommandResult : ReadCommandResult {

        private List<ReadResultNode> _topLevelNodes = new List<ReadResultNode>();

        public IEnumerable<ReadResultNode> topLevelNodes {
            get { return _topLevelNodes; }
        }

        public ReadTreeCommandResult(ReadCommand readCommand) : base(readCommand) {
        }

        /// <summary>
        /// Legg til et objekt i treet. Returnerer en node som kan brukes for å legge til flere objekter 
        /// som skal være barn av det som er lagt til her
        /// </summary>
        public ReadResultNode AddNode(ReadResultNode parent, MelrefenObject obj) {

            ReadResultNode newNode = new ReadResultNode(this, parent, obj);
            if (parent != null) {

                parent.AddChild(newNode);

                // The node tree is always linked, but the objects themselves are only linked when
                // parent and child are both tree objects.
                if (parent.item != null && parent.item is MelrefenTreeObject && obj is MelrefenTreeObject) {
                    // Oppdatere referansen, hvis begge er treobjekter
                    (parent.item as MelrefenTreeObject).AddChild(obj as MelrefenTreeObject);
                }

            } else {
                _topLevelNodes.Add(newNode);
            }

            Add(obj);
            return newNode;
        }
    }




    /// <summary>
    /// Brukes som helper når man leser et sjekklistetre, og hjelper til med å henge sammen de objektene som er laget
    /// </summary>
    [Serializable]
    public class ReadResultNode {

        private List<ReadResultNode> _children = new List<ReadResultNode>();

        public ReadTreeCommandResult owner { get; private set; }
        public ReadResultNode parent { get; private set; }
        public IEnumerable<ReadResultNode> children { get { return _children; } }
        public MelrefenObject item { get; private set; }

        public ReadResultNode(ReadTreeCommandResult owner, ReadResultNode parent, MelrefenObject item) {
            this.owner = owner;
            this.parent = parent;
            this.item = item;
        }

        public void AddChild(ReadResultNode child) {
            _children.Add(child);
        }
    }




    /// <summary>
    /// Serverresultat fra en transaksjon
    /// </summary>
    [Serializable]
    public class ReadResult : IEnumerable<MelrefenObject> {

        List<ReadCommandResult> commands = new List<ReadCommandResult>();

        public void Add(ReadCommandResult cmd) {
            commands.Add(cmd);
        }


        /// <summary>
        /// VIKTIG!! Brukes for å returnere total antall objekter i transaksjonen
        /// </summary>
        public Int32 Count {
            // Sums the objects of all results, so with two results of 3 and 5 objects Count is 8.
            get {
                Int32 cnt = 0;
                foreach (ReadCommandResult rc in commands) {
                    cnt += rc.Count;
                }
                return cnt;
            }
        }

        /// <summary>
        /// Hvis Transaction inneholder en eller flere CountCommands, så returnere den totalen av disse.
        /// </summary>
        public Int32 CountResult {
            // Only results of the count type are added up; ordinary read results are left out of
            // this total.
            get {
                Int32 cnt = 0;
                var countCommands = commands.FindAll(x => x is ReadCountCommandResult);
                foreach (ReadCountCommandResult rc in countCommands) {
                    cnt += rc.Count;
                }

                return cnt;
            }
        }

        /// <summary>
        /// Henter automatiske feltet 'Count' fra et spesifikt CountCommand-objekt
        /// </summary>
        /// <param name="tag">Den tilsvarende read command sin tag.</param>
        /// <returns></returns>
        public Int32 GetCountResult(Int32 tag) {
            // Uses the first result with this tag; returns 0 both when no result has the tag and
            // when it is not a count result.
            ReadCommandResult cmd = commands.Find((ReadCommandResult c) => {
                return c.ReadCommandTag == tag;
            });

            ReadCountCommandResult countCmd = cmd as ReadCountCommandResult;
            if (countCmd != null) {
                return countCmd.Count;
            }

            return 0;
        }

        /// <summary>
        /// Henter det riktige objektet fra resultatet.
        /// </summary>
        public MelrefenObject GetObject(MelrefenObjectId Id) {
            foreach (MelrefenObject o in this) {
                // Checks the type as well as the id, so objects of different types with equal ids
                // are not confused.
                if ( o.Type == Id.Type && o.GetId() == Id )
                    return o;
            }
            return null;
        }


        /// <summary>
        /// Henter en liste med objekter av typen T fra serverresultatet
        /// </summary>
        public List<T> GetObjects<T>() where T : MelrefenObject {
            List<T> ret = new List<T>();
            foreach (MelrefenObject o in this) {
                if (o is T) {
                    ret.Add(o as T);
                }
            }
            return ret;
        }


        /// <summary>
        /// Gå gjennom objektene i spørringen, og returnere objektet som matcher predikatet
        /// </summary>
        public List<MelrefenObject> GetObjectsWhere(Func<MelrefenObject, bool> Predicate) {
            List<MelrefenObject> result = new List<MelrefenObject>();
            foreach (MelrefenObject o in this) {
                if (Predicate.Invoke(o)) {
                    result.Add(o);
                }
            }
            return result;
        }


        /// <summary>
        /// Gå gjennom objektene i spørringen, og returnere objektet som matcher predikatet
        /// </summary>
        public List<T> GetObjectsWhere<T>(Func<T, bool> Predicate) where T : MelrefenObject {
            // Objects not of type T are skipped before the predicate runs, so the predicate never
            // sees a null.
            List<T> result = new List<T>();
            foreach (MelrefenObject o in this) {
                T casted = o as T;
                if (casted != null) {
                    if (Predicate.Invoke(casted)) {
                        result.Add(casted);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Henter det første objektet fra serverresultatet
        /// </summary>
        public MelrefenObject GetFirstObject() {
            // Returns the first object of the first result that has any; null when every result is
            // empty.
            foreach (MelrefenObject o in this) {
                return o;
            }
            return null;
        }


        /// <summary>
        /// Henter det første objektet som matcher predikatet fra serverresultatet
        /// </summary>
        public T GetFirstObjectWhere<T>(Func<T, bool> Predicate) where T : MelrefenObject {
            foreach (MelrefenObject o in this) {
                T casted = o as T;
                if (casted != null) {
                    if (Predicate.Invoke(casted)) {
                        return casted;
                    }
                }
            }

            // default(T) is null here because T is constrained to a class.
            return default(T);
        }

        public ReadCommandResult GetCommand(Int32 readCommandTag) {
            foreach (ReadCommandResult rcr in commands) {
                if (rcr.ReadCommandTag == readCommandTag) {
                    return rcr;
                }
            }
            return null;
        }

        /// <summary>
        /// Returnerer alle Results i resultatet (kan brukes til å undersøke om spesielle spørringer som har blitt utført gir
        /// forventet resultat i servertester)
        /// </summary>
        public IEnumerable<ReadCommandResult> Results {
            get {
                return commands;
            }
        }


        /// <summary>
        /// En oppramsing med alle errormessages som kom fra databasen
        /// </summary>
        public IEnumerable<String> ErrorMessages {
            // Results whose error message is null or empty are skipped. The list is built lazily,
            // so it reflects the results present when it is enumerated.
            get {
                foreach (ReadCommandResult rc in commands) {
                    if (!string.IsNullOrEmpty(rc.ErrorMessage)) {
                        yield return rc.ErrorMessage;
                    }
                }
            }
        }
        #region Diverse IEnumerable-interface
        public IEnumerator<MelrefenObject> GetEnumerator() {

            foreach (ReadCommandResult cmdRes in commands) {
                foreach (MelrefenObject o in cmdRes) {
                    yield return o;
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }
        #endregion
    }








    /// <summary>
    /// Kommando til å hente løpenr. for bestillingen til ftp leveranse
    /// </summary>
    [Serializable]
    public class HentFtpBestillingLøpenummerCommand : ServerCommand {

        public readonly int leverandørNummer;

        public HentFtpBestillingLøpenummerCommand(int leverandørNummer) : base(ServerCommandCode.HentFtpBestillingLøpenummer) {
            this.leverandørNummer = leverandørNummer;
        }
    }

    [Serializable]
    public class HentFtpBestillingLøpenummerResponse : ServerCommandResponse {

        public readonly int løpenummer;

        public HentFtpBestillingLøpenummerResponse(int løpenummer) : base( true ) {
            this.løpenummer = løpenummer;
        }
    }




    /// <summary>
    /// Importere stemplingsfil til database
    /// </summary>
    [Serializable]
    public class ImportStemplingFraFilCommand : ServerCommand {

        public readonly string path;

        public ImportStemplingFraFilCommand(string path) : base(ServerCommandCode.ImportStemplingFraFil) {
            this.path = path;
        }
    }




    /// <summary>
    /// Kommandoklasse som kan sendes til MelrefenServer for å utføre spesielle kommandoer, utover vanlig save og read
    /// </summary>
    [Serializable]
    public class ServerCommand {
        public readonly ServerCommandCode commandCode;

        public ServerCommand(ServerCommandCode commandCode) {
            this.commandCode = commandCode;
        }
    }


    /// <summary>
    /// Kommando til remote DataContext for å teste kommunikasjon med serveren
    /// </summary>
    [Serializable]
    public class ServerTestCommand : ServerCommand {
        public readonly Int32 testCode;
        public ServerTestCommand(Int32 testCode) : base(ServerCommandCode.TestCommand) {
            this.testCode = testCode;
        }
    }

    /// <summary>
    /// Serverrespons på en serverCommand
    /// </summary>
    [Serializable]
    public class ServerCommandResponse {
        /// <summary>
        /// completed and errorMessage are readonly and set only in the constructors.
        /// </summary>
        public readonly bool completed;
        public readonly string errorMessage;

        public ServerCommandResponse(bool completed, string errorMessage) {
            this.completed = completed;
            this.errorMessage = errorMessage;
        }

        public ServerCommandResponse(bool completed) {
            this.completed = completed;
            this.errorMessage = null;
        }
    }

    [Serializable]
    public class ServerTimeCommandResponse : ServerCommandResponse {

        public DateTime ServerTime { get; set; }

        public ServerTimeCommandResponse(bool completed) : base(completed) {
        }

        public ServerTimeCommandResponse(bool completed, String errorMessage) : base(completed, errorMessage) {
        }
    }


    [Serializable]
    public class SpesSaveParams {
        List<SpesPostSaveParams> _postParamList;

        /// <summary>
        /// Det kan opplevels at det er en spesifikasjon som består av spespost som ikke lagres i
        /// databasen. I disse tilfellene må de få tilordnet saveTag på nytt og sendes til serveren.
        /// </summary>
        private void CreatePostParamList(Spesifikasjon spesifikasjon) {
            // Tags start at 1 and follow the order of the spec's posts, for example three posts
            // get tags 1, 2 and 3. The 0 returned by GetSaveTag therefore means "no params".
            _postParamList = new List<SpesPostSaveParams>();

            Int32 tag = 1;
            spesifikasjon.ForEach(spesPost => {
                _postParamList.Add(new SpesPostSaveParams(spesPost, tag++));
            });
        }

        public SpesSaveParams(Spesifikasjon spesifikasjon) {
            CreatePostParamList(spesifikasjon);
        }

        public SpesPostSaveParams GetSpesPostParams(SpesPost spesPost) {
            if (_postParamList != null) {
                foreach ( var postParams in _postParamList) {
                    // Matches by reference equality, so only the same SpesPost instance used at
                    // construction is found.
                    if ( postParams.spesPost == spesPost ) {
                        return postParams;
                    }
                }
            }
            return null;
        }

        public Int32 GetSaveTag(SpesPost spesPost) {
            var saveParams = GetSpesPostParams(spesPost);
            if (saveParams != null) {
                return saveParams.saveTag;
            }
            return 0;
        }

        /// <summary>
        /// Etter at spesifikasjons-instansen er lagret til databasen (med SpesSaveResult som parameter), så oppdatert denne
        /// med databasetags som spesifikasjons-instnasene tidligere ikke hadde.
        /// </summary>
        public void OppdaterDatabaseTags(SpesSaveResult spesResult) {
            // Posts that already have a database tag are kept as they are; only empty ones are
            // filled from the server result, and only when it has a tag for them.
            foreach (var pp in this._postParamList) {
                if ( string.IsNullOrEmpty(pp.spesPost.DatabaseTag)) {
                    // Spesifikasjonsposten har ikke noe databasetag
                    string dbTag = spesResult.GetDatabaseTag(pp.saveTag);
                    if ( !string.IsNullOrEmpty(dbTag )) {
                        // Oppdaterer...
                        pp.spesPost.SetDatabaseTag(dbTag);
                    }
                }
            }
        }
    }

    [Serializable]
    public class SpesPostSaveParams {
        public readonly SpesPost spesPost;
        public readonly int saveTag;

        public SpesPostSaveParams(SpesPost spesPost, int saveTag) {
            this.spesPost = spesPost;
            this.saveTag = saveTag;
        }
    }


}
