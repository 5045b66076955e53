/*
 * A FremdriftsPlanDataSource for tests that returns whatever Ordre the test has set. Saving,
 * editing and deleting appointments report false, and printing, refreshing and closing do nothing,
 * so only the reading path touches data.
 */
using System;
using Melrefen.CustomForms;
using Melrefen.CustomForms.Scheduler;

namespace Melrefen.Tests.CustomFormsTests.SchedulerTests
{
    /// <summary>
    /// The progress plan of one order, handed in whole.
    /// </summary>
    class Fremdriftsplan : FremdriftsPlanDataSource
    {
        public Ordre Ordre;

        public Fremdriftsplan(SchedulerForm form) : base(form, Images.GetModernImageList()) { }

        protected override Ordre LesOrdre() { return Ordre; }
        protected override void Utskrift() { }
        /// <summary>
        /// Returning false reports that no edit was made.
        /// </summary>
        protected override bool RedigerAvtale(Avtale avtale, bool readOnly) { return false; }
        protected override bool LagreAvtale(Avtale avtale) { return false; }
        protected override bool SlettAvtale(int avtaleId) { return false; }
        public override void RefriskAvtale(Avtale avtale) { }
        public override void CloseParentPage() { }
    }
}
