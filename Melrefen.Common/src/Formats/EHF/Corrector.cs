/*
 * Corrects the monetary figures of one UBL invoice, credit note or reminder in place, so that
 * header totals, tax subtotals and line amounts agree. Each constructor stores its document in one
 * of three fields and leaves the other two null, and every method branches on whichever field is
 * non-null. CorrectSums recomputes the payable rounding amount, CorrectMVASums rebuilds the tax
 * totals from the lines, and CorrectLastLine moves the gap between the header line total and the
 * sum of the lines onto a single line. Reminders are supported by CorrectSums only: CorrectMVASums
 * throws for them and CorrectLastLine leaves them unchanged.
 */
using System;
using System.Collections.Generic;

using Melrefen.Common.Formats.EHF.Schemas.Schema.UBL_2;

namespace Melrefen.Common.Formats.EHF
{
	public class Corrector
	{
		/// <summary>
		/// Each constructor fills at most one of these; if a null document is passed, all three are
		/// null, and the public methods then do nothing or throw.
		/// </summary>
		private readonly InvoiceType _invoice;
		private readonly CreditNoteType _creditNote;
		private readonly ReminderType _reminder;

		public Corrector(InvoiceType invoice)
		{
			_invoice = invoice;
			_creditNote = null;
			_reminder = null;
		}

		public Corrector(CreditNoteType creditNote)
		{
			_invoice = null;
			_creditNote = creditNote;
			_reminder = null;
		}

		public Corrector(ReminderType reminder)
		{
			_invoice = null;
			_creditNote = null;
			_reminder = reminder;
		}

		public void CorrectSums()
		{
			// Rounding amount is the payable amount minus the tax-inclusive amount, rounded to two
			// decimals away from zero; e.g. 1000.00 - 999.655 = 0.345 becomes 0.35. With no
			// document set, nothing changes.
			if (_invoice != null)
			{
				_invoice.LegalMonetaryTotal.PayableRoundingAmount.Value =
					_invoice.LegalMonetaryTotal.PayableAmount.Value -
					_invoice.LegalMonetaryTotal.TaxInclusiveAmount.Value;
				_invoice.LegalMonetaryTotal.PayableRoundingAmount.Value = decimal.Round(
					_invoice.LegalMonetaryTotal.PayableRoundingAmount.Value, 2, MidpointRounding.AwayFromZero);
			}
			else if (_creditNote != null)
			{
				_creditNote.LegalMonetaryTotal.PayableRoundingAmount.Value =
					_creditNote.LegalMonetaryTotal.PayableAmount.Value -
					_creditNote.LegalMonetaryTotal.TaxInclusiveAmount.Value;
				_creditNote.LegalMonetaryTotal.PayableRoundingAmount.Value = decimal.Round(
					_creditNote.LegalMonetaryTotal.PayableRoundingAmount.Value, 2, MidpointRounding.AwayFromZero);
			}
			else if (_reminder != null)
			{
				_reminder.LegalMonetaryTotal.PayableRoundingAmount.Value =
					_reminder.LegalMonetaryTotal.PayableAmount.Value - _reminder.LegalMonetaryTotal.TaxInclusiveAmount.Value;
				_reminder.LegalMonetaryTotal.PayableRoundingAmount.Value = decimal.Round(
					_reminder.LegalMonetaryTotal.PayableRoundingAmount.Value, 2, MidpointRounding.AwayFromZero);
			}
		}

		/// <summary>
		/// Sums line amounts per (tax category ID, percent) key; Tuple compares its items by value,
		/// so lines sharing both values add into one entry.
		/// </summary>
		void CorrectMVASums_AddToDictionary(Dictionary<Tuple<string, decimal>, decimal> taxSubTotals, Tuple<string, decimal> key,
			decimal value)
		{
			if (taxSubTotals.ContainsKey(key))
			{
				taxSubTotals[key] += value;
			}
			else
			{
				taxSubTotals.Add(key, value);
			}
		}

		/// <summary>
		/// Only subtotals already present in the document are updated, and only their
		/// TaxableAmount; a subtotal with no matching lines gets zero, and a key with no matching
		/// subtotal is not added.
		/// </summary>
		void CorrectMVASums_CorrectTotals(Dictionary<Tuple<string, decimal>, decimal> taxSubTotals,
			TaxTotalType taxTotal)
		{
			foreach (var taxSubTotal in taxTotal.TaxSubtotal)
			{
				var key = new Tuple<string, decimal>(taxSubTotal.TaxCategory.ID.Value,
					taxSubTotal.TaxCategory.Percent.Value);
				decimal value;
				if (taxSubTotals.TryGetValue(key, out value))
				{
					taxSubTotal.TaxableAmount.Value = decimal.Round(value, 2, MidpointRounding.AwayFromZero);
				}
				else
				{
					taxSubTotal.TaxableAmount.Value = decimal.Zero;
				}
			}
		}

		/// <summary>
		/// Called with dynamic arguments so one body serves invoice and credit note lines; any
		/// other document or line type throws NotImplementedException.
		/// </summary>
		void CorrectMvaSums_Item(dynamic ehf, dynamic ehfLines)
		{
			if (!(ehfLines is InvoiceLineType[]) && !(ehfLines is CreditNoteLineType[]))
				throw new NotImplementedException();
			if (!(ehf is InvoiceType) && !(ehf is CreditNoteType))
				throw new NotImplementedException();
			
			decimal totMVA = 0;
			var taxSubTotals = new Dictionary<Tuple<string, decimal>, decimal>();
			foreach (var line in ehfLines)
			{
				// Lines without a classified tax category are left out of both the subtotals and
				// the tax amount; otherwise only the first category counts.
				if (line.Item.ClassifiedTaxCategory.Length > 0)
				{
					var percent = line.Item.ClassifiedTaxCategory[0].Percent.Value;
					var lineAmount = line.LineExtensionAmount.Value;
					var mva = line.Item.ClassifiedTaxCategory[0].ID.Value;
					var key = new Tuple<string, decimal>(mva, percent);
					var value = lineAmount;
					CorrectMVASums_AddToDictionary(taxSubTotals, key, value);
					// Tax is summed unrounded and rounded once at the end; e.g. 100.00 at 25 and
					// 50.00 at 15 give 25 + 7.5 = 32.50.
					totMVA += lineAmount * percent / 100;
				}
			}
			// Only the first TaxTotal is rewritten; any further tax totals keep their values.
			var taxTotal = ehf.TaxTotal[0];
			CorrectMVASums_CorrectTotals(taxSubTotals, taxTotal);
			taxTotal.TaxAmount.Value = decimal.Round(totMVA, 2, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Reminders, and a corrector with no document, throw here.
		/// </summary>
		public void CorrectMVASums()
		{
			if (_invoice != null)
				CorrectMvaSums_Item(_invoice, _invoice.InvoiceLine);
			else if (_creditNote != null)
				CorrectMvaSums_Item(_creditNote, _creditNote.CreditNoteLine);
			else
				throw new NotImplementedException();
		}

		/// <summary>
		/// Sums line amounts of the document, using Amount for reminder lines; returns zero when no
		/// document is set.
		/// </summary>
		decimal GetTotalSumOfLineAmounts()
		{
			decimal sum = 0;
			if (_invoice != null)
			{
				foreach (var line in _invoice.InvoiceLine)
				{
					sum += line.LineExtensionAmount.Value;
				}
			}
			else if (_creditNote != null)
			{
				foreach (var line in _creditNote.CreditNoteLine)
				{
					sum += line.LineExtensionAmount.Value;
				}
			}
			else if (_reminder != null)
			{
				foreach (var line in _reminder.ReminderLine)
				{
					sum += line.Amount.Value;
				}
			}
			return sum;
		}

		/// <summary>
		/// Picks the last line with a non-zero amount, a name other than "Fakturagebyr" and a first
		/// tax category ID equal to the argument; failing that, the last line with a non-zero
		/// amount; failing both, returns unchanged. Each line tested needs at least one classified
		/// tax category, or indexing throws. Reminders are not handled.
		/// </summary>
		public void CorrectLastLine(string taxCodeOfValidLastLine)
		{
			if (_invoice != null)
			{
				InvoiceLineType matchingLine = null;
				for (int i = _invoice.InvoiceLine.Length - 1; i >= 0; i--)
				{
					if (_invoice.InvoiceLine[i].LineExtensionAmount.Value != decimal.Zero &&
						!_invoice.InvoiceLine[i].Item.Name.Value.Equals("Fakturagebyr") &&
					    _invoice.InvoiceLine[i].Item.ClassifiedTaxCategory[0].ID.Value == taxCodeOfValidLastLine)
					{
						matchingLine = _invoice.InvoiceLine[i];
						break;
					}
				}
				if (matchingLine == null)
				{
					for (int i = _invoice.InvoiceLine.Length - 1; i >= 0; i--)
					{
						if (_invoice.InvoiceLine[i].LineExtensionAmount.Value != decimal.Zero)
						{
							matchingLine = _invoice.InvoiceLine[i];
							break;
						}
					}
					if (matchingLine == null)
						return;
				}
				var totalAmount = _invoice.LegalMonetaryTotal.LineExtensionAmount.Value;
				var quantity = matchingLine.InvoicedQuantity.Value;
				var lineAmount = matchingLine.LineExtensionAmount.Value; 
				var allowanceAmount = matchingLine.AllowanceCharge == null || matchingLine.AllowanceCharge.Length == 0
					? decimal.Zero
					: matchingLine.AllowanceCharge[0].Amount.Value;
				var isCharge = matchingLine.AllowanceCharge == null || matchingLine.AllowanceCharge.Length == 0
					? false
					: matchingLine.AllowanceCharge[0].ChargeIndicator.Value;
				var newLineExtensionAmount = totalAmount - GetTotalSumOfLineAmounts();
				lineAmount = lineAmount + newLineExtensionAmount;
				var newPriceAmountBeforeOrIncludingAllowance = (lineAmount + allowanceAmount * (isCharge ? -1 : 1)) / quantity;

				// Price is rounded before multiplying, as it will be written: 36.67 * 3 = 110.01.
				var roundedPriceThenQuantity =
					decimal.Round(decimal.Round(newPriceAmountBeforeOrIncludingAllowance, 2, MidpointRounding.AwayFromZero) *
					              quantity, 2, MidpointRounding.AwayFromZero);
				
				// Allowance becomes the residual 110.01 - 100.00 = 10.01, so rounded price times
				// quantity minus allowance equals the line amount exactly.
				allowanceAmount = roundedPriceThenQuantity - lineAmount;

				// Flipping both price and quantity keeps their product, so the written price stays
				// non-negative; the line amount keeps its sign.
				if (newPriceAmountBeforeOrIncludingAllowance < decimal.Zero)
				{
					 newPriceAmountBeforeOrIncludingAllowance = newPriceAmountBeforeOrIncludingAllowance * decimal.MinusOne;
					 quantity = quantity * decimal.MinusOne;
					 matchingLine.InvoicedQuantity.Value = quantity;
				}
				matchingLine.LineExtensionAmount.Value = decimal.Round(lineAmount, 2, MidpointRounding.AwayFromZero);
				matchingLine.Price.PriceAmount.Value = decimal.Round(newPriceAmountBeforeOrIncludingAllowance, 2,
					MidpointRounding.AwayFromZero);
				// A zero residual leaves any existing allowance entry untouched.
				if (allowanceAmount != decimal.Zero)
				{
					if (matchingLine.AllowanceCharge != null && matchingLine.AllowanceCharge.Length != 0)
					{
						// A negative residual means price times quantity falls short of the line,
						// so the entry becomes a charge; the stored amount is always positive.
						matchingLine.AllowanceCharge[0].ChargeIndicator.Value = allowanceAmount < decimal.Zero;
						matchingLine.AllowanceCharge[0].Amount.Value = decimal.Round(System.Math.Abs(allowanceAmount), 2,
							MidpointRounding.AwayFromZero);
					}
					else
					{
						// Reached only when there is no entry or an empty array; an empty array is
						// copied into a list and the new entry appended.
						var newAllowance = Factory.CreateAllowanceChargeFromAmount(-allowanceAmount);
						if (matchingLine.AllowanceCharge == null)
							matchingLine.AllowanceCharge = Factory.CreateAllowanceCharges(newAllowance);
						else
						{
							var listAllowances = new List<AllowanceChargeType>();
							listAllowances.AddRange(matchingLine.AllowanceCharge);
							listAllowances.Add(newAllowance);
							matchingLine.AllowanceCharge = Factory.CreateAllowanceCharges(listAllowances);
						}
					}
				}
			}
			else if (_creditNote != null)
			{
				// Same line selection as for invoices, with CreditedQuantity in place of
				// InvoicedQuantity.
				CreditNoteLineType matchingLine = null;
				for (int i = _creditNote.CreditNoteLine.Length - 1; i >= 0; i--)
				{
					if (_creditNote.CreditNoteLine[i].LineExtensionAmount.Value != decimal.Zero &&
					    !_creditNote.CreditNoteLine[i].Item.Name.Value.Equals("Fakturagebyr") &&
					    _creditNote.CreditNoteLine[i].Item.ClassifiedTaxCategory[0].ID.Value ==
					    taxCodeOfValidLastLine)
					{
						matchingLine = _creditNote.CreditNoteLine[i];
						break;
					}
				}
				if (matchingLine == null)
				{
					for (int i = _creditNote.CreditNoteLine.Length - 1; i >= 0; i--)
					{
						if (_creditNote.CreditNoteLine[i].LineExtensionAmount.Value != decimal.Zero)
						{
							matchingLine = _creditNote.CreditNoteLine[i];
							break;
						}
					}
					if (matchingLine == null)
						return;
				}
				var totalAmount = _creditNote.LegalMonetaryTotal.LineExtensionAmount.Value;
				var quantity = matchingLine.CreditedQuantity.Value;
				var lineAmount = matchingLine.LineExtensionAmount.Value;
				var allowanceAmount =
					matchingLine.AllowanceCharge == null || matchingLine.AllowanceCharge.Length == 0
						? decimal.Zero
						: matchingLine.AllowanceCharge[0].Amount.Value;
				var isCharge =
					matchingLine.AllowanceCharge == null || matchingLine.AllowanceCharge.Length == 0
						? false
						: matchingLine.AllowanceCharge[0].ChargeIndicator.Value;
				var newLineExtensionAmount = totalAmount - GetTotalSumOfLineAmounts();
				lineAmount = lineAmount + newLineExtensionAmount;
				var newPriceAmountBeforeOrIncludingAllowance =
					(lineAmount + allowanceAmount * (isCharge ? -1 : 1)) / quantity;

				var roundedPriceThenQuantity =
					decimal.Round(
						decimal.Round(newPriceAmountBeforeOrIncludingAllowance, 2, MidpointRounding.AwayFromZero) *
						quantity, 2, MidpointRounding.AwayFromZero);
				// Residual has the opposite sign to the invoice branch; the charge test below and
				// the factory argument are negated to match, so both branches give the same
				// indicator and amount.
				allowanceAmount = lineAmount - roundedPriceThenQuantity;

				if (newPriceAmountBeforeOrIncludingAllowance < decimal.Zero)
				{
					newPriceAmountBeforeOrIncludingAllowance = newPriceAmountBeforeOrIncludingAllowance * decimal.MinusOne;
					quantity = quantity * decimal.MinusOne;
					matchingLine.CreditedQuantity.Value = quantity;
				}

				matchingLine.LineExtensionAmount.Value = decimal.Round(lineAmount, 2, MidpointRounding.AwayFromZero);
				matchingLine.Price.PriceAmount.Value = decimal.Round(newPriceAmountBeforeOrIncludingAllowance, 2,
					MidpointRounding.AwayFromZero);
				// As for invoices, a zero residual leaves the allowance entries as they are.
				if (allowanceAmount != decimal.Zero)
				{
					if (matchingLine.AllowanceCharge != null && matchingLine.AllowanceCharge.Length != 0)
					{
						matchingLine.AllowanceCharge[0].ChargeIndicator.Value = allowanceAmount > decimal.Zero;
						matchingLine.AllowanceCharge[0].Amount.Value = decimal.Round(System.Math.Abs(allowanceAmount), 2,
							MidpointRounding.AwayFromZero);
					}
					else
					{
						// Argument here equals the negated residual of the invoice branch, since
						// this residual is already reversed.
						var newAllowance = Factory.CreateAllowanceChargeFromAmount(allowanceAmount);
						if (matchingLine.AllowanceCharge == null)
							matchingLine.AllowanceCharge = Factory.CreateAllowanceCharges(newAllowance);
						else
						{
							var listAllowances = new List<AllowanceChargeType>();
							listAllowances.AddRange(matchingLine.AllowanceCharge);
							listAllowances.Add(newAllowance);
							matchingLine.AllowanceCharge = Factory.CreateAllowanceCharges(listAllowances);
						}
					}
				}
			}
		}
	
	}
}
