/*
 * Builds and drives a personal-plan scheduler: employees (optionally grouped under departments) or
 * orders become resources on a timeline, their appointments are loaded, and appointments for one
 * order can be staffed. InitialRead, ChangeActiveViewTypeToTimeline and EndreAktivVisning clear
 * the form, read time-scale setups and user choices, build resources and, in the dynamic modes,
 * load appointments. Loaded appointments cover a date window that only grows as the visible
 * interval moves. Ribbon items created in ButtonSetup send sorting, filtering, time-scale, Outlook
 * and staffing actions back into these methods. A subclass supplies all reading and saving through
 * the abstract members.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraScheduler;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Melrefen.CustomForms.Scheduler
{
    /// <summary>
    /// Shared state that must stay consistent: aktiveMedarbeidere and avdelinger back every
    /// resource-id lookup, the read-window fields decide what is fetched, and lastActiveTimeScaleId
    /// plus skjulAvdelingerBits are what LagreBrukerValg is called to persist.
    /// </summary>
    public abstract class PersonalPlanDataSource : SchedulerDataSource
    {
        /// <summary>
        /// Changed only by the constructors and EndreAktivVisning; almost every branch in this
        /// class tests it.
        /// </summary>
        private SchedulerVisModus _aktivVisning;
        public override SchedulerVisModus aktivVisning { get { return _aktivVisning; } }
        /// <summary>
        /// Re-read by InitialRead, ChangeActiveViewTypeToTimeline and KonfigurerPersonalplan. The
        /// time-line menu items point into it by index, and ActivateLastUsedTimeScale searches it
        /// by stdId.
        /// </summary>
        protected List<SchedulerTimescaleSetup> timeScaleSetupList = new List<SchedulerTimescaleSetup>();
        /// <summary>
        /// Passed to form.SetAutoRefresh in milliseconds; the zero default is what InitialRead and
        /// KonfigurerPersonalplan hand on unless a subclass changes it.
        /// </summary>
        protected TimeSpan autoRefreshInterval = TimeSpan.Zero;
        /// <summary>
        /// Holds either a TimescaleDetailLevel cast to int or the stdId of a custom setup, in one
        /// shared number space. ActivateLastUsedTimeScale treats any value equal to a detail level
        /// as predefined, so a custom setup whose stdId collides with one is never selected by id.
        /// </summary>
        protected int lastActiveTimeScaleId;

        /// <summary>
        /// Holds every employee read, not only the visible ones, because visibility is applied per
        /// resource. In mineAvtaler it holds only the logged-in employee, and LesMedarbeiderNummer
        /// relies on index 0.
        /// </summary>
        protected List<Medarbeider> aktiveMedarbeidere = new List<Medarbeider>();
        /// <summary>
        /// The position of a department in this list is its bit number in skjulAvdelingerBits, both
        /// when the bits are written and when they are read back.
        /// </summary>
        protected List<MedarbeiderAvdeling> avdelinger = new List<MedarbeiderAvdeling>();
        protected List<MedarbeiderAvdeling> aktiveAvdelinger = new List<MedarbeiderAvdeling>();
        internal enum MedarbeiderSortering { Navn, Nr }
        MedarbeiderSortering aktivMedarbeiderSortering;
        protected bool sorterPrAvdeling = false;
        protected bool visMedarbeidereSomHarSluttet = false;
        protected bool visMedarbeidereSomHarHaandholdt = false;
        /// <summary>
        /// Bit n set means avdelinger[n] starts collapsed. For example, departments [X collapsed, Y
        /// open, Z collapsed] give 0b101 = 5.
        /// </summary>
        protected ushort skjulAvdelingerBits = 0;
        /// <summary>
        /// Together with the next two fields this marks the date range already loaded. Starting
        /// from MaxValue/MinValue makes any visible interval fall outside the range, so the first
        /// VisibleIntervalChanged after ClearAll always triggers a read.
        /// </summary>
        DateTime tidligsteDatoLest = DateTime.MaxValue;
        DateTime senesteDatoLest = DateTime.MinValue;
        bool ingenAvtalerLest = true;

        /// <summary>
        /// Without an explicit mode the source starts in mineAvtaler.
        /// </summary>
        protected PersonalPlanDataSource(SchedulerForm form, SvgImageCollection images) : base(form, images)
        {
            _aktivVisning = SchedulerVisModus.mineAvtaler;
        }

        protected PersonalPlanDataSource(SchedulerForm form, SvgImageCollection images, SchedulerVisModus visning)
            : base(form, images)
        {
            _aktivVisning = visning;
        }

        /// <summary>
        /// The order being staffed in bemannOrdre; only subclasses set it.
        /// GetTimeIntervalAktivOrdre and the staffing commands dereference it directly.
        /// </summary>
        public Ordre aktivOrdre { get; protected set; }

        /// <summary>
        /// In bemannOrdre with an order, the plan starts two days before the order (order start 10
        /// March gives 8 March). If AddDays would go below DateTime.MinValue, for instance on an
        /// unset start, the ArgumentOutOfRangeException is caught and today is used. All other
        /// cases defer to the base class.
        /// </summary>
        public override DateTime GetStartDate()
        {
            DateTime _result;
            if ((aktivVisning == SchedulerVisModus.bemannOrdre) && (aktivOrdre != null))
            {
                try
                {
                    _result = aktivOrdre.start.AddDays(-2);
                }
                catch (ArgumentOutOfRangeException)
                {
                    _result = DateTime.Today;
                }
            }
            else
            {
                _result = base.GetStartDate();
            }
            return _result;
        }

        /// <summary>
        /// Created in ButtonSetup; both department handlers read it and assume ButtonSetup has
        /// already run.
        /// </summary>
        BarEditItem avdelingerSelectEdit;

        /// <summary>
        /// Custom setups come first, each tagged with its stdId; the predefined levels follow,
        /// tagged with the level cast to int. Tagging the items with the same ids that are stored
        /// in lastActiveTimeScaleId lets SetShowedSelectedDropDownItem mark the active entry.
        /// </summary>
        protected void AddTimeLineButton(RibbonPageGroup group)
        {
            // One slot per saved setup plus the header.
            DropDownMenuItem[] items = new DropDownMenuItem[timeScaleSetupList.Count + 1];
            items[0] = new DropDownGroupHeader("Egendefinerte oppsett:");
            for (int i = 0; i < timeScaleSetupList.Count; i++)
            {
                // A C# for-loop shares one variable across iterations, so without this copy every
                // delegate would see the final value of i (the list count) and
                // ActivateTimeScaleSetup would reject it.
                int _idx = i;
                // The click passes the list index, which is checked against timeScaleSetupList
                // when the item is clicked, not when the menu is built.
                items[i + 1] = new DropDownMenuItem(timeScaleSetupList[i].Description, delegate { ActivateTimeScaleSetup(_idx); }, timeScaleSetupList[i].stdId);
            }

            DropDownMenuItem[] items2 = new DropDownMenuItem[]
            {
                new DropDownGroupHeader("Predefinerte oppsett:"),
                new DropDownMenuItem("Uker", delegate { ActivatePredefinedScale(TimescaleDetailLevel.Uke); }, (int)TimescaleDetailLevel.Uke),
                new DropDownMenuItem("Dager", delegate { ActivatePredefinedScale(TimescaleDetailLevel.Dag); }, (int)TimescaleDetailLevel.Dag),
                new DropDownMenuItem("Timer", delegate { ActivatePredefinedScale(TimescaleDetailLevel.Time); }, (int)TimescaleDetailLevel.Time),
                new DropDownMenuItem("30 minutt", delegate { ActivatePredefinedScale(TimescaleDetailLevel.HalvTime); }, (int)TimescaleDetailLevel.HalvTime),
                new DropDownMenuItem("15 minutt", delegate { ActivatePredefinedScale(TimescaleDetailLevel.Kvarter); },(int) TimescaleDetailLevel.Kvarter)
            };

            // The button is created with the custom entries, and the predefined ones are appended
            // after them, so the menu shows two headed sections.
            valgtTidsLinjeBtn = AddDropdownButton(group, "Valgt Tidslinje", IMG_VIS, items);
            AddDropdownBtnItems(valgtTidsLinjeBtn, items2);
            // Sets the caption and check mark to whatever setup the form has active when the menu
            // is built.
            SetSelectedTimescaleBtnCaption();
        }
        BarButtonItem valgtTidsLinjeBtn;

        /// <summary>
        /// Does nothing until the button exists or while the form has no active setup. Otherwise it
        /// puts the setup description on a second caption line and marks the menu item whose tag
        /// equals lastActiveTimeScaleId.
        /// </summary>
        public void SetSelectedTimescaleBtnCaption()
        {
            SchedulerTimescaleSetup _time = form.GetActiveTimeScaleSetup();
            if ((_time != null) && (valgtTidsLinjeBtn != null))
            {
                valgtTidsLinjeBtn.Caption = "Valgt Tidslinje:\n" + _time.Description;
                SetShowedSelectedDropDownItem(valgtTidsLinjeBtn, lastActiveTimeScaleId);
            }
        }

        /// <summary>
        /// Applies a setup object directly; unlike the other two activators it neither changes
        /// lastActiveTimeScaleId nor saves user choices.
        /// </summary>
        public void ActivateTimeScaleSetup(SchedulerTimescaleSetup timeScaleSetup)
        {
            form.ActivateTimeScaleSetup(timeScaleSetup);
            SetSelectedTimescaleBtnCaption();
        }

        /// <summary>
        /// Returns false for an index outside the list, including any index when the list is empty.
        /// User choices are saved only when the stored id actually changes, so choosing the current
        /// setup again does not trigger a save.
        /// </summary>
        public bool ActivateTimeScaleSetup(int stdIdx)
        {
            if ((stdIdx >= 0) && (stdIdx < timeScaleSetupList.Count))
            {
                if (lastActiveTimeScaleId != timeScaleSetupList[stdIdx].stdId)
                {
                    lastActiveTimeScaleId = timeScaleSetupList[stdIdx].stdId;
                    LagreBrukerValg();
                }
                ActivateTimeScaleSetup(timeScaleSetupList[stdIdx]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same save-only-on-change rule as the index overload; the setup itself comes from the
        /// subclass via TimeScaleSetup(level).
        /// </summary>
        public void ActivatePredefinedScale(TimescaleDetailLevel detailLevel)
        {
            if (lastActiveTimeScaleId != (int)detailLevel)
            {
                lastActiveTimeScaleId = (int)detailLevel;
                LagreBrukerValg();
            }
            ActivateTimeScaleSetup(TimeScaleSetup(detailLevel));
        }

        /// <summary>
        /// Only the in-memory department flag changes here; LagreBrukerOppsett later turns the
        /// flags into skjulAvdelingerBits. Resource ids that FinnAvdeling cannot resolve, such as
        /// employee rows, are ignored.
        /// </summary>
        public override void SaveCollapsedStatus(Resource res, bool collapsed)
        {
            MedarbeiderAvdeling _avd = FinnAvdeling(res.Id as string);
            if (_avd != null)
            {
                _avd.SkjulMedarbeidere = collapsed;
            }
        }

        /// <summary>
        /// Every resource built in this class sets ResourceType. Only department rows can start
        /// collapsed, and only when their department is found in avdelinger.
        /// </summary>
        public override bool GetInitialCollapseSetup(Resource res)
        {
            if ((res.CustomFields["ResourceType"] as string).Equals("Avdeling"))
            {
                MedarbeiderAvdeling _avd = FinnAvdeling(res.Id as string);
                if (_avd != null)
                {
                    return _avd.SkjulMedarbeidere;
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the bit mask from zero in the current avdelinger order, so a department that is
        /// no longer collapsed clears its bit, and then persists it.
        /// </summary>
        public override void LagreBrukerOppsett()
        {
            skjulAvdelingerBits = 0;
            int _bitNo = 0;
            foreach (MedarbeiderAvdeling _avd in avdelinger)
            {
                if (_avd.SkjulMedarbeidere) skjulAvdelingerBits |= (ushort)(1 << _bitNo);
                _bitNo++;
            }
            LagreBrukerValg();
        }

        /// <summary>
        /// Predefined levels are applied directly. Otherwise the custom setup with the stored stdId
        /// is looked up. When none matches, _index stays 0, so the first custom setup is used and
        /// its stdId replaces the stored id. With an empty list nothing is activated.
        /// </summary>
        public void ActivateLastUsedTimeScale()
        {
            int _index = 0;
            switch (lastActiveTimeScaleId)
            {
                case (int)TimescaleDetailLevel.Uke:
                case (int)TimescaleDetailLevel.Dag:
                case (int)TimescaleDetailLevel.Time:
                case (int)TimescaleDetailLevel.HalvTime:
                case (int)TimescaleDetailLevel.Kvarter:
                    {
                        ActivatePredefinedScale((TimescaleDetailLevel)lastActiveTimeScaleId);
                        return;
                    }
                default:
                    {
                        foreach (SchedulerTimescaleSetup setup in timeScaleSetupList)
                        {
                            if (setup.stdId == lastActiveTimeScaleId)
                            {
                                _index = timeScaleSetupList.IndexOf(setup);
                                break;
                            }
                        }
                        break;
                    }
            }
            ActivateTimeScaleSetup(_index);
        }

        /// <summary>
        /// Each check-box handler below stores its flag and then rebuilds all resources and
        /// appointments through MedarbeiderEndreSortering, keeping the current sort order.
        /// </summary>
        void visHHBrukereChanged(object sender, ItemClickEventArgs e)
        {
            visMedarbeidereSomHarHaandholdt = (e.Item as BarCheckItem).Checked;
            MedarbeiderEndreSortering(aktivMedarbeiderSortering);
        }

        void sorterPaaAvdelingChanged(object sender, ItemClickEventArgs e)
        {
            sorterPrAvdeling = (e.Item as BarCheckItem).Checked;
            MedarbeiderEndreSortering(aktivMedarbeiderSortering);
        }

        /// <summary>
        /// Checked selects sorting by number, and unchecked falls back to sorting by name.
        /// </summary>
        void sorterMedarbNrChanged(object sender, ItemClickEventArgs e)
        {
            MedarbeiderEndreSortering((e.Item as BarCheckItem).Checked ? MedarbeiderSortering.Nr : MedarbeiderSortering.Navn);
        }

        void visSluttetChanged(object sender, ItemClickEventArgs e)
        {
            visMedarbeidereSomHarSluttet = (e.Item as BarCheckItem).Checked;
            MedarbeiderEndreSortering(aktivMedarbeiderSortering);
        }

        /// <summary>
        /// Shows "Alle" when no item is unchecked; this also holds when the list is empty or the
        /// editor is not a checked combo. Otherwise the editor's own display text is left as it is.
        /// </summary>
        void AvdSelect_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            bool _alleValgt = true;
            string _visTekst = "";
            RepositoryItemCheckedComboBoxEdit cbe = avdelingerSelectEdit.Edit as RepositoryItemCheckedComboBoxEdit;
            if (cbe != null)
            {
                foreach (CheckedListBoxItem _avd in cbe.Items)
                {
                    if (_avd.CheckState != CheckState.Checked)
                    {
                        _alleValgt = false;
                    }
                    else
                    {
                        _visTekst = _visTekst + _avd.Description + "; ";
                    }
                }
            }
            if (_alleValgt)
            {
                e.DisplayText = "Alle";
            }
        }

        public override void ButtonsEnable()
        {
        }

        /// <summary>
        /// Which buttons appear depends on the mode at the time of the call: staffing commands in
        /// bemannOrdre, view switches otherwise. The check items and the department list take their
        /// initial states from the current flags and from avdelinger, so these must be loaded
        /// before this runs.
        /// </summary>
        public override void ButtonSetup(RibbonPageGroup group)
        {
            if (aktivVisning == SchedulerVisModus.bemannOrdre)
            {
                AddButton(group, "Lagre avtale", IMG_NY, MerkAvtaleForDeltaker);
                AddButton(group, "Legg til deltaker", IMG_CHANGEUSER, LeggTilOrdreDeltaker);
                AddButton(group, "Fjern deltaker", IMG_SLETT, FjernOrdreDeltaker);
                AddButton(group, "Ferdig", IMG_HHFERDIG, MerkSomFerdig);
            }
            else
            {
                AddButton(group, "Mine avtaler", IMG_PERSON, VelgMineAvtaler);
                AddButton(group, "Medarbeidere", IMG_MEDARB, VelgMedarbeiderListe);
            }
            AddTimeLineButton(group);
            // An empty drop-down is created only to obtain its PopupMenu, to which LeggTilValg
            // adds the check items.
            PopupMenu sortering = AddDropdownButton(group, "Sortering", IMG_SORTERING, new DropDownMenuItem[0]).DropDownControl as PopupMenu;
            LeggTilValg(sortering, "Sorter på avdeling", sorterPrAvdeling, sorterPaaAvdelingChanged);
            LeggTilValg(sortering, "Sorter på nummer", aktivMedarbeiderSortering == MedarbeiderSortering.Nr, sorterMedarbNrChanged);
            LeggTilValg(sortering, "Vis sluttede", visMedarbeidereSomHarSluttet, visSluttetChanged);
            LeggTilValg(sortering, "Vis håndholdt-brukere", visMedarbeidereSomHarHaandholdt, visHHBrukereChanged);
            // Each entry carries the department id as itemId, which AvdSelect_EditValueChanged
            // uses to map check states back to departments; Aktiv sets the initial check.
            avdelingerSelectEdit = AddDropdownCheckList(group, "Avdelinger", IMG_AVDELING, avdelinger.Select(a => new CheckedListMenuItem(a.Navn, a.AvdelingId) { selected = a.Aktiv }).ToList());
            (avdelingerSelectEdit.Edit as RepositoryItemCheckedComboBoxEdit).CustomDisplayText += AvdSelect_CustomDisplayText;
            avdelingerSelectEdit.EditValueChanged += AvdSelect_EditValueChanged;
            AddButton(group, "Utskrift", IMG_PRINT, SkrivUtPlan);
            AddDropdownButton(group, "Outlook", IMG_EKSPORT, new DropDownMenuItem[]
            {
                new DropDownMenuItem("Eksporter til Outlook", EksportTilOutlook),
                new DropDownMenuItem("Importer fra Outlook", ImportFraOutlook)
            });
            AddDropdownButton(group, "Oppsett", IMG_KONFIG, new DropDownMenuItem[]
            {
                new DropDownMenuItem("Konfigurasjon", AapneKonfigurasjon),
                new DropDownMenuItem("Egendefinerte felt", AapneEgendefinerteFelt),
                new DropDownMenuItem("Arbeidsdager", RedigerArbeidsdager)
            });
        }

        /// <summary>
        /// The check item is registered with the menu's own BarManager and starts in the given
        /// state; the handler reads the item's Checked value.
        /// </summary>
        private void LeggTilValg(PopupMenu meny, string tekst, bool valgt, ItemClickEventHandler endret)
        {
            BarCheckItem _item = new BarCheckItem(meny.Manager, valgt);
            _item.Caption = tekst;
            _item.ItemClick += endret;
            meny.AddItem(_item);
        }

        /// <summary>
        /// Copies each entry's check state onto the department with the matching id, then only
        /// re-applies visibility; no data is re-read.
        /// </summary>
        void AvdSelect_EditValueChanged(object sender, EventArgs e)
        {
            RepositoryItemCheckedComboBoxEdit cbe = avdelingerSelectEdit.Edit as RepositoryItemCheckedComboBoxEdit;
            foreach (CheckedListBoxItem _item in cbe.Items)
            {
                MedarbeiderAvdeling _avd = avdelinger.Find(a => a.AvdelingId == ((CheckedListMenuItem)_item.Value).itemId);
                if (_avd != null)
                {
                    _avd.Aktiv = _item.CheckState == CheckState.Checked;
                }
            }
            OppdaterRessursFilter();
        }

        /// <summary>
        /// Custom types are re-read when missing or when refresh is asked for. Because
        /// HentEgendefinerteAvtaleTyper returns null when there are none, they are tried again on
        /// every call. The four fixed types are built once.
        /// </summary>
        public override void HentAvtaleTyper(bool refresh = false)
        {
            if ((egendefinerteAvtaleTyper == null) | refresh)
            {
                egendefinerteAvtaleTyper = HentEgendefinerteAvtaleTyper();
            }
            if (fasteAvtaleTyper == null)
            {
                fasteAvtaleTyper = new List<AvtaleType>();
                fasteAvtaleTyper.Add(new AvtaleType(0, Color.LightGray, "Ikke valgt"));
                fasteAvtaleTyper.Add(new AvtaleType(AvtaleType.Ordre_StartSluttDato, Color.AliceBlue, "Ordre"));
                fasteAvtaleTyper.Add(new AvtaleType(AvtaleType.Ordre_Bemanning, Color.Cyan, "Ordre-aktivitet"));
                fasteAvtaleTyper.Add(new AvtaleType(AvtaleType.Ordre_Bemanning_Denne, Color.Green, "Denne ordren"));
            }
        }

        /// <summary>
        /// Resources that do not resolve to an employee (departments, orders) are left untouched.
        /// Since Sluttet must equal the flag, turning on "Vis sluttede" shows only employees who
        /// have left, not all employees. The handheld flag narrows the list to handheld users, and
        /// the department must be active.
        /// </summary>
        private void SetVisibleResource(Resource resource)
        {
            Medarbeider _medarbeider = FinnMedarbeider(resource.Id as string);
            if (_medarbeider != null)
            {
                resource.Visible = (visMedarbeidereSomHarSluttet == _medarbeider.Sluttet) &&
                    (!visMedarbeidereSomHarHaandholdt || _medarbeider.HaandholdtBruker) &&
                    AvdelingErAktiv(_medarbeider.AvdelingId);
            }
        }
        private void SetVisibleResources()
        {
            foreach (Resource _res in form.ResourceList.Items)
            {
                SetVisibleResource(_res);
            }
        }

        /// <summary>
        /// The finally block keeps the Begin/End update calls paired even if a visibility update
        /// throws.
        /// </summary>
        private void OppdaterRessursFilter()
        {
            try
            {
                form.BeginSchedulerUpdate();
                form.BeginStorageUpdate();
                SetVisibleResources();
            }
            finally
            {
                form.EndStorageUpdate();
                form.EndSchedulerUpdate();
            }
        }

        /// <summary>
        /// Sorts the types by ascending TypeId and turns an empty result into null, so callers need
        /// only one check.
        /// </summary>
        private List<AvtaleType> HentEgendefinerteAvtaleTyper()
        {
            List<AvtaleType> _avtaleTyper = LesAvtaleTyper();
            if ((_avtaleTyper != null) && (_avtaleTyper.Count > 0))
            {
                _avtaleTyper.Sort(delegate (AvtaleType a1, AvtaleType a2)
                {
                    return a1.TypeId > a2.TypeId ? 1 : a1.TypeId < a2.TypeId ? -1 : 0;
                });
                return _avtaleTyper;
            }
            return null;
        }

        /// <summary>
        /// The first department whose id matches, or whose id is negative, decides. A negative-id
        /// department that comes earlier in the list therefore answers for all later ones. An
        /// employee whose department is not found is treated as inactive and hidden.
        /// </summary>
        private bool AvdelingErAktiv(int avdelingID)
        {
            foreach (MedarbeiderAvdeling _avd in avdelinger)
            {
                if ((_avd.AvdelingId == avdelingID) || (_avd.AvdelingId < 0))
                {
                    return _avd.Aktiv;
                }
            }
            return false;
        }

        /// <summary>
        /// Department id 0 becomes -1, so the parent id is "A-1" (id 7 gives "A7"). The parent link
        /// is stored as a custom field in every case but set as ParentId only when grouping by
        /// department, which is what nests the rows. Visibility is applied right after adding, so
        /// the filters hold for new rows.
        /// </summary>
        private void LeggTilMedarbeider(Medarbeider medarbeider)
        {
            int _avdId = medarbeider.AvdelingId;
            if (_avdId == 0)
            {
                _avdId = -1;
            }
            string _resourceId = MedarbeiderResourceId(medarbeider.MedarbeiderNummer, medarbeider.Sluttet);
            string _tekst = medarbeider.Navn;
            string _parentId = "A" + _avdId.ToString();
            Resource _res = form.CreateResource(_resourceId, _tekst, null);
            if (_res != null)
            {
                _res.CustomFields["ResourceType"] = "Medarbeider";
                _res.CustomFields["ParentId"] = _parentId;
                _res.CustomFields["MedarbNr"] = medarbeider.MedarbeiderNummer;
                if (sorterPrAvdeling)
                {
                    _res.ParentId = _parentId;
                }
                // Only the staffing view shows these columns; CellValueChanging reacts to the same
                // two field names.
                if (aktivVisning == SchedulerVisModus.bemannOrdre)
                {
                    _res.CustomFields["HovedAnsvarlig"] = medarbeider.Bemanning.HovedAnsvarlig;
                    _res.CustomFields["Ferdig"] = medarbeider.Bemanning.Ferdig;
                }
                form.AddResource(_res);
                SetVisibleResource(_res);
            }
        }

        /// <summary>
        /// Department rows use the id "A" plus the department id, which FinnAvdeling parses back.
        /// MedarbNr here holds the department id.
        /// </summary>
        private void LeggTilAvdeling(MedarbeiderAvdeling avdeling)
        {
            string _resourceId = "A" + avdeling.AvdelingId.ToString();
            string _navn = avdeling.Navn;
            Resource _res = form.CreateResource(_resourceId, _navn, null);
            if (_res != null)
            {
                _res.CustomFields["ResourceType"] = "Avdeling";
                _res.CustomFields["MedarbNr"] = avdeling.AvdelingId;
                form.AddResource(_res);
            }
        }

        /// <summary>
        /// Departments are always re-read because the filter and the check list need them, but
        /// department rows are built only when grouping by department. They are sorted by name only
        /// under name sorting. Employees failing the left or handheld filter get no resource at
        /// all. If the employee read returns nothing, the previous aktiveMedarbeidere is kept.
        /// </summary>
        private void LesMedarbeidereOgAvdelinger()
        {
            avdelinger = LesAlleAvdelinger();
            if (sorterPrAvdeling && avdelinger != null && avdelinger.Count > 0)
            {
                if (aktivMedarbeiderSortering == MedarbeiderSortering.Navn)
                {
                    avdelinger.Sort(delegate (MedarbeiderAvdeling a1, MedarbeiderAvdeling a2)
                    {
                        return a1.Navn.CompareTo(a2.Navn);
                    });
                }

                int _avdNo = 0;
                aktiveAvdelinger.Clear();
                foreach (MedarbeiderAvdeling avd in avdelinger)
                {
                    // Collapse state is taken by position after the sort above, so the saved bits
                    // match the order avdelinger had when LagreBrukerOppsett ran.
                    avd.SkjulMedarbeidere = (skjulAvdelingerBits & (1 << _avdNo)) != 0;
                    LeggTilAvdeling(avd);
                    aktiveAvdelinger.Add(avd);
                    _avdNo++;
                }
            }
            // Employee order is whatever LesAlleMedarbeidere returns for this flag; resources are
            // added in that order.
            bool _sorterPaaNummer = (aktivMedarbeiderSortering == MedarbeiderSortering.Nr);
            List<Medarbeider> _medarbeidere = LesAlleMedarbeidere(_sorterPaaNummer);
            if ((_medarbeidere != null) && (_medarbeidere.Count > 0))
            {
                aktiveMedarbeidere = _medarbeidere;
                foreach (Medarbeider medarbeider in aktiveMedarbeidere)
                {
                    if (visMedarbeidereSomHarSluttet == medarbeider.Sluttet)
                    {
                        if (!visMedarbeidereSomHarHaandholdt || medarbeider.HaandholdtBruker)
                        {
                            LeggTilMedarbeider(medarbeider);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The calendar is emptied but the read window is not reset, so RefriskAvtaler reloads
        /// exactly the range that was loaded before for the rebuilt resources.
        /// </summary>
        private void MedarbeiderEndreSortering(MedarbeiderSortering sorterValg)
        {
            aktivMedarbeiderSortering = sorterValg;
            form.BeginSchedulerUpdate();
            form.BeginStorageUpdate();
            form.TømKalender();
            LesMedarbeidereOgAvdelinger();
            RefriskAvtaler();
            form.EndStorageUpdate();
            form.EndSchedulerUpdate();
        }

        /// <summary>
        /// Callers run ClearAll first, so the logged-in employee ends up at index 0 of
        /// aktiveMedarbeidere, where LesMedarbeiderNummer looks in mineAvtaler.
        /// </summary>
        private void HentPåloggetMedarbeider()
        {
            Medarbeider _medarbeider = LesPåloggetMedarbeider();
            if (_medarbeider != null)
            {
                aktiveMedarbeidere.Add(_medarbeider);
                LeggTilMedarbeider(_medarbeider);
            }
        }

        /// <summary>
        /// The left flag is looked up from aktiveMedarbeidere so the id matches the one
        /// LeggTilMedarbeider built for that employee. In modes not listed, resourceString is left
        /// unchanged.
        /// </summary>
        protected override void SetResourceId(Avtale avtale)
        {
            switch (aktivVisning)
            {
                case SchedulerVisModus.ordreListe:
                    avtale.resourceString = OrdreResourceId(avtale.OrdreNummer, avtale.JobbNummer);
                    break;
                case SchedulerVisModus.medarbeiderListe:
                case SchedulerVisModus.mineAvtaler:
                case SchedulerVisModus.bemannOrdre:
                    avtale.resourceString = MedarbeiderResourceId(avtale.MedarbeiderNummer, aktiveMedarbeidere.Exists(m => m.MedarbeiderNummer == avtale.MedarbeiderNummer && m.Sluttet));
                    break;
            }
        }

        /// <summary>
        /// Makes one read per employee. A null from any read makes the whole result null, so
        /// partial data is never added. With no employees the result is an empty list.
        /// </summary>
        public List<Avtale> LesAvtalerAlleMedarbeidere(DateTime startDato, DateTime sluttDato)
        {
            List<Avtale> _avtaler = new List<Avtale>();
            foreach (Medarbeider _medarbeider in aktiveMedarbeidere)
            {
                List<Avtale> _medAvtaler = LesAvtaler(_medarbeider, startDato, sluttDato);
                if (_medAvtaler == null)
                    return null;
                _avtaler.AddRange(_medAvtaler);
            }
            return _avtaler;
        }

        /// <summary>
        /// When reading failed nothing changes. With fjernEksisterende the form's appointment list
        /// is cleared first, so the new read replaces rather than duplicates.
        /// </summary>
        public void HentAvtaler(DateTime startDato, DateTime sluttDato, bool fjernEksisterende = false)
        {
            List<Avtale> _avtaler = LesAvtalerAlleMedarbeidere(startDato, sluttDato);
            if (_avtaler != null)
            {
                form.BeginStorageUpdate();
                if (fjernEksisterende)
                    form.NullstillAvtaleListe();
                LeggTilAvtaler(_avtaler);
                form.EndStorageUpdate();
            }
        }

        /// <summary>
        /// Reloads the whole loaded window. Right after ClearAll the window is still
        /// MaxValue..MinValue, and that range is what gets passed on.
        /// </summary>
        public override void RefriskAvtaler()
        {
            HentAvtaler(tidligsteDatoLest, senesteDatoLest, true);
        }

        /// <summary>
        /// Recurses through sub-jobs: each job row is parented to its owner id (the order, or the
        /// parent job), so the tree mirrors the job hierarchy.
        /// </summary>
        private void LeggTilJobber(List<Jobb> jobbListe, string eierId)
        {
            foreach (Jobb jobb in jobbListe)
            {
                string _resourceId = OrdreResourceId(jobb.ordre.OrdreNummer, jobb.JobbNummer);
                Resource _res = form.AddResource(_resourceId, jobb.JobbNummer, eierId);
                _res.CustomFields["ResourceType"] = "Jobb";
                LeggTilAvtaler(jobb.avtaler);
                LeggTilJobber(jobb.underJobber, _resourceId);
            }
        }

        /// <summary>
        /// The order row is created without a parent, then its own appointments, then its jobs
        /// beneath it.
        /// </summary>
        private void LeggTilOrdre(Ordre ordre)
        {
            string _ordreResource = OrdreResourceId(ordre.OrdreNummer);
            Resource _res = form.AddResource(_ordreResource, ordre.DispString);
            _res.CustomFields["ResourceType"] = "Ordre";
            LeggTilAvtaler(ordre.avtaler);
            LeggTilJobber(ordre.jobbListe, _ordreResource);
        }

        private void LeggTilOrdrer(List<Ordre> ordrer)
        {
            form.BeginSchedulerUpdate();
            foreach (Ordre ordre in ordrer)
            {
                LeggTilOrdre(ordre);
            }
            form.EndSchedulerUpdate();
        }

        /// <summary>
        /// Requests at most ten orders.
        /// </summary>
        private void HentOrdrer()
        {
            int _maxAntall = 10;
            List<Ordre> ordrer = LesOrdrer(_maxAntall);
            if (ordrer != null && ordrer.Count > 0)
            {
                LeggTilOrdrer(ordrer);
            }
        }

        /// <summary>
        /// The first read loads two months on each side of the visible range. Later reads fill only
        /// the missing edge, ending one day before the old start or beginning one day after the old
        /// end. Example: visible 1–31 Mar loads 1 Jan–31 May; moving to 1–30 Jun then loads 1
        /// Jun–30 Aug. The window only grows.
        /// </summary>
        private void LesAvtaler(DateTime firstVisible, DateTime lastVisible)
        {
            DateTime _first;
            DateTime _last;
            if (ingenAvtalerLest)
            {
                _first = firstVisible.AddMonths(-2);
                _last = lastVisible.AddMonths(2);
                HentAvtaler(_first, _last);
                tidligsteDatoLest = _first;
                senesteDatoLest = _last;
                ingenAvtalerLest = false;
            }
            if (firstVisible < tidligsteDatoLest)
            {
                _first = firstVisible.AddMonths(-2);
                _last = tidligsteDatoLest.AddDays(-1);
                HentAvtaler(_first, _last);
                tidligsteDatoLest = _first;
            }
            if (lastVisible > senesteDatoLest)
            {
                _first = senesteDatoLest.AddDays(1);
                _last = lastVisible.AddMonths(2);
                HentAvtaler(_first, _last);
                senesteDatoLest = _last;
            }
        }

        /// <summary>
        /// Only the dynamic modes read here, and only when the new interval leaves the loaded
        /// window; bemannOrdre never loads appointments this way.
        /// </summary>
        public override void VisibleIntervalChanged(DateTime start, DateTime end)
        {
            if (DynamiskLesing)
            {
                if (start < tidligsteDatoLest || end > senesteDatoLest)
                {
                    LesAvtaler(start, end);
                }
            }
        }

        /// <summary>
        /// Order matters: ClearAll resets the window, setups and user choices are read before
        /// resources are built, and days off are applied to the control's work days. In ordreListe
        /// no resources are built here.
        /// </summary>
        public override void InitialRead(DateTime startDato)
        {
            ClearAll();
            timeScaleSetupList = LesStdTidsSkalaOppsett();
            GetBrukerValgOppsett();
            LesAlleFridager(form.schedulerControl.WorkDays);
            switch (aktivVisning)
            {
                case SchedulerVisModus.bemannOrdre:
                case SchedulerVisModus.medarbeiderListe:
                    {
                        LesMedarbeidereOgAvdelinger();
                        break;
                    }
                case SchedulerVisModus.mineAvtaler:
                    {
                        HentPåloggetMedarbeider();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            if (DynamiskLesing && ingenAvtalerLest)
            {
                // Starting from one month before to two months after startDato, LesAvtaler widens
                // this by two more months on each side. Example: startDato 15 May loads 15 Feb–15
                // Sep.
                LesAvtaler(startDato.AddMonths(-1), startDato.AddMonths(2));
            }
            form.schedulerControl.ActiveViewType = SchedulerViewType.Timeline;
            form.schedulerControl.GoToDate(startDato); //Må settes før "ActivateLastUsedTimeScale();"
            ActivateLastUsedTimeScale();
            // Auto-refresh is restarted last, after the data and time scale are in place.
            form.SetAutoRefresh((int)autoRefreshInterval.TotalMilliseconds);
        }

        /// <summary>
        /// Rebuilds the timeline for the mode the caller has already set. Appointments are not
        /// loaded here, but ClearAll resets the window, so the next VisibleIntervalChanged loads
        /// them.
        /// </summary>
        public override void ChangeActiveViewTypeToTimeline()
        {
            form.BeginSchedulerUpdate();
            form.BeginStorageUpdate();
            ClearAll();
            form.schedulerControl.ActiveViewType = SchedulerViewType.Timeline;
            timeScaleSetupList = LesStdTidsSkalaOppsett();
            GetBrukerValgOppsett();
            LesAlleFridager(form.schedulerControl.WorkDays);
            if (_aktivVisning == SchedulerVisModus.ordreListe)
            {
                HentOrdrer();
            }
            else
            {
                LesMedarbeidereOgAvdelinger();
            }
            form.EndStorageUpdate();
            form.EndSchedulerUpdate();
        }

        /// <summary>
        /// True only for the three listed modes; bemannOrdre and any other mode return false.
        /// </summary>
        private bool DynamiskLesing
        {
            get
            {
                switch (aktivVisning)
                {
                    case SchedulerVisModus.ordreListe:
                    case SchedulerVisModus.medarbeiderListe:
                    case SchedulerVisModus.mineAvtaler:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Parses order resource ids: "O123:J1" gives order 123 and job "J1"; "O123" gives order
        /// 123 and an empty job. Only the text after the first colon up to the next one becomes the
        /// job. Returns false, leaving avtale unchanged, when no id parses.
        /// </summary>
        private bool LesOrdreOgJobb(Appointment appointment, Avtale avtale)
        {
            foreach (object item in appointment.ResourceIds)
            {
                string itemText = item.ToString();
                if (itemText.StartsWith("O"))
                {
                    string itemValue = itemText.Substring(1);
                    if (itemValue.Contains(":"))
                    {
                        string[] itemNumbers = itemValue.Split(':');
                        if (itemNumbers.Length < 2)
                        {
                            continue;
                        }

                        int ordreNo = 0;
                        if (int.TryParse(itemNumbers[0], out ordreNo))
                        {
                            avtale.OrdreNummer = ordreNo;
                            avtale.JobbNummer = itemNumbers[1];
                            return true;
                        }
                    }
                    else
                    {
                        int ordreNo = 0;
                        if (int.TryParse(itemValue, out ordreNo))
                        {
                            avtale.OrdreNummer = ordreNo;
                            avtale.JobbNummer = string.Empty;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only plain "O&lt;number&gt;" ids succeed; an order:job id fails the parse and is
        /// skipped. Returns 0 when nothing matches.
        /// </summary>
        private int LesOrdreNummer(Appointment appointment)
        {
            foreach (object item in appointment.ResourceIds)
            {
                string itemText = item.ToString();
                if (itemText.StartsWith("O"))
                {
                    string itemValue = itemText.Substring(1);
                    int ordreNo = 0;
                    if (int.TryParse(itemValue, out ordreNo))
                    {
                        return ordreNo;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Ids starting with M are parsed from the third character on. If none match, mineAvtaler
        /// falls back to the logged-in employee, and other modes return 0.
        /// </summary>
        private int LesMedarbeiderNummer(Appointment appointment)
        {
            foreach (object item in appointment.ResourceIds)
            {
                string itemText = item.ToString();
                if (itemText.StartsWith("M"))
                {
                    string itemValue = itemText.Substring(2);
                    int medarbNo = 0;
                    if (int.TryParse(itemValue, out medarbNo))
                    {
                        return medarbNo;
                    }
                }
            }
            if (aktivVisning == SchedulerVisModus.mineAvtaler && aktiveMedarbeidere.Count > 0)
            {
                return aktiveMedarbeidere[0].MedarbeiderNummer;
            }
            return 0;
        }

        /// <summary>
        /// Copies times from the appointment and fills owner fields by mode. In bemannOrdre the
        /// appointment becomes an order activity of the active order, but only when one is set.
        /// </summary>
        protected override Avtale LagNyAvtale(Appointment appointment)
        {
            Avtale _avtale = new Avtale();
            _avtale.start = appointment.Start;
            _avtale.slutt = appointment.End;
            switch (aktivVisning)
            {
                case SchedulerVisModus.bemannOrdre:
                    if (aktivOrdre != null)
                    {
                        _avtale.avtaleType = AvtaleType.Ordre_Bemanning;
                        _avtale.OrdreNummer = aktivOrdre.OrdreNummer;
                    }
                    _avtale.MedarbeiderNummer = LesMedarbeiderNummer(appointment);
                    break;
                case SchedulerVisModus.medarbeiderListe:
                case SchedulerVisModus.mineAvtaler:
                    _avtale.MedarbeiderNummer = LesMedarbeiderNummer(appointment);
                    break;
                case SchedulerVisModus.ordreListe:
                    LesOrdreOgJobb(appointment, _avtale);
                    break;
            }
            return _avtale;
        }

        /// <summary>
        /// Nothing is shown if saving fails. A new appointment first gets its resource id so the
        /// form can place it on the right row.
        /// </summary>
        protected override void EtterLagring(Avtale avtale, bool nyAvtale)
        {
            if (!LagreAvtale(avtale))
                return;
            if (nyAvtale)
            {
                SetResourceId(avtale);
                form.LeggTilAvtale(avtale);
            }
            else
            {
                form.AvtaleOppdatert(avtale);
            }
        }

        /// <summary>
        /// Order-date appointments save by updating the order's dates, which requires a plain order
        /// id among the resources. Other appointments are saved through their stored Avtale. In
        /// medarbeiderListe the employee is re-read from the resources, so moving an appointment to
        /// another row reassigns it. Returns false when neither path applies.
        /// </summary>
        public override bool LagreAvtale(Appointment appointment)
        {
            if (LesAvtaleType(appointment) == AvtaleType.Ordre_StartSluttDato) // Ordre
            {
                int ordreNo = LesOrdreNummer(appointment);
                if (ordreNo != 0)
                {
                    return OppdaterOrdreDato(ordreNo, appointment.Start, appointment.End);
                }
            }
            else
            {
                Avtale _avtale = form.HentAvtale(appointment);
                if (_avtale != null)
                {
                    if (aktivVisning == SchedulerVisModus.medarbeiderListe)
                    {
                        _avtale.MedarbeiderNummer = LesMedarbeiderNummer(appointment);
                    }
                    return LagreAvtale(_avtale);
                }
            }
            return false;
        }

        /// <summary>
        /// Only appointments the form can map back to an Avtale are kept. Ids are saved only when
        /// there is at least one, but the count message is shown every time, even for zero.
        /// </summary>
        private void LagreOutlookId(List<Appointment> appointments)
        {
            List<Avtale> _avtaler = new List<Avtale>();
            if (appointments != null)
            {
                foreach (Appointment _appointment in appointments)
                {
                    Avtale _avtale = form.HentAvtale(_appointment);
                    if (_avtale != null)
                    {
                        _avtaler.Add(_avtale);
                    }
                }
            }
            if (_avtaler.Count > 0)
            {
                LagreOutlookId(_avtaler);
            }
            OutlookExportMessage(_avtaler.Count);
        }

        /// <summary>
        /// Fills an empty description from the Outlook subject and a missing employee from the
        /// appointment's resources. The count includes every appointment passed to LagreAvtale,
        /// whatever that call returns.
        /// </summary>
        private void LagreAvtalerFraOutlook(List<Appointment> appointments)
        {
            int _antSaved = 0;
            if (appointments != null && appointments.Count > 0)
            {
                foreach (Appointment _appointment in appointments)
                {
                    Avtale _avtale = form.HentAvtale(_appointment);
                    if (_avtale != null)
                    {
                        if (string.IsNullOrEmpty(_avtale.Beskrivelse) && !string.IsNullOrEmpty(_appointment.Subject))
                        {
                            _avtale.Beskrivelse = _appointment.Subject;
                        }
                        if (_avtale.MedarbeiderNummer == 0)
                        {
                            _avtale.MedarbeiderNummer = LesMedarbeiderNummer(_appointment);
                        }
                        LagreAvtale(_avtale);
                        _antSaved++;
                    }
                }
            }
            OutlookImportMessage(_antSaved);
        }

        private void EksportTilOutlook()
        {
            List<Appointment> _appointments = form.CreateOutlookExporter().Export();
            LagreOutlookId(_appointments);
        }

        private void ImportFraOutlook()
        {
            List<Appointment> _appointments = form.CreateOutlookImporter().Import();
            LagreAvtalerFraOutlook(_appointments);
        }

        /// <summary>
        /// Also resets the read window, so the next read is treated as the first.
        /// </summary>
        public void ClearAll()
        {
            aktiveMedarbeidere.Clear();
            tidligsteDatoLest = DateTime.MaxValue;
            senesteDatoLest = DateTime.MinValue;
            ingenAvtalerLest = true;
            form.TømKalender();
        }
        /// <summary>
        /// The list modes rebuild the timeline and restore the last time scale. mineAvtaler loads
        /// only the logged-in employee and switches to month view, leaving appointment loading to
        /// the next VisibleIntervalChanged. Any other mode leaves the mode unchanged and only
        /// refreshes the buttons.
        /// </summary>
        public void EndreAktivVisning(SchedulerVisModus visning)
        {
            switch (visning)
            {
                case SchedulerVisModus.medarbeiderListe:
                    _aktivVisning = visning;
                    ChangeActiveViewTypeToTimeline();
                    ActivateLastUsedTimeScale();
                    break;
                case SchedulerVisModus.ordreListe:
                    _aktivVisning = visning;
                    ChangeActiveViewTypeToTimeline();
                    ActivateLastUsedTimeScale();
                    break;
                case SchedulerVisModus.mineAvtaler:
                    _aktivVisning = visning;
                    form.BeginSchedulerUpdate();
                    form.BeginStorageUpdate();
                    ClearAll();
                    HentPåloggetMedarbeider();
                    form.SetMonthWiew();
                    form.EndStorageUpdate();
                    form.EndSchedulerUpdate();
                    break;
            }
            form.ButtonsEnable();
        }

        /// <summary>
        /// Prefers the form's selected resource string and falls back to the active view's selected
        /// resource. Returns null when neither is set or the row is not an employee.
        /// </summary>
        protected Medarbeider FinnAktivMedarbeider()
        {
            string _selectedResource = form.GetSelectedResourceString();
            if (string.IsNullOrEmpty(_selectedResource))
            {
                Resource _resource = form.schedulerControl.ActiveView.SelectedResource;
                if (_resource != null)
                {
                    _selectedResource = _resource.Id as string;
                }
                if (string.IsNullOrEmpty(_selectedResource))
                {
                    return null;
                }
            }
            return FinnMedarbeider(_selectedResource);
        }

        /// <summary>
        /// Reads the number from the third character of an id starting with M. An unparsable number
        /// or 0 gives null, so employee number 0 can never be found.
        /// </summary>
        public Medarbeider FinnMedarbeider(string resourceString)
        {
            if (string.IsNullOrEmpty(resourceString))
            {
                return null;
            }
            int _medarbNo = 0;
            if (resourceString.StartsWith("M"))
                int.TryParse(resourceString.Substring(2), out _medarbNo);
            if (_medarbNo == 0)
                return null;
            foreach (Medarbeider medarbeider in aktiveMedarbeidere)
            {
                if (medarbeider.MedarbeiderNummer == _medarbNo)
                {
                    return medarbeider;
                }
            }
            return null;
        }

        /// <summary>
        /// "A7" gives 7 and "A-1" gives -1. Department id 0 is treated as not found.
        /// </summary>
        public MedarbeiderAvdeling FinnAvdeling(string resourceString)
        {
            if (string.IsNullOrEmpty(resourceString))
            {
                return null;
            }
            int _avdelingNr = 0;
            if (resourceString.StartsWith("A"))
                int.TryParse(resourceString.Substring(1), out _avdelingNr);
            if (_avdelingNr == 0)
                return null;
            foreach (MedarbeiderAvdeling avdeling in avdelinger)
            {
                if (avdeling.AvdelingId == _avdelingNr)
                {
                    return avdeling;
                }
            }
            return null;
        }

        /// <summary>
        /// The subclass supplies all storage below; where this class checks, a null return means
        /// nothing was read. A null from LesAvtaler aborts the whole appointment read.
        /// </summary>
        protected abstract List<MedarbeiderAvdeling> LesAlleAvdelinger();
        protected abstract List<Medarbeider> LesAlleMedarbeidere(bool sorterPaaNummer);
        protected abstract bool LagreHovedansvarlig(int medarbeiderNummer, bool erHovedansvarlig);
        protected abstract bool LagreFerdigStatus(int medarbeiderNummer, bool ferdig);
        protected abstract bool SlettOrdreBemanning(Medarbeider medarbeider);
        protected abstract bool LeggTilDeltaker(Medarbeider medarbeider);
        protected abstract SchedulerTimescaleSetup TimeScaleSetup();
        protected abstract List<SchedulerTimescaleSetup> LesStdTidsSkalaOppsett();
        protected abstract SchedulerTimescaleSetup TimeScaleSetup(TimescaleDetailLevel detailLevel);
        protected abstract Medarbeider LesPåloggetMedarbeider();
        protected abstract List<Avtale> LesAvtaler(Medarbeider medarbeider, DateTime startDato, DateTime sluttDato);
        protected abstract List<AvtaleType> LesAvtaleTyper();
        protected abstract List<Ordre> LesOrdrer(int maxAntall);
        protected abstract Ordre LesOrdre(int ordreNummer);
        protected abstract bool OppdaterOrdreDato(int ordrenummer, DateTime startDato, DateTime sluttDato);
        protected abstract void LagreOutlookId(List<Avtale> avtaler);
        protected abstract void OutlookImportMessage(int num);
        protected abstract void OutlookExportMessage(int num);

        /// <summary>
        /// Saves first, and updates the in-memory flag and the grid field only if saving succeeded.
        /// </summary>
        private void SettSomHovedansvarlig(Medarbeider medarbeider, bool erHovedansvarlig)
        {
            if (LagreHovedansvarlig(medarbeider.MedarbeiderNummer, erHovedansvarlig))
            {
                medarbeider.Bemanning.HovedAnsvarlig = erHovedansvarlig;
                string _resourceId = MedarbeiderResourceId(medarbeider.MedarbeiderNummer, medarbeider.Sluttet);
                Resource _res = form.FindResource(_resourceId);
                if (_res != null)
                {
                    _res.CustomFields["HovedAnsvarlig"] = erHovedansvarlig;
                }
            }
        }

        /// <summary>
        /// Acts only for the selected employee when they have an appointment for this order. true
        /// makes them the sole main responsible and clears the flag on every other employee; false
        /// changes nothing.
        /// </summary>
        internal void SettHovedHovedansvarlig(bool verdi)
        {
            Medarbeider _medarbeider = FinnAktivMedarbeider();
            if (_medarbeider == null)
            {
                return;
            }
            List<Avtale> _bemanningsAvtaler = form.HentAvtaler(a => a.avtaleType == AvtaleType.Ordre_Bemanning_Denne && a.MedarbeiderNummer == _medarbeider.MedarbeiderNummer);
            if (_bemanningsAvtaler.Count == 0)
            {
                return;
            }
            if (verdi)
            {
                if (_medarbeider.Bemanning.HovedAnsvarlig)
                {
                    return;
                }
                SettSomHovedansvarlig(_medarbeider, true);
                foreach (Medarbeider _med in aktiveMedarbeidere)
                {
                    if (_med.Bemanning.HovedAnsvarlig && _med.MedarbeiderNummer != _medarbeider.MedarbeiderNummer)
                    {
                        SettSomHovedansvarlig(_med, false);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the finished state, but only for employees already staffed on the order.
        /// </summary>
        private void SettFerdig()
        {
            Medarbeider _medarbeider = FinnAktivMedarbeider();
            if (_medarbeider == null)
            {
                return;
            }
            if (!_medarbeider.Bemanning.ErBemannet)
            {
                return;
            }
            bool _nyFerdigStatus = !_medarbeider.Bemanning.Ferdig;
            SettFerdig(_medarbeider, _nyFerdigStatus);
        }

        /// <summary>
        /// Changes only the in-memory flag and the resource field; no storage method is called
        /// here.
        /// </summary>
        private void FjernHovedansvarligMarkering(Medarbeider medarbeider)
        {
            if (medarbeider.Bemanning.HovedAnsvarlig)
            {
                medarbeider.Bemanning.HovedAnsvarlig = false;
                string _resourceId = MedarbeiderResourceId(medarbeider.MedarbeiderNummer, medarbeider.Sluttet);
                Resource _res = form.FindResource(_resourceId);
                if (_res != null)
                {
                    _res.CustomFields["HovedAnsvarlig"] = medarbeider.Bemanning.HovedAnsvarlig;
                }
            }
        }

        /// <summary>
        /// Same save-then-update pattern as SettSomHovedansvarlig, applied to the Ferdig field.
        /// </summary>
        private void SettFerdig(Medarbeider medarbeider, bool nyFerdigStatus)
        {
            if (LagreFerdigStatus(medarbeider.MedarbeiderNummer, nyFerdigStatus))
            {
                medarbeider.Bemanning.Ferdig = nyFerdigStatus;
                string _resourceId = MedarbeiderResourceId(medarbeider.MedarbeiderNummer, medarbeider.Sluttet);
                Resource _res = form.FindResource(_resourceId);
                if (_res != null)
                {
                    _res.CustomFields["Ferdig"] = nyFerdigStatus;
                }
            }
        }

        /// <summary>
        /// Space toggles, plus adds an appointment, D adds a participant without time, and minus
        /// removes. Any other key falls back to adding an appointment.
        /// </summary>
        public void MerkOrdreDeltaker(Keys key)
        {
            MerkDeltakerKommando merkDeltakerKommando = MerkDeltakerKommando.LeggTilAvtale;
            switch (key)
            {
                case Keys.Space:
                    merkDeltakerKommando = MerkDeltakerKommando.DeltakerToggle;
                    break;
                case Keys.Add:
                    merkDeltakerKommando = MerkDeltakerKommando.LeggTilAvtale;
                    break;
                case Keys.D:
                    merkDeltakerKommando = MerkDeltakerKommando.LeggTilDeltaker;
                    break;
                case Keys.Subtract:
                    merkDeltakerKommando = MerkDeltakerKommando.FjernDeltaker;
                    break;
            }
            MerkOrdreDeltaker(merkDeltakerKommando);
        }

        internal enum MerkDeltakerKommando { LeggTilAvtale, LeggTilDeltaker, FjernDeltaker, DeltakerToggle }

        /// <summary>
        /// Existing appointments for this order stop an add (with a message) and are otherwise
        /// deleted. LeggTilDeltaker then registers the employee without time. The other commands,
        /// only when no appointments existed at the start, first remove a time-less staffing and
        /// then, unless removing, create appointments. Afterwards a staffed employee becomes main
        /// responsible if no one else is.
        /// </summary>
        internal void MerkOrdreDeltaker(MerkDeltakerKommando merkDeltakerKommando)
        {
            Medarbeider _medarbeider = FinnAktivMedarbeider();
            SchedulerViewBase _view = form.schedulerControl.ActiveView;
            // Dereferences aktivOrdre, so this method needs an active order even before the
            // employee check.
            TimeInterval _ordreTid = GetTimeIntervalAktivOrdre();
            Resource _fromResource = _view.SelectedResource;
            if (_medarbeider == null)
            {
                return;
            }
            List<Avtale> _bemanningsAvtaler = form.HentAvtaler(a => a.avtaleType == AvtaleType.Ordre_Bemanning_Denne && a.MedarbeiderNummer == _medarbeider.MedarbeiderNummer);
            if (_bemanningsAvtaler.Count > 0)
            {
                //Slett avtale
                if (merkDeltakerKommando == MerkDeltakerKommando.LeggTilAvtale)
                {
                    MessageBox.Show("Avtale allerede lagret for denne medarbeider!\n\n(Klikk 'Fjern Deltaker' for å fjerne, eller trykk Ordskiller for å slå av/på lagring av avtale.)");
                    return;
                }
                else if (merkDeltakerKommando == MerkDeltakerKommando.LeggTilDeltaker)
                {
                    MessageBox.Show("Avtale allerede lagret for denne deltaker!\nSletter avtale og lagrer deltaker som bemanning uten tidspkt.");
                }
                foreach (Avtale _avtale in _bemanningsAvtaler)
                {
                    // Staffing state and the main-responsible flag are cleared only for
                    // appointments whose deletion succeeded.
                    if (SlettAvtale(_avtale.avtaleId))
                    {
                        _medarbeider.Bemanning.ErBemannet = false;
                        form.FjernAvtale(_avtale);
                        FjernHovedansvarligMarkering(_medarbeider);
                    }
                }
            }
            if (merkDeltakerKommando == MerkDeltakerKommando.LeggTilDeltaker)
            {
                if (!_medarbeider.Bemanning.ErBemannet)
                {
                    //'Sett deltaker'
                    if (LeggTilDeltaker(_medarbeider))
                    {
                        _medarbeider.Bemanning.ErBemannet = true;
                    }
                }
                else
                {
                    MessageBox.Show("Medarbeider er allerede lagret som deltaker på ordren!\n\n(Klikk 'Fjern Deltaker' hvis du ønsker å fjerne fra ordren.)");
                }
            }
            else
            {
                // _bemanningsAvtaler still holds the appointments found at the start, so a toggle
                // that just deleted them does not recreate any here.
                if (_bemanningsAvtaler.Count == 0)
                {
                    if (_medarbeider.Bemanning.ErBemannet)
                    {
                        //Slett-eventuelle-bemanningsavtaler-for-denne-ordren
                        if (SlettOrdreBemanning(_medarbeider))
                        {
                            _medarbeider.Bemanning.ErBemannet = false;
                            FjernHovedansvarligMarkering(_medarbeider);
                            // Turning the toggle into a remove stops the block below from staffing
                            // the employee again, which makes Space a true on/off switch.
                            if (merkDeltakerKommando == MerkDeltakerKommando.DeltakerToggle)
                                merkDeltakerKommando = MerkDeltakerKommando.FjernDeltaker;
                        }
                    }
                    if (merkDeltakerKommando != MerkDeltakerKommando.FjernDeltaker)
                    {
                        // One staffing appointment is created per order activity when activities
                        // exist with a real start; otherwise a single appointment spans the whole
                        // order.
                        if (aktivOrdre.avtaler.Count > 0 && aktivOrdre.avtaler[0].start != DateTime.MinValue)
                        {
                            //Lag en bemanningsavtale for ordreaktivitetene
                            foreach (Avtale _ordreAvtale in aktivOrdre.avtaler)
                            {
                                Avtale _avtale = new Avtale()
                                {
                                    start = _ordreAvtale.start,
                                    slutt = _ordreAvtale.slutt,
                                    OrdreNummer = aktivOrdre.OrdreNummer,
                                    JobbNummer = aktivOrdre.aktivJobb,
                                    KundeNavn = aktivOrdre.KundeNavn,
                                    MedarbeiderNummer = _medarbeider.MedarbeiderNummer,
                                    avtaleType = AvtaleType.Ordre_Bemanning_Denne // Bemanning
                                };
                                if (LagreAvtale(_avtale))
                                {
                                    SetResourceId(_avtale);
                                    _medarbeider.Bemanning.ErBemannet = true;
                                    form.LeggTilAvtale(_avtale);
                                }
                            }
                        }
                        else
                        {
                            Avtale _avtale = new Avtale()
                            {
                                start = aktivOrdre.start,
                                slutt = aktivOrdre.slutt,
                                MedarbeiderNummer = _medarbeider.MedarbeiderNummer,
                                OrdreNummer = aktivOrdre.OrdreNummer,
                                JobbNummer = aktivOrdre.aktivJobb,
                                KundeNavn = aktivOrdre.KundeNavn,
                                avtaleType = AvtaleType.Ordre_Bemanning_Denne // Bemanning
                            };
                            if (LagreAvtale(_avtale))
                            {
                                SetResourceId(_avtale);
                                _medarbeider.Bemanning.ErBemannet = true;
                                form.LeggTilAvtale(_avtale);
                            }
                        }
                    }
                }
            }
            // Makes sure a staffed order always has a main responsible, taking the first staffed
            // employee when nobody holds the flag.
            if (_medarbeider.Bemanning.ErBemannet)
            {
                bool _erHovedansvarligSatt = false;
                //sjekk om det finnes hovedansvarlig i listen
                foreach (Medarbeider _med in aktiveMedarbeidere)
                {
                    if (_med.Bemanning.HovedAnsvarlig)
                    {
                        _erHovedansvarligSatt = true;
                    }
                }
                if (!_erHovedansvarligSatt)
                {
                    SettSomHovedansvarlig(_medarbeider, true);
                }
            }
            // After refreshing, focus returns to the employee's row so the user can keep working
            // from the keyboard.
            form.schedulerControl.RefreshData();
            string _resourceId1 = MedarbeiderResourceId(_medarbeider.MedarbeiderNummer, _medarbeider.Sluttet);
            Resource _toResource = form.GetResourceFromId(_resourceId1);
            form.SetFocusedNode(_toResource);
        }

        /// <summary>
        /// Requires aktivOrdre; throws when no order is active.
        /// </summary>
        public TimeInterval GetTimeIntervalAktivOrdre()
        {
            return new TimeInterval(aktivOrdre.start, aktivOrdre.slutt);
        }

        /// <summary>
        /// Only the staffing view reacts. Any boxed bool matches the bool? test, and the value is
        /// ignored, because SettFerdig toggles the current state.
        /// </summary>
        public override void CellValueChanging(string FieldName, object Value)
        {
            if (aktivVisning == SchedulerVisModus.bemannOrdre && FieldName == "HovedAnsvarlig")
            {
                if (Value is bool)
                {
                    bool _verdi = (bool)Value;
                    SettHovedHovedansvarlig(_verdi);
                }
            }
            else if (aktivVisning == SchedulerVisModus.bemannOrdre && FieldName == "Ferdig")
            {
                if (Value is bool?)
                {
                    SettFerdig();
                }
            }
        }

        /// <summary>
        /// Returns the row of the first appointment for this order whose employee row exists, or
        /// null. It uses the one-argument id overload.
        /// </summary>
        public override Resource GetFirstAssignedResource()
        {
            List<Avtale> _bemanningsAvtaler = form.HentAvtaler(a => a.avtaleType == AvtaleType.Ordre_Bemanning_Denne);
            if (_bemanningsAvtaler.Count > 0)
            {
                foreach (Avtale _avtale in _bemanningsAvtaler)
                {
                    string _resourceString = MedarbeiderResourceId(_avtale.MedarbeiderNummer);
                    Resource _resource = form.GetResourceFromId(_resourceString);
                    if (_resource != null)
                    {
                        return _resource;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Re-reads a single order and replaces all of its appointments in the form; if the order
        /// cannot be read, the form is left as it was.
        /// </summary>
        public void RefreshOrdreAvtaler(int ordreNummer)
        {
            Ordre _ordre = LesOrdre(ordreNummer);
            if (_ordre != null)
            {
                form.BeginSchedulerUpdate();
                form.FjernAvtaler(a => a.OrdreNummer == ordreNummer);
                LeggTilAvtaler(_ordre.avtaler);
                form.EndSchedulerUpdate();
            }
        }

        /// <summary>
        /// Only positive order numbers qualify. The VisOrdre hook does nothing unless overridden,
        /// after which the order's appointments are refreshed.
        /// </summary>
        public bool VisOrdre(Avtale avtale)
        {
            if (avtale != null && avtale.OrdreNummer > 0)
            {
                VisOrdre(avtale.OrdreNummer);
                RefreshOrdreAvtaler(avtale.OrdreNummer);
                form.schedulerControl.RefreshData();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Requires a job number and a known job type before calling the job hook.
        /// </summary>
        public bool VisOrdreJobb(Avtale avtale)
        {
            if (avtale != null && avtale.OrdreNummer > 0 && !string.IsNullOrEmpty(avtale.JobbNummer) && avtale.JobbType != AvtaleJobbType.Ukjent)
            {
                VisOrdreJobb(avtale.OrdreNummer, avtale.JobbNummer);
                form.schedulerControl.RefreshData();
                return true;
            }
            return false;
        }

        /// <summary>
        /// On a day scale, a selection of at least one unit runs from the first day at the setup's
        /// work start to the last day at its work end. For example, 3–5 May (End 6 May 00:00) with
        /// hours 07:00–15:00 gives 3 May 07:00–5 May 15:00. The day scale is tested before the
        /// general SchedulerTimescale case.
        /// </summary>
        public Avtale KnyttNyavtaleTilOrdre(bool NyOrdre)
        {
            Avtale _avtale = null;
            TimelineView _view = form.schedulerControl.TimelineView;
            TimeInterval _nyTid = _view.SelectedInterval;
            Resource _resource = _view.SelectedResource;
            if (_resource != null)
            {
                Medarbeider _medarbeider = FinnMedarbeider(_resource.Id as string);
                if (_medarbeider != null)
                {
                    TimeScale _tidsOppløsning = _view.GetBaseTimeScale();
                    // When the selection is missing or too short, both ends stay at the current
                    // time.
                    DateTime _fraTid = DateTime.Now, _tilTid = _fraTid;
                    if (_nyTid != null)
                    {
                        if (_tidsOppløsning is SchedulerTimescaleDay)
                        {
                            SchedulerTimescaleDay _tidDag = _tidsOppløsning as SchedulerTimescaleDay;
                            if (_nyTid.Duration >= _tidDag.Value)
                            {
                                _fraTid = _nyTid.Start + form.GetActiveTimeScaleSetup().StdWorkStart.TimeOfDay;
                                _tilTid = _nyTid.End.AddDays(-1) + form.GetActiveTimeScaleSetup().StdWorkEnd.TimeOfDay;
                            }
                        }
                        else if (_tidsOppløsning is SchedulerTimescale)
                        {
                            // On other custom scales only a selection longer than one unit is
                            // taken literally; any other scale type is always taken as selected.
                            if (_nyTid.Duration > (_tidsOppløsning as SchedulerTimescale).Value)
                            {
                                _fraTid = _nyTid.Start;
                                _tilTid = _nyTid.End;
                            }
                        }
                        else
                        {
                            _fraTid = _nyTid.Start;
                            _tilTid = _nyTid.End;
                        }
                    }

                    // The subclass creates and saves the appointment; null means nothing is added
                    // to the form.
                    _avtale = OpprettNyAvtaleMotOrdre(NyOrdre, _medarbeider, _fraTid, _tilTid);
                    if (_avtale != null)
                    {
                        SetResourceId(_avtale);
                        form.LeggTilAvtale(_avtale);
                        form.schedulerControl.RefreshData();
                        if (NyOrdre)
                        {
                            VisOrdre(_avtale);
                        }
                    }
                }
            }
            return _avtale;
        }

        private void VelgMineAvtaler()
        {
            EndreAktivVisning(SchedulerVisModus.mineAvtaler);
        }

        private void VelgMedarbeiderListe()
        {
            EndreAktivVisning(SchedulerVisModus.medarbeiderListe);
        }

        private void MerkAvtaleForDeltaker()
        {
            MerkOrdreDeltaker(MerkDeltakerKommando.LeggTilAvtale);
        }

        private void LeggTilOrdreDeltaker()
        {
            MerkOrdreDeltaker(MerkDeltakerKommando.LeggTilDeltaker);
        }

        private void FjernOrdreDeltaker()
        {
            MerkOrdreDeltaker(MerkDeltakerKommando.FjernDeltaker);
        }

        private void MerkSomFerdig()
        {
            SettFerdig();
            form.schedulerControl.RefreshData();
        }

        private void SkrivUtPlan()
        {
            UtskriftGrafiskPlan();
        }

        private void AapneKonfigurasjon()
        {
            KonfigurerPersonalplan();
        }
        /// <summary>
        /// Auto-refresh is paused while the dialog is open and restored afterwards whether or not
        /// anything was saved. After a save, setups and choices are re-read, appointment types are
        /// forced to refresh and the last time scale is applied again.
        /// </summary>
        public void KonfigurerPersonalplan()
        {
            form.SetAutoRefresh(0);
            if (RedigerKonfigurasjon())
            {
                timeScaleSetupList = LesStdTidsSkalaOppsett();
                GetBrukerValgOppsett();
                form.SettAvtaleTyper(true);
                ActivateLastUsedTimeScale();
            }
            form.SetAutoRefresh((int)autoRefreshInterval.TotalMilliseconds);
        }

        private void AapneEgendefinerteFelt()
        {
            RedigerEgendefinerteFelt();
        }

        public abstract bool RedigerKonfigurasjon();
        public abstract void RedigerEgendefinerteFelt();

        /// <summary>
        /// Hooks that do nothing unless a subclass overrides them; VisOrdre(Avtale) and
        /// VisOrdreJobb(Avtale) call them.
        /// </summary>
        protected virtual void VisOrdre(int OrdreNummer)
        {

        }

        protected virtual void VisOrdreJobb(int OrdreNummer, string JobbNummer)
        {

        }

        /// <summary>
        /// LagreBrukerValg is called after lastActiveTimeScaleId or skjulAvdelingerBits change;
        /// GetBrukerValgOppsett is called before resources are built or rebuilt.
        /// </summary>
        public abstract int GetBrukerValgOppsett();
        public abstract bool LagreBrukerValg();
        public abstract void UtskriftGrafiskPlan();
        public abstract Avtale OpprettNyAvtaleMotOrdre(bool NyOrdre, Medarbeider medarbeider, DateTime start, DateTime slutt);
        

        public abstract void RedigerArbeidsdager();

        public abstract void LesAlleFridager(WorkDaysCollection workDays);

        protected abstract string GetSelectedSkinName();
    }
}
