/*
 * Models a write transaction and the server's reply to it. Transaction.Save and Delete wrap each
 * request in a SaveCommand or DeleteCommand, give it the next tag from a counter starting at 1,
 * and return that tag. The reply, a TransactionResult, holds a TransactionCommandResult per
 * command carrying the same tag, so GetResult(tag) pairs each reply with its request.
 * SpesSaveResult maps client save tags to the database tags assigned when saving;
 * SpesSaveParams.OppdaterDatabaseTags reads them back.
 */
using System;
using System.Collections.Generic;

namespace SelviVio {

    /// <summary>
    /// Representerer ett 'lagringsobjekt' som kan sendes til databasen. Dette kan være et MelrefenObjekt, eller i framtiden en evt annen informasjon
    /// </summary>
    [Serializable]
    public class SaveCommand : TransactionCommand {
        public override TransactionCommandType CommandType {
            get { return TransactionCommandType.Save; }
        }

        public MelrefenObject Obj { get; private set; }

        /// <summary>
        /// Evaluated on every access, so it reflects Obj's current id rather than the id Obj had at
        /// construction.
        /// </summary>
        public override MelrefenObjectId ObjectId {
            get {
                return Obj.GetId();
            }
        }

        public TreeConnectParams ConnectParams { get; private set; }
        public ExtraSaveParams SaveParams { get; private set; }

        /// <summary>
        /// Obj is checked here so that ObjectId can always call GetId; SaveParams and ConnectParams
        /// stay null when they are not given.
        /// </summary>
        public SaveCommand(MelrefenObject Obj, Transaction Transaction, Int32 Tag, ExtraSaveParams SaveParams = null, TreeConnectParams ConnectParams = null) : base(Transaction, Tag) {
            if (Obj == null) {
                throw new InvalidOperationException("SaveCommand - Obj kan ikke være null");
            }

            this.Obj = Obj;
            this.SaveParams = SaveParams;
            this.ConnectParams = ConnectParams;
        }
    }



    /// <summary>
    /// Representerer ett 'slettingsobjekt' som kan sendes til databasen. Inneholder bare en ObjektId som skal slettes
    /// </summary>
    [Serializable]
    public class DeleteCommand : TransactionCommand {
        public override TransactionCommandType CommandType {
            get { return TransactionCommandType.Delete; }
        }

        public MelrefenObjectId Id { get; private set; }

        public override MelrefenObjectId ObjectId {
            get {
                return Id;
            }
        }

        /// <summary>
        /// A null id is rejected, so ObjectId on a delete is never null.
        /// </summary>
        public DeleteCommand(MelrefenObjectId Id, Transaction Transaction, Int32 Tag) : base(Transaction, Tag) {
            if (Id == null) {
                throw new InvalidOperationException("DeleteCommand: Id kan ikke være null");
            }

            this.Id = Id;
        }
    }




    /// <summary>
    /// Representerer en transaksjon som kan sendes til databasen og utføre flere oppgaver samtidig
    /// </summary>
    [Serializable]
    public class Transaction : IEnumerable<TransactionCommand> {

        List<TransactionCommand> _commands = new List<TransactionCommand>();
        /// <summary>
        /// Tags start at 1 and rise by one per Save or Delete, so each command gets its own tag:
        /// first command 1, second 2, and so on.
        /// </summary>
        Int32 _nextTag = 1;

        /// <summary>
        /// UserId defaults to null; commands read it through their Transaction reference.
        /// </summary>
        public Transaction(String UserId = null) {
            this.UserId = UserId;
        }

        /// <summary>
        /// Identifiseringstoken for brukeren, som kan brukes av serveren til f.eks. loggintern
        /// </summary>
        public string UserId { get; set; }

        public Int32 Count {
            get { return _commands.Count; }
        }
        #region Diverse interfaces (IEnumerable)
        public IEnumerator<TransactionCommand> GetEnumerator() {
            return _commands.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return _commands.GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Linear search by tag; returns null for a tag that this transaction did not issue.
        /// </summary>
        public TransactionCommand FindCommand(Int32 Tag) {
            foreach (TransactionCommand tc in _commands) {
                if ( tc.Tag == Tag ) {
                    return tc;
                }
            }
            return null;
        }

        /// <summary>
        /// The tag is taken by the post-increment before SaveCommand runs its null check. If Obj is
        /// null the constructor throws after the counter has already advanced, so that tag is
        /// skipped.
        /// </summary>
        public Int32 Save(MelrefenObject Obj, ExtraSaveParams SaveParams = null, TreeConnectParams ConnectParam = null) {
            SaveCommand tc = new SaveCommand(Obj, this, _nextTag++, SaveParams, ConnectParam);
            _commands.Add(tc);
            return tc.Tag;
        }

        /// <summary>
        /// Example: on a new transaction, Save followed by Delete returns 1 and then 2; the tags
        /// are the keys for GetResult on the reply.
        /// </summary>
        public Int32 Delete(MelrefenObjectId Id) {
            DeleteCommand tc = new DeleteCommand(Id, this, _nextTag++);
            _commands.Add(tc);
            return tc.Tag;
        }
    }

    /// <summary>
    /// Resultat som serveren sender anbefaling fra serveren. Her vil det ligge informasjon om transaksjonen
    /// </summary>
    [Serializable]
    public class TransactionCommandResult {
        public Int32 Tag { get; private set; }
        public MelrefenObjectId SavedId { get; private set; }
        public bool Completed { get; private set; }
        public String Message { get; private set; }

        /// <summary>
        /// Not set by any factory; it is assigned afterwards when a specification save has database
        /// tags to report.
        /// </summary>
        public SpesSaveResult spesResult { get; set; }

        /// <summary>
        /// Private, so results are created only through Error and Success; the tag is copied from
        /// the command so that GetResult can match it.
        /// </summary>
        private TransactionCommandResult(TransactionCommand Command, MelrefenObjectId SavedId = null, bool Completed = true, String Message = null) {
            this.Tag = Command.Tag;
            this.SavedId = SavedId;
            this.Completed = Completed;
            this.Message = Message;
        }

        /// <summary>
        /// Error results carry no SavedId and have Completed set to false.
        /// </summary>
        public static TransactionCommandResult Error(TransactionCommand command, string ErrorMessage) {
            return new TransactionCommandResult(command,null,false,ErrorMessage);
        }

        public static TransactionCommandResult Success(TransactionCommand command, MelrefenObjectId id) {
            return new TransactionCommandResult(command, id, true, null);
        }

        /// <summary>
        /// Leaves SavedId null while Completed is true.
        /// </summary>
        public static TransactionCommandResult Success(TransactionCommand command) {
            return Success(command, null);
        }
    }


    [Serializable]
    public class SpesSaveResult {
        /// <summary>
        /// Keyed by the save tags that SpesSaveParams numbers 1, 2, ... in the order of the
        /// specification's posts.
        /// </summary>
        Dictionary<int, string> _tagMap = new Dictionary<int, string>();

        public void AddDatabaseTag(int saveTag, string databaseTag) {
            // Uses indexer assignment, so adding the same save tag twice keeps the last database
            // tag instead of throwing.
            _tagMap[saveTag] = databaseTag;
        }

        /// <summary>
        /// Returns null for an unknown save tag; OppdaterDatabaseTags skips null or empty tags and
        /// leaves that post unchanged.
        /// </summary>
        public string GetDatabaseTag(int saveTag) {
            string tag = null;
            if ( _tagMap.TryGetValue(saveTag, out tag )) {
                return tag;
            }
            return null;
        }
    }


    /// <summary>
    /// Hele transaksjonen som serveren sender tilbake til clienten med informasjon
    /// </summary>
    [Serializable]
    public class TransactionResult : IEnumerable<TransactionCommandResult> {

        private List<TransactionCommandResult> _commandResults = new List<TransactionCommandResult>();
        /// <summary>
        /// Committed and ErrorMessage are set by whoever builds the result, independently of the
        /// per-command results added through AddResult.
        /// </summary>
        public Boolean Committed { get; set; }
        public String ErrorMessage { get; set; }


        public void AddResult(TransactionCommandResult res) {
            _commandResults.Add(res);
        }

        /// <summary>
        /// Returns the first result carrying the tag, or null when no result was added for that
        /// command.
        /// </summary>
        public TransactionCommandResult GetResult(Int32 Tag) {
            foreach (TransactionCommandResult res in _commandResults) {
                if (res.Tag == Tag) {
                    return res;
                }
            }

            return null;
        }

        #region Diverse interfaces (IEnumerable)
        public IEnumerator<TransactionCommandResult> GetEnumerator() {
            return _commandResults.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return _commandResults.GetEnumerator();
        }
        #endregion
    }
}
