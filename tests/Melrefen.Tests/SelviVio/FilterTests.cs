/*
 * Evaluates filters in memory against one fixed customer through ReadCommand.TestFilter, with no
 * server. The cases cover number operators, case-insensitive text with a trailing star, dates in
 * And and Or groups, fields from another type, and object ids.
 */
using System;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.SelviVioTests
{
    public class FilterTests
    {
        static Kunde LagKunde()
        {
            // The filters below test against these values: number 100, Bergen, this e-mail and an
            // update at 2024-03-05 07:30.
            var kunde = new Kunde { KundeNummer = 100, Epost = "post@eksempel.no" };
            kunde.Adresse.PostSted = "Bergen";
            kunde.SistOppdatert = new MelrefenTimeStamp(new DateTime(2024, 3, 5, 7, 30, 0), "ola");
            return kunde;
        }

        static bool Test(BaseFilter filter)
        {
            // A fresh customer for each call, so no test sees another's changes.
            return new ReadCommand(TypeId.Kunde, filter).TestFilter(LagKunde(), new FilterTester());
        }

        [Theory]
        [InlineData(FilterOperator.eq, 100, true)]
        [InlineData(FilterOperator.eq, 101, false)]
        [InlineData(FilterOperator.ne, 101, true)]
        [InlineData(FilterOperator.ne, 100, false)]
        [InlineData(FilterOperator.gt, 99, true)]
        [InlineData(FilterOperator.gt, 100, false)]
        [InlineData(FilterOperator.ge, 100, true)]
        [InlineData(FilterOperator.lt, 101, true)]
        [InlineData(FilterOperator.lt, 100, false)]
        [InlineData(FilterOperator.le, 99, false)]
        public void Operatorer_sammenlikner_tall(FilterOperator op, int verdi, bool forventet)
        {
            // Against 100: gt 100 is false because it is not strictly greater, and le 99 is false
            // because 100 > 99.
            Assert.Equal(forventet, Test(new OperatorFilter(FeltId.Kunde__Kundenummer, op, new FilterValue(verdi))));
        }

        [Theory]
        [InlineData("bergen", true)]
        [InlineData("Ber*", true)]
        [InlineData("Oslo", false)]
        public void Tekst_sammenliknes_uten_store_bokstaver_og_med_stjerne_som_prefiks(string verdi, bool forventet)
        {
            Assert.Equal(forventet, Test(new OperatorFilter(FeltId.Kunde__PostSted, FilterOperator.eq, new FilterValue(verdi))));
        }

        [Theory]
        [InlineData("Ber*", true)]
        [InlineData("bergen", true)]
        [InlineData("Osl*", false)]
        public void Like_treffer_prefiks_med_stjerne(string verdi, bool forventet)
        {
            Assert.Equal(forventet, Test(new OperatorFilter(FeltId.Kunde__PostSted, FilterOperator.like, new FilterValue(verdi))));
        }

        [Fact]
        public void Tom_filterverdi_mot_tekstfelt_avvises()
        {
            // A null value against a text field gives false, not a match.
            Assert.False(Test(new OperatorFilter(FeltId.Kunde__PostSted, FilterOperator.eq, new FilterValue(null))));
        }

        [Fact]
        public void Datoer_og_grupper()
        {
            var iMars = new AndGroup(
                new OperatorFilter(FeltId.Kunde__SistOppdatertDato, FilterOperator.ge, new FilterValue(new DateTime(2024, 3, 1))),
                new OperatorFilter(FeltId.Kunde__SistOppdatertDato, FilterOperator.lt, new FilterValue(new DateTime(2024, 4, 1))));
            // 2024-03-05 lies within [1 March, 1 April).
            Assert.True(Test(iMars));

            var etterpå = new OperatorFilter(FeltId.Kunde__SistOppdatertDato, FilterOperator.gt, new FilterValue(new DateTime(2024, 3, 5)));
            // The update was at 07:30 on 5 March, yet "after 5 March" is false, so the field is
            // compared without its time of day.
            Assert.False(Test(new AndGroup(iMars, etterpå)));

            var eller = new OrGroup();
            eller.Add(etterpå);
            eller.Add(new OperatorFilter(FeltId.Kunde__Epost, FilterOperator.eq, new FilterValue("post@eksempel.no")));
            Assert.True(Test(eller));
            // An empty Or group matches nothing.
            Assert.False(Test(new OrGroup()));
        }

        [Fact]
        public void Felt_som_objektet_ikke_svarer_på_avvises()
        {
            // A field of another type fails alone, but inside an Or group one matching member is
            // enough.
            Assert.False(Test(new OperatorFilter(FeltId.Ordre__Aktiv, FilterOperator.eq, new FilterValue(true))));

            var eller = new OrGroup();
            eller.Add(new OperatorFilter(FeltId.Ordre__Aktiv, FilterOperator.eq, new FilterValue(true)));
            eller.Add(new OperatorFilter(FeltId.Kunde__Kundenummer, FilterOperator.eq, new FilterValue(100)));
            Assert.True(Test(eller));
        }

        [Fact]
        public void Objektid_filter_treffer_bare_sin_id()
        {
            Assert.True(Test(new ObjectIdFilter(KundeId.Create(100))));
            Assert.False(Test(new ObjectIdFilter(KundeId.Create(101))));
        }
    }
}
