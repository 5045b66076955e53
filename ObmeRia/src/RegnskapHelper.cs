/*
 * Finds the RegnskapsOppsett valid on a given date. The filter keeps setups with GyldigFraDato on
 * or before the date and GyldigTilDato after it, so the range includes its start and excludes its
 * end. It returns the first object read, or null when the read returns null or that object is not
 * a RegnskapsOppsett.
 */
using System;
using SelviVio;

namespace ObmeRia
{
    public static class RegnskapHelper
    {
        public static RegnskapsOppsett OppsettFraDato(IMelrefenClient client, DateTime dato)
        {
            var oppsettFilter = new AndGroup();
            oppsettFilter.Add(new OperatorFilter(RegnskapsOppsettFelt.GyldigFraDato, SelviVio.FilterOperator.LessThanOrEqualTo, new FilterValue(dato)));
            oppsettFilter.Add(new OperatorFilter(RegnskapsOppsettFelt.GyldigTilDato, SelviVio.FilterOperator.GreaterThan, new FilterValue(dato)));
            var readResult = client.Read(RegnskapsOppsett.TypeId, oppsettFilter);
            if (readResult != null)
            {
                return readResult.GetFirstObject() as RegnskapsOppsett;
            }
            return null;
        }
    }
}
