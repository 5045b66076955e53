/*
 * Checks that equal ids are found in a hash set and that two ids with the same number but
 * different type ids are not equal.
 */
using System.Collections.Generic;
using SelviVio;
using Xunit;

namespace Melrefen.Tests.SelviVioTests
{
    public class MelrefenObjectIdTests
    {
        [Fact]
        public void Like_ider_finnes_i_hashsett_og_typen_skiller()
        {
            var ider = new HashSet<MelrefenObjectId> { new EmptyObjectId(TypeId.SmtpConfig), TimeRegistreringId.Create(TypeId.WebTimereg, 5) };

            Assert.Contains(new EmptyObjectId(TypeId.SmtpConfig), ider);
            Assert.Contains(TimeRegistreringId.Create(TypeId.WebTimereg, 5), ider);
            // The same number 5 under another type id must not be found, so the type id takes part
            // in both equality and hashing.
            Assert.DoesNotContain(TimeRegistreringId.Create(TypeId.OrdreTimereg, 5), ider);
            Assert.False(TimeRegistreringId.Create(TypeId.WebTimereg, 5) == TimeRegistreringId.Create(TypeId.OrdreTimereg, 5));
        }
    }
}
