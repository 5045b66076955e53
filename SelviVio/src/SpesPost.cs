/*
 * One node in a specification's post tree. Each node holds type-specific information, calculation
 * data made by its owning specification, a link to its owner and a list of child posts. Resummer
 * walks the tree from the bottom up to total the calculation data. FinnFørsteSpesPost and ForEach
 * walk the tree depth first, visiting a node before its children. Add and Disconnect keep each
 * child's Eier in step with its owner's list.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class SpesPost
    {
        public string DatabaseTag { get; private set; }

        /// <summary>
        /// Lets code outside the class replace the tag even though the property setter is private.
        /// </summary>
        public void SetDatabaseTag(string DatabaseTag)
        {
            this.DatabaseTag = DatabaseTag;
        }

        #region Posttype
        public SpesPostType PostType
        {
            // Read through Info, so it depends on Info being set by CreateSpesPostInfo.
            get { return Info.PostType; }
        }

        public SpesPostInfo Info { get; protected set; }
        #endregion
        #region SpesKalkData
        public SpesKalkData Kalk { get; protected set; }
        #endregion
        #region Parent Spesifikasjon
        public Spesifikasjon Spesifikasjon { get; protected set; }
        #endregion

        #region Construction
        /// <summary>
        /// Info must be created before anything reads PostType, and Kalk comes from the
        /// specification, so its type follows the specification's type.
        /// </summary>
        public SpesPost(Spesifikasjon spesifikasjon, SpesPostType postType, string DatabaseTag = null)
        {
            this.DatabaseTag = DatabaseTag;
            this.Spesifikasjon = spesifikasjon;
            this.Info = CreateSpesPostInfo(postType);
            this.Kalk = spesifikasjon.CreateSpesKalkData();

            // The levels get 1 in both Mengde and Antall. With the initial pack size of 1, both
            // assignments leave the two values at 1, so a level's Beløp equals its summed price
            // after resumming.
            if (postType == SpesPostType.startpost || postType == SpesPostType.avsnitt)
            { // For startpost og avsnitt innstillingene antall og mengde til 1
                this.Kalk.Mengde = System.Decimal.One;
                this.Kalk.Antall = System.Decimal.One;
            }
        }
        #endregion

        /// <summary>
        /// Holds the children in insertion order, which is the order used by resumming, searches
        /// and ForEach.
        /// </summary>
        protected System.Collections.Generic.List<SpesPost> _underPoster = new System.Collections.Generic.List<SpesPost>();

        #region Eier og underposter
        public SpesPost Eier { get; protected set; }
        
        public System.Collections.Generic.IEnumerable<SpesPost> UnderPoster
        {
            // Returns a lazy projection instead of the list itself, so callers can enumerate the
            // children but cannot add to or remove from the backing list through it.
            get { return System.Linq.Enumerable.Select(_underPoster, delegate(SpesPost spesPost) { return spesPost; });  }
        }

        public int AntallUnderPoster
        {
            get { return _underPoster.Count; }
        }

        public void Add(SpesPost UnderPost)
        {
            // Sets the owner link before adding the child to the list. The child's Spesifikasjon
            // is not changed here.
            UnderPost.Eier = this;
            _underPoster.Add(UnderPost);
        }
        
        public void Disconnect(SpesPost UnderPost)
        {
            // Clears the owner even if the post was not in this node's list.
            _underPoster.Remove(UnderPost);
            UnderPost.Eier = null;
        }
        #endregion
    
        #region Resummering ...
        public void Resummer()
        {// Resummer fra underpostene og oppover ...
            SpesPostType type = PostType;
            
            // Vare and time posts are leaves for resumming, so their Kalk is left exactly as set.
            if (type == SpesPostType.startpost || type == SpesPostType.avsnitt)
            { // Bare poster av disse typene utgjøre nivåer i spesifikasjonen
                Kalk.InitResum();

                // Bygg resumen fra hva poster som ligger under ....
                if (AntallUnderPoster > 0)
                {
                    foreach (SpesPost UnderPost in UnderPoster)
                    {
                        // Children are resummed first, so a nested level's totals are complete
                        // before they are added to this level.
                        UnderPost.Resummer();

                        // Legg underpostens resum til egen resum ...
                        Kalk.Add(UnderPost.Kalk);
                    }
                }

                Kalk.OppdaterEtterResummering();
            }
        }
        #endregion

        #region FinnSpesPost ...
        public SpesPost FinnFørsteSpesPost(System.Func<SpesPost, bool> predicate)
        {
            // Checks this node before its children, so the first match in depth-first order is
            // returned, and null if no node matches.
            if (predicate.Invoke(this))
                return this;

            // Sjekk underpostene ...
            foreach (SpesPost uPost in _underPoster)
            {
                SpesPost funnet = uPost.FinnFørsteSpesPost(predicate);
                if (funnet != null)
                    return funnet;
            }
            return null;
        }

        public void ForEach(System.Action<SpesPost> action)
        {
            // Visits this node first and then each subtree in list order. The action should not
            // add or remove children of a node being visited, since that list is being enumerated.
            action.Invoke(this);

            foreach (SpesPost uPost in _underPoster)
                uPost.ForEach(action);
        }
        #endregion

        /// <summary>
        /// Opprett en SpesPostInfo for denne spesen
        /// </summary>
        /// <returns></returns>
        private SpesPostInfo CreateSpesPostInfo(SpesPostType postType)
        {
            // Any post type not listed here gives a null Info.
            switch (postType)
            {
                case SpesPostType.startpost:
                    return new SpesStartpost();
                case SpesPostType.vare:
                    return new SpesVare();
                case SpesPostType.time:
                    return new SpesTime();
                case SpesPostType.avsnitt:
                    return new SpesAvsnitt();
            }
            return null;
        }
    }
}
