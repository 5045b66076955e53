/*
 * Abstract base for the data sources behind a scheduler form. Subclasses load, edit, save and
 * delete Avtale objects through the abstract members. This class supplies shared ribbon-building
 * helpers and the flows that connect form appointments to Avtale objects. Adding passes each
 * Avtale through SetResourceId before the form receives it. Editing and deleting first ask the
 * form for the Avtale or its id, then call the subclass hooks. The ribbon helpers read images from
 * the collection given at construction and create their items in the group's ribbon manager.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraScheduler;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using System.ComponentModel;

namespace Melrefen.CustomForms.Scheduler {
    public abstract class SchedulerDataSource {
        /// <summary>
        /// Form that owns the scheduler. LeggTilAvtaler, RedigerAvtale and SlettAvtale call back
        /// into it to add appointments, look them up and read their ids.
        /// </summary>
        protected readonly SchedulerForm form;
        /// <summary>
        /// Both lists are null until a subclass assigns them, since only subclasses can set them.
        /// </summary>
        public List<AvtaleType> egendefinerteAvtaleTyper { get; protected set; }
        public List<AvtaleType> fasteAvtaleTyper { get; protected set; }

        /// <summary>
        /// Images indexed by the IMG_ constants and by the image argument of AddButton and
        /// AddDropdownButton. Those values must be valid indices in this collection.
        /// </summary>
        protected readonly SvgImageCollection imageList;
        protected SchedulerDataSource( SchedulerForm form, SvgImageCollection images ) {
            this.form = form;
            imageList = images;
        }

        #region Virtuals
        /*    Abstracts that all datasource-implementations for the scheduler need to support     */
        public abstract SchedulerVisModus aktivVisning { get; }
        public abstract void HentAvtaleTyper( bool refresh = false );
        public abstract void InitialRead( DateTime startDato );
        /// <summary>
        /// Called by LeggTilAvtaler for each non-null avtale before the form receives it.
        /// </summary>
        protected abstract void SetResourceId( Avtale avtale );
        /// <summary>
        /// Returns the LabelKey when it is a boxed int, otherwise -1. A null or non-int label
        /// therefore yields -1 instead of failing on the cast.
        /// </summary>
        public static int LesAvtaleType( Appointment appointment ) {
            if( appointment.LabelKey != null && (appointment.LabelKey is int) )
                return (int)appointment.LabelKey;
            return -1;
        }
        /// <summary>
        /// Used by the public RedigerAvtale in a fixed order. LagNyAvtale runs only for
        /// appointments with no existing Avtale, then the protected RedigerAvtale runs, then
        /// EtterLagring runs only if that returns true.
        /// </summary>
        protected abstract Avtale LagNyAvtale( Appointment appointment );
        protected abstract void EtterLagring( Avtale avtale, bool nyAvtale );
        protected abstract bool RedigerAvtale( Avtale avtale, bool readOnly );
        protected abstract bool LagreAvtale( Avtale avtale );
        public abstract bool LagreAvtale( Appointment appointment );
        protected abstract bool SlettAvtale( int avtaleId );

        public abstract void VisibleIntervalChanged( DateTime start, DateTime end );
        public abstract void CloseParentPage();
        public abstract void RefriskAvtale( Avtale avtale );
        #endregion Virtuals


        /*    Form mix  */

        #region Ribbon setup
        public virtual DateTime GetStartDate() { return DateTime.Now; }
        public virtual void ButtonSetup( RibbonPageGroup group ) { }
        /// <summary>
        /// Indices into imageList for the image argument of the button helpers.
        /// </summary>
        protected const int IMG_NY = 1;
        protected const int IMG_SLETT = 2;
        protected const int IMG_PRINT = 4;
        protected const int IMG_EKSPORT = 7;
        protected const int IMG_VIS = 12;
        protected const int IMG_KONFIG = 32;
        protected const int IMG_SORTERING = 50;
        protected const int IMG_AVDELING = 52;
        protected const int IMG_GROVPLAN = 55;
        protected const int IMG_BARCHART = 56;
        protected const int IMG_UTSTREKNING = 57;
        protected const int IMG_PERSON = 67;
        protected const int IMG_MEDARB = 107;
        protected const int IMG_HHFERDIG = 139;
        protected const int IMG_DATOTID = 152;
        protected const int IMG_KALENDERDAG = 153;
        protected const int IMG_CHECK = 162;
        protected const int IMG_CHANGEUSER = 184;

        /// <summary>
        /// Creates a button in the group's ribbon manager with the image at the given index. It
        /// runs onClick on every click, ignoring the event arguments, and returns the button to the
        /// caller.
        /// </summary>
        protected BarButtonItem AddButton( RibbonPageGroup group, string text, int image, Action onClick ) {
            BarButtonItem itemButton = new BarButtonItem( group.Ribbon.Manager, text );
            itemButton.ImageOptions.SvgImage = imageList[image];
            itemButton.ItemClick += ( s, e ) => onClick(); ;
            group.ItemLinks.Add( itemButton );
            return itemButton;
        }
        /// <summary>
        /// Dropdown button whose menu starts with a single "(tom)" entry. The beforePopup handler
        /// runs each time the menu is about to open and can cancel the popup through its
        /// CancelEventArgs.
        /// </summary>
        protected BarButtonItem AddDropdownButton( RibbonPageGroup group, string text, int image, CancelEventHandler beforePopup ) {
            BarButtonItem itemButton = new BarButtonItem( group.Ribbon.Manager, text );
            itemButton.ImageOptions.SvgImage = imageList[image];
            itemButton.ButtonStyle = BarButtonStyle.DropDown;
            itemButton.ActAsDropDown = true;
            PopupMenu popupMenu = new PopupMenu( group.Ribbon.Manager );
            popupMenu.BeforePopup += beforePopup;
            popupMenu.AddItem( new BarButtonItem( group.Ribbon.Manager, "(tom)" ) );
            itemButton.DropDownControl = popupMenu;
            group.ItemLinks.Add( itemButton );
            return itemButton;
        }

        /// <summary>
        /// Dropdown button whose menu is filled once, at creation, with the given items.
        /// </summary>
        protected BarButtonItem AddDropdownButton( RibbonPageGroup group, string text, int image, DropDownMenuItem[] items ) {
            BarButtonItem itemButton = new BarButtonItem( group.Ribbon.Manager, text );
            itemButton.ImageOptions.SvgImage = imageList[image];
            itemButton.ButtonStyle = BarButtonStyle.DropDown;
            itemButton.ActAsDropDown = true;      //Set visalisering av knappenes dropdown, husket deler av innholdet og vi kan våle selv hvordan og når den skal tilkalles (onclick)
            PopupMenu popupMenu = new PopupMenu( group.Ribbon.Manager );
            itemButton.DropDownControl = popupMenu;
            group.ItemLinks.Add( itemButton );

            // Must come after the DropDownControl assignment, because AddDropdownBtnItems finds
            // the menu through it.
            AddDropdownBtnItems( itemButton, items );

            return itemButton;
        }

        /// <summary>
        /// Appends one button per item to the button's popup menu, keeping any entries already
        /// there. Each button copies the item's caption, enabled state and id. The button's
        /// DropDownControl must be a PopupMenu. Enabled items need a non-null onClick, since a
        /// click invokes it directly.
        /// </summary>
        protected void AddDropdownBtnItems( BarButtonItem barBtnItem, DropDownMenuItem[] items ) {
            PopupMenu popupMenu = barBtnItem.DropDownControl as PopupMenu;
            foreach( var item in items ) {
                var newItem = new BarButtonItem( barBtnItem.Manager, item.text );
                // Each lambda captures its own item, because foreach declares a fresh variable per
                // iteration.
                newItem.ItemClick += ( s, e ) => { item.onClick(); };
                newItem.Enabled = item.enabled;
                newItem.Id = item.id;
                BarItemLink link = popupMenu.AddItem( newItem );
                if( item.beginGroup )
                    link.BeginGroup = true;
            }
        }
        /// <summary>
        /// Denne markerer på glyph (merket som vises knyttet til selve ikonet) hvilket menyvalg som er i bruk nå
        /// </summary>
        protected void SetShowedSelectedDropDownItem( BarButtonItem barBtnItem, int selectedID ) {
            // Walks every link in the popup menu. Links whose ItemId equals selectedID get the
            // check image, and all others lose their glyph. With ids 1, 2 and 3 and selectedID 2,
            // only the second shows the check. Items sharing an id, such as several left at the
            // default 0, are all marked together. Every link must be a button link for the cast in
            // the loop.
            PopupMenu popupMenu = barBtnItem.DropDownControl as PopupMenu;
            foreach( BarButtonItemLink link in popupMenu.ItemLinks ) {
                if( link.ItemId == selectedID ) {
                    //Husker valgt posisjon viser bildestreken til denne
                    link.Item.Glyph = imageList.GetImage( IMG_CHECK );
                } else
                    link.Item.Glyph = null;

            }
        }

        /// <summary>
        /// Creates a 200-pixel-wide combo box editor with the given caption, fills its list through
        /// AddDropdownMenuItems, and adds it to the group.
        /// </summary>
        protected BarEditItem AddDropdownMenu( RibbonPageGroup group, string text, int image, DropDownMenuItem[] items ) {
            RepositoryItemComboBox repos = new RepositoryItemComboBox();
            BarEditItem barEditItem = new BarEditItem( group.Ribbon.Manager, repos );
            barEditItem.Caption = text;
            barEditItem.EditWidth = 200;
            PopupMenu popupMenu = new PopupMenu( group.Ribbon.Manager );
            AddDropdownMenuItems( barEditItem, items );
            barEditItem.EditValueChanged += DropDownMenu_EditValueChanged;
            group.ItemLinks.Add( barEditItem );
            return barEditItem;
        }

        private void DropDownMenu_EditValueChanged( object sender, EventArgs e ) {
        }

        /// <summary>
        /// Adds each item as an entry in the combo box's item list. If the editor is not a
        /// RepositoryItemComboBox, nothing is added. A group start is marked only when the new
        /// entry already has at least one link.
        /// </summary>
        protected void AddDropdownMenuItems(BarEditItem barEditItem, DropDownMenuItem[] items ) {
            RepositoryItemComboBox repos = barEditItem.Edit as RepositoryItemComboBox;
            if(repos != null)
                foreach( var item in items ) {
                    var newItem = new BarButtonItem( barEditItem.Manager, item.text );
                    newItem.ItemClick += ( s, e ) => { item.onClick(); };
                    newItem.Enabled = item.enabled;
                    repos.Items.Add( newItem );
                    if( item.beginGroup && newItem.Links.Count > 0 )
                        newItem.Links[0].BeginGroup = true;
                }
        }

        /// <summary>
        /// Creates a 200-pixel-wide checked combo with its text box hidden, multi-select on and a
        /// visible select-all entry captioned "Alle". Each item starts checked according to its
        /// Selected flag and is displayed through ToString. A null list gives an empty editor.
        /// </summary>
        protected BarEditItem AddDropdownCheckList( RibbonPageGroup group, string text, int image, List<CheckedListMenuItem> items ) {
            RepositoryItemCheckedComboBoxEdit repos = new RepositoryItemCheckedComboBoxEdit();
            BarEditItem itemEditor = new BarEditItem( group.Ribbon.Manager, repos );
            repos.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            repos.AllowMultiSelect = true;
            repos.SelectAllItemCaption = "Alle";
            repos.SelectAllItemVisible = true;
            itemEditor.EditWidth = 200;
            itemEditor.Caption = text;
            if(items != null)
                foreach( var item in items )
                    repos.Items.Add( item, item.Selected );
            group.ItemLinks.Add( itemEditor );
            return itemEditor;
        }
        #endregion
        #region Virtual methods to be implemented in inheriting classes if anyone

        public virtual void ButtonsEnable() { }
        #endregion

        #region Metoder som alle implementasjoner kan nyte godt av
        /// <summary>
        /// Builds the resource key for an order or one of its jobs. For example, 42 gives "O42",
        /// and 42 with "A1" gives "O42:A1". A null or empty jobbNummer both give the key for the
        /// order alone.
        /// </summary>
        protected string OrdreResourceId( int ordreNummer, string jobbNummer = null ) {
            return string.IsNullOrEmpty( jobbNummer ) ? string.Format( "O{0}", ordreNummer ) : string.Format( "O{0}:{1}", ordreNummer, jobbNummer );
        }
        /// <summary>
        /// The second character carries the sluttet flag, followed by the number. For example, 7
        /// gives "M07" and 7 with sluttet gives "M17", while 17 gives "M017". Because the flag
        /// position is fixed, these keys stay distinct.
        /// </summary>
        protected string MedarbeiderResourceId( int medarbeiderNummer, bool sluttet = false ) {
            return string.Format( "M{0}{1}", sluttet ? "1" : "0", medarbeiderNummer );
        }

        /// <summary>
        /// Skips null entries. Each remaining avtale gets its resource set by SetResourceId first,
        /// so the form receives it already tied to a resource.
        /// </summary>
        protected void LeggTilAvtaler( List<Avtale> avtaler ) {
            foreach( Avtale avtale in avtaler ) {
                if( avtale != null ) {
                    SetResourceId( avtale );
                    form.LeggTilAvtale( avtale, true );
                }
            }
        }

        /// <summary>
        /// Asks the form for the Avtale behind the appointment. If none exists, the appointment
        /// counts as new and LagNyAvtale builds one; if that also returns null, nothing happens.
        /// EtterLagring runs only when the editor returns true, and it receives whether the avtale
        /// was new.
        /// </summary>
        public void RedigerAvtale( Appointment appointment, bool readOnly ) {
            bool nyAvtale = false;
            Avtale avtale = form.HentAvtale( appointment );
            if( avtale == null ) {
                nyAvtale = true;
                avtale = LagNyAvtale( appointment );
            }
            if( avtale != null && RedigerAvtale( avtale, readOnly ) )
                EtterLagring( avtale, nyAvtale );
        }

        /// <summary>
        /// Reads the id through the form and deletes only when it is nonzero, so an id of 0 is
        /// ignored.
        /// </summary>
        public void SlettAvtale( Appointment appointment ) {
            int avtaleId = form.LesAvtaleId( appointment );
            if( avtaleId != 0 )
                SlettAvtale( avtaleId );
        }

        /// <summary>
        /// These hooks default to doing nothing. By default GetFirstAssignedResource returns null
        /// and GetInitialCollapseSetup returns false, so a subclass overrides only what it needs.
        /// </summary>
        public virtual void CellValueChanging( string FieldName, object Value ) { }
        public virtual void CellValueChanged( string FieldName, object Value ) { }
        public virtual Resource GetFirstAssignedResource() { return null; }
        public virtual void ChangeActiveViewTypeToTimeline() { }
        public virtual void RefriskAvtaler() { }
        public virtual void LagreBrukerOppsett() { }
        public virtual void SaveCollapsedStatus( Resource res, bool collapsed ) { }
        public virtual bool GetInitialCollapseSetup( Resource res ) { return false; }
        #endregion
        public bool databaseReadLockActive = false;
    }
}
