/*
 * Holds a tree of posts with a fixed start post, plus a separate list of deleted posts. Subclasses
 * decide what calculation data every new post gets, through CreateSpesKalkData, and set KalkParm,
 * which that data reads. AddSpesPost creates a post and attaches it under a parent. SlettPost
 * takes a leaf out of the tree and keeps it in the deletion list until TømSletteListe. The search
 * helpers all walk the tree through ForEach, starting from StartPost.
 */
using System;

namespace SelviVio
{
    [Serializable]
    public class SpesKalkParm
    {
        /// <summary>
        /// Kilden til pris og selvkost, dette gjelder bare for vareposter
        /// </summary>
        public VarePrisEnhet PrisEnhet { get; set; }
    }

    [Serializable]
    public abstract class Spesifikasjon
    {
        #region SpesKalkData
        /// <summary>
        /// Opprett en SpesKalkData for denne spesen
        /// </summary>
        /// <returns></returns>
        public abstract SpesKalkData CreateSpesKalkData();

        #endregion

        #region Kalk parametere ...
        /// <summary>
        /// Parmetere som brukes i kalkulasjonen
        /// </summary>
        public SpesKalkParm KalkParm { get; protected set; }
        #endregion
    
        #region Start post
        /// <summary>
        /// Hele posttreet er rotert i forhodl til posten som ble kjørt som registreringsvinduet opprinnelig ble startet med.
        /// StartPost tilsvarer den opprinnelige startposten til registreringsvinduet.
        /// </summary>
        public SpesPost StartPost { get; set; }
        #endregion
        #region Slettingsliste ...
        /// <summary>
        /// Exposes the list as an enumerable; posts stay in it until TømSletteListe is called.
        /// </summary>
        public System.Collections.Generic.IEnumerable<SpesPost> SlettedePoster
        {
            get { return _slettedePoster; }
        }

        public void TømSletteListe()
        {
            _slettedePoster.Clear();
        }

        /// <summary>
        /// Only leaf posts of this specification can be deleted, and never the start post. A post
        /// with children must have them deleted first, one by one. The checks run before anything
        /// changes, so a refused call leaves the tree and the deletion list unchanged.
        /// </summary>
        public void SlettPost(SpesPost spesPost)
        {
            if (spesPost.AntallUnderPoster > 0)
                throw new System.InvalidOperationException("Posten har underposter - slett underpostene først");

            if (spesPost == StartPost)
                throw new System.InvalidOperationException("Kan ikke slette startposten");

            // Sjekk at posten hører til i dette treet
            if (spesPost.Eier == null || spesPost.Spesifikasjon != this)
                throw new System.InvalidOperationException("Posten er ikke med i denne spesifikasjonen");

            // Ta ut posten fra treet hvor den er
            spesPost.Eier.Disconnect(spesPost);
            // ...og sett den på Slettelisten
            _slettedePoster.Add(spesPost);
        }
        #endregion

        #region AddSpesPost
        /// <summary>
        /// The new post is made with this specification, so its Kalk has this specification's data
        /// type, and it is added as the last child of parent.
        /// </summary>
        public SpesPost AddSpesPost(SpesPost parent, SpesPostType postType)
        {
            SpesPost newPost = new SpesPost(this, postType);

            parent.Add(newPost);

            return newPost;
        }

        /// <summary>
        /// Adds directly under the start post, so StartPost must be set first.
        /// </summary>
        public SpesPost AddSpesPost(SpesPostType postType)
        {
            return AddSpesPost(StartPost, postType);
        }
        #endregion

        #region FinnSpesPoster
        /// <summary>
        /// Returns the matches in depth-first order, each node before its children, and returns an
        /// empty list when there is no start post.
        /// </summary>
        public System.Collections.Generic.List<SpesPost> FinnSpesPoster(System.Func<SpesPost, bool> predicate)
        {
            System.Collections.Generic.List<SpesPost> resultat = new System.Collections.Generic.List<SpesPost>();

            this.ForEach(delegate(SpesPost spesPost)
            {
                if (predicate.Invoke(spesPost))
                    resultat.Add(spesPost);
            });

            return resultat;
        }
        #endregion

        #region FinnFørsteSpesPost ..
        public SpesPost FinnFørsteSpesPost(System.Func<SpesPost, bool> predicate)
        {
            // Returns null both when there is no start post and when no post matches.
            return StartPost == null ? null : StartPost.FinnFørsteSpesPost(predicate);
        }
        #endregion

        /// <summary>
        /// Compares both the subject area and the item number, so the same number in another area
        /// does not match. A vare post's Info is always a SpesVare, because CreateSpesPostInfo
        /// creates it that way.
        /// </summary>
        public System.Collections.Generic.List<SpesPost> FinnVarer(int Fagområde, string Varenummer)
        {
            return FinnSpesPoster(delegate(SpesPost p)
            {
                if (p.PostType == SpesPostType.vare)
                {
                    SpesVare v = p.Info as SpesVare;
                    if (v.Fagområde == Fagområde && v.VareNummer == Varenummer)
                        return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Does nothing when StartPost is null, so the search helpers return empty results instead
        /// of throwing.
        /// </summary>
        public void ForEach(System.Action<SpesPost> action)
        {
            if (StartPost != null)
                StartPost.ForEach(action);
        }

        #region Private ...
        private System.Collections.Generic.List<SpesPost> _slettedePoster = new System.Collections.Generic.List<SpesPost>();
        #endregion
    }
}
