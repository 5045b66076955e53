/*
 * Defines the base for commands placed in a Transaction, and the parameters that tell a save where
 * to attach an object in a tree. Each TransactionCommand keeps a reference to its Transaction and
 * a Tag. UserId is read through that reference, so it reflects the transaction's current value.
 * TreeConnectParams names a parent id, a ChildPos and, for placement after another child, a
 * sibling id.
 */
using System;

namespace SelviVio {
    /// <summary>
    /// Det finnes bare to kommandotyper som kan sendes til databasen
    /// </summary>
    [Serializable]
    public abstract class TransactionCommand {
        public readonly Transaction Transaction;
        public readonly Int32 Tag;

        public abstract TransactionCommandType CommandType { get; }
        public abstract MelrefenObjectId ObjectId { get; }

        /// <summary>
        /// Returns null when the command was created without a transaction.
        /// </summary>
        public string UserId {
            get {
                if (Transaction != null) {
                    return Transaction.UserId;
                }
                return null;
            }
        }

        public TransactionCommand(Transaction Transaction, int Tag) {
            this.Transaction = Transaction;
            this.Tag = Tag;
        }
    }



    [Serializable]
    public abstract class ExtraSaveParams {
    }



    [Serializable]
    public class TreeConnectParams {

        public readonly MelrefenObjectId Parent;
        public readonly ChildPos Pos;
        public readonly MelrefenObjectId Sibling;

        public TreeConnectParams(MelrefenObjectId Parent, ChildPos Pos, MelrefenObjectId Sibling) {

            this.Parent = Parent;
            this.Pos = Pos;
            this.Sibling = Sibling;

        }


        /// <summary>
        /// Last and First set Sibling to null. After calls GetId on both objects, so neither
        /// argument may be null.
        /// </summary>
        public static TreeConnectParams Last(MelrefenObject Parent) {
            return new TreeConnectParams(Parent.GetId(), ChildPos.last, null);
        }

        public static TreeConnectParams Last(MelrefenObjectId ParentId) {
            return new TreeConnectParams(ParentId, ChildPos.last, null);
        }

        public static TreeConnectParams First(MelrefenObject Parent) {
            return new TreeConnectParams(Parent.GetId(), ChildPos.first, null);
        }

        public static TreeConnectParams After(MelrefenObject Parent, MelrefenObject PrevSibling) {
            return new TreeConnectParams(Parent.GetId(), ChildPos.after, PrevSibling.GetId());
        }


    }


}
