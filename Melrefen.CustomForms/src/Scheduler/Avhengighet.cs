/*
 * Stores a pair of integers, prev and next, given together to the constructor.
 */
namespace Melrefen.CustomForms.Scheduler {
    public class Avhengighet {
        public int prev;
        public int next;
        public Avhengighet( int prev, int next ) {
            this.prev = prev;
            this.next = next;
        }
    }
}
