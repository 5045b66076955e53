/*
 * Builds UBL 2 object graphs for EHF invoices, credit notes and orders from plain strings,
 * decimals, dates, organisation numbers and code-list objects, using static methods that keep no
 * state between calls. Leaf builders create one schema object and copy a value and its attributes
 * into it. Overloads that take plain values convert them through those leaf builders, fill unused
 * parts with null, and delegate to the overload that takes every schema part. Composite builders
 * nest the results: IDs and names into parties, amounts and tax categories into subtotals and
 * totals, lines, parties and totals into the document. Monetary amounts are rounded to two
 * decimals half away from zero and default to NOK. Lists and single items become arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melrefen.Common.Codes;
using Melrefen.Common.OrgNr;
using SelviVio.OrgNr;
using Melrefen.Common.Formats.EHF.Schemas.Schema.UBL_2;

namespace Melrefen.Common.Formats.EHF
{
	/// <summary>
	/// Holds only static methods and no fields, so calls can come in any order. Objects passed in
	/// are stored by reference, not copied, so changing one after a build also changes the graph
	/// that holds it.
	/// </summary>
	public class Factory
	{
		#region EHF

		/// <summary>
		/// The object goes straight to a new Serializer without any type check here, so any graph
		/// built by this class (invoice, credit note or order) or any other object reaches the
		/// serializer's constructor unchanged.
		/// </summary>
		public static Formats.EHF.ISerializer CreateEHFSerializer(object obj)
		{
			return new Formats.EHF.Serializer(obj);
		}

		#endregion

		#region Common

		/// <summary>
		/// NameType1 is the name element reused for party names, contact names, item names and
		/// financial account names. The string is stored even when null or empty. Callers that must
		/// drop empty names, such as CreateContact, check with IsNullOrEmpty before calling here.
		/// </summary>
		public static NameType1 CreateName1(string name)
		{
			NameType1 n1 = new NameType1();
			n1.Value = name;
			return n1;
		}

		#endregion

		#region PartyName

		/// <summary>
		/// Like every list overload in this class, this only calls ToArray. The new array holds the
		/// same element references, order and duplicates as the list. A null list throws, because
		/// ToArray is called on it directly.
		/// </summary>
		public static PartyNameType[] CreatePartyName(List<PartyNameType> partyNameArray)
		{
			return partyNameArray.ToArray();
		}
		
		/// <summary>
		/// Wraps one name in a PartyName and sends it through the list overload, so the result is
		/// always a one-element array. The name is not checked, so an empty string still produces a
		/// party name with an empty value.
		/// </summary>
		public static PartyNameType[] CreatePartyName(string name)
		{
			PartyNameType partyName = new PartyNameType();
			partyName.Name = CreateName1(name);

			List<PartyNameType> partyNameArray = new List<PartyNameType>() { partyName };
			return CreatePartyName(partyNameArray);
		}

		#endregion

		#region Address
		
		/// <summary>
		/// The country code string comes from the ISO3166 object's GetCodeAsString. The country is
		/// dereferenced without a null check, so the string CreateAddress overload tests it for
		/// null before calling here.
		/// </summary>
		public static CountryType CreateCountry(ISO3166 country)
		{
			CountryType countryType = new CountryType();
			countryType.IdentificationCode = new IdentificationCodeType();
			countryType.IdentificationCode.Value = country.GetCodeAsString();
			return countryType;
		}

		/// <summary>
		/// Returns a one-element array because the schema holds address lines as a repeating
		/// element. The string CreateAddress overload maps its third street argument to this single
		/// line.
		/// </summary>
		public static AddressLineType[] CreateAddressLine(string addressLine)
		{
			AddressLineType addressLineType = new AddressLineType();
			addressLineType.Line = new LineType();
			addressLineType.Line.Value = addressLine;
			return new AddressLineType[] { addressLineType };
		}

		/// <summary>
		/// This and the street, postal zone and city wrappers below store the string as given,
		/// empty or null included. The seven-part CreateAddress is where empty parts get dropped.
		/// </summary>
		public static CountrySubentityType CreateCountrySubentity(string countrySubentity)
		{
			CountrySubentityType countrySubentityType = new CountrySubentityType();
			countrySubentityType.Value = countrySubentity;
			return countrySubentityType;
		}

		public static PostalZoneType CreatePostalZone(string postalZone)
		{
			PostalZoneType postalZoneType = new PostalZoneType();
			postalZoneType.Value = postalZone;
			return postalZoneType;
		}

		public static CityNameType CreateCityName(string city)
		{
			CityNameType cityNameType = new CityNameType();
			cityNameType.Value = city;
			return cityNameType;
		}

		public static AdditionalStreetNameType CreateAdditionalStreetName(string streetname)
		{
			AdditionalStreetNameType streetNameType = new AdditionalStreetNameType();
			streetNameType.Value = streetname;
			return streetNameType;
		}

		public static StreetNameType CreateStreetName(string streetname)
		{
			StreetNameType streetNameType = new StreetNameType();
			streetNameType.Value = streetname;
			return streetNameType;
		}

		/// <summary>
		/// Normalises every part so that a part which is null, or whose Value is null or empty, is
		/// stored as null instead of as an empty element. Country is kept whenever its
		/// IdentificationCode object exists, whatever the code string holds. AddressLine is kept
		/// whenever the array has at least one element, without looking at the line text. Example:
		/// AdditionalStreetName with Value "" and PostalZone with Value "1234" leave
		/// AdditionalStreetName null and keep PostalZone.
		/// </summary>
		public static AddressType CreateAddress(StreetNameType streetname, AdditionalStreetNameType streetname2, AddressLineType[] streetname3, PostalZoneType postalzone, CityNameType city, CountrySubentityType countrySubentity, CountryType country)
		{
			AddressType addressType = new AddressType();
			addressType.StreetName                  = (streetname == null || String.IsNullOrEmpty(streetname.Value)) ? null : streetname;
			addressType.AdditionalStreetName        = (streetname2 == null || String.IsNullOrEmpty(streetname2.Value)) ? null : streetname2;
			addressType.CityName                    = (city == null || String.IsNullOrEmpty(city.Value)) ? null : city;
			addressType.PostalZone                  = (postalzone == null || String.IsNullOrEmpty(postalzone.Value)) ? null : postalzone;
			addressType.CountrySubentity            = (countrySubentity == null || String.IsNullOrEmpty(countrySubentity.Value)) ? null : countrySubentity;
			addressType.Country                     = (country == null || country.IdentificationCode == null) ? null : country;
			// Count() here is the LINQ extension on the array. An empty array becomes null, and a
			// non-empty one is stored as passed.
			addressType.AddressLine                 = (streetname3 == null || streetname3.Count() == 0) ? null : streetname3;

			return addressType;
		}
		
		/// <summary>
		/// Builds a wrapper for every non-null string and lets the seven-part overload drop empty
		/// ones, so null and "" end the same way for street, additional street, postal zone, city
		/// and subentity. The third street line is the exception: "" still yields a one-element
		/// array, which that overload keeps because it checks only the count. Example: ("Main 1",
		/// "", null, "1234", "Town", null, country) sets StreetName, PostalZone, CityName and
		/// Country, and leaves AdditionalStreetName, AddressLine and CountrySubentity null.
		/// </summary>
		public static AddressType CreateAddress(string streetname, string streetname2, string streetname3, string postalzone, string city, string countrySubentity, ISO3166 country)
		{
			StreetNameType streetNameType                   = streetname != null ? CreateStreetName(streetname) : null;
			AdditionalStreetNameType streetName2Type        = streetname2 != null ? CreateAdditionalStreetName(streetname2) : null;
			AddressLineType[] streetName3Type               = streetname3 != null ? CreateAddressLine(streetname3) : null;
			PostalZoneType postalZoneType                   = postalzone != null ? CreatePostalZone(postalzone) : null;
			CityNameType cityNameType                       = city != null ? CreateCityName(city) : null;
			CountrySubentityType countrySubentityType       = countrySubentity != null ? CreateCountrySubentity(countrySubentity) : null;
			// A null ISO3166 gives a null CountryType, so the address has no Country element.
			// CreateCountry is called only for non-null values, because it dereferences its
			// argument.
			CountryType countryType                         = country != null ? CreateCountry(country) : null;

			return CreateAddress(
				streetNameType, 
				streetName2Type, 
				streetName3Type,
				postalZoneType, 
				cityNameType, 
				countrySubentityType, 
				countryType);
		}

		/// <summary>
		/// Same as the full string overload, with no country subentity.
		/// </summary>
		public static AddressType CreateAddress(string streetname, string streetname2, string streetname3, string postalzone, string city, ISO3166 country)
		{
			return CreateAddress(streetname, streetname2, streetname3, postalzone, city, null, country);
		}

		/// <summary>
		/// Neither an address line nor a subentity. A null country passed here gives an address
		/// with no Country, while the four-argument overload below fills in Norway instead.
		/// </summary>
		public static AddressType CreateAddress(string streetname, string streetname2, string postalzone, string city, ISO3166 country)
		{
			return CreateAddress(streetname, streetname2, null, postalzone, city, null, country);
		}

		/// <summary>
		/// Defaults the country to ISO3166 NO through Codes.Factory, so callers that omit the
		/// country always get Norway and never an address without one.
		/// </summary>
		public static AddressType CreateAddress(string streetname, string streetname2, string postalzone, string city)
		{
			return CreateAddress(streetname, streetname2, null, postalzone, city, null, 
				Codes.Factory.CreateISO3166(ISO3166.Codes.NO));
		}

		/// <summary>
		/// Minimal form with street, postal zone and city only. The country again defaults to NO,
		/// and the additional street, line and subentity are left out.
		/// </summary>
		public static AddressType CreateAddress(string streetname, string postalzone, string city)
		{
			return CreateAddress(streetname, null, null, postalzone, city, null, 
				Codes.Factory.CreateISO3166(ISO3166.Codes.NO));
		}

		#endregion
		

		#region Party Identification

		/// <summary>
		/// Same ToArray pattern as the other list overloads: a null list throws, and an empty list
		/// gives an empty array.
		/// </summary>
		public static PartyIdentificationType[] CreatePartyIdentifications(List<PartyIdentificationType> partyIdentifications)
		{
			return partyIdentifications.ToArray();
		}

		/// <summary>
		/// Wraps a single identification in a one-element array. A null argument still produces an
		/// array of length one holding null.
		/// </summary>
		public static PartyIdentificationType[] CreatePartyIdentifications(PartyIdentificationType partyIdentification)
		{
			List<PartyIdentificationType> partyIdentifications = new List<PartyIdentificationType>() { partyIdentification };
			return CreatePartyIdentifications(partyIdentifications);
		}

		/// <summary>
		/// The scheme and agency code objects become strings inside CreateIDType's ISO6523
		/// overload, where a null scheme or agency turns into a null string through ?. rather than
		/// throwing.
		/// </summary>
		public static PartyIdentificationType CreatePartyIdentification(string id, ISO6523 scheme, UNCEFACT3055 schemeAgencyID)
		{
			PartyIdentificationType pit = new PartyIdentificationType();
			pit.ID = CreateIDType(id, scheme, schemeAgencyID);

			return pit;
		}

		/// <summary>
		/// The literal null resolves to UNCEFACT3055 because id is typed string, which picks the
		/// three-part string-id overload above.
		/// </summary>
		public static PartyIdentificationType CreatePartyIdentification(string id, ISO6523 scheme)
		{
			return CreatePartyIdentification(id, scheme, null);
		}

		/// <summary>
		/// Uses the organisation number's numerical form (GetAsNumerical). A null orgnr gives an
		/// identification whose ID Value is null and does not throw.
		/// </summary>
		public static PartyIdentificationType CreatePartyIdentification(IOrgNr orgnr, ISO6523 scheme, UNCEFACT3055 schemeAgencyID)
		{
			return CreatePartyIdentification(orgnr?.GetAsNumerical(), scheme, schemeAgencyID);
		}

		/// <summary>
		/// Same as the overload above with no scheme agency. Still uses the numerical form, and a
		/// null orgnr yields a null Value.
		/// </summary>
		public static PartyIdentificationType CreatePartyIdentification(IOrgNr orgnr, ISO6523 scheme)
		{
			return CreatePartyIdentification(orgnr?.GetAsNumerical(), scheme, null);
		}

		/// <summary>
		/// Defaults the scheme to ISO6523 NO_ORGNR, so the identification always carries that
		/// scheme code whatever the number's nationality, with no agency.
		/// </summary>
		public static PartyIdentificationType CreatePartyIdentification(IOrgNr orgnr)
		{
			ISO6523.Codes isocode = ISO6523.Codes.NO_ORGNR;
			return CreatePartyIdentification(orgnr?.GetAsNumerical(), Codes.Factory.CreateISO6523(isocode), null);
		}

		#endregion

		#region IDType

		/// <summary>
		/// Builds a tax-scheme ID. Value is the tax scheme's code string (VAT in the defaults used
		/// by CreatePartyTaxScheme and CreateTaxCategory), schemeID is the codelist's code string
		/// and schemeName stays null. All three arguments are dereferenced without ?., so none may
		/// be null.
		/// </summary>
		public static IDType CreateIDType(UNECE5153 taxScheme, Codelists schemeID, UNCEFACT3055 schemeAgency)
		{
			return CreateIDType(
				taxScheme.GetCodeAsString(),
				schemeID.GetCodeAsString(),
				null,
				schemeAgency.GetCodeValue());
		}

		/// <summary>
		/// Turns a null scheme or agency into a null string through ?., so partially filled
		/// identifications are allowed.
		/// </summary>
		public static IDType CreateIDType(string id, ISO6523 scheme, UNCEFACT3055 schemeAgencyID)
		{
			return CreateIDType(id, scheme?.GetCodeAsString(), schemeAgencyID?.GetCodeValue());
		}

		/// <summary>
		/// No agency. Passing null for the third string parameter still selects the all-string
		/// overload, because the second argument is already a string.
		/// </summary>
		public static IDType CreateIDType(string id, ISO6523 scheme)
		{
			return CreateIDType(id, scheme?.GetCodeAsString(), null);
		}

		/// <summary>
		/// Value is the tax category's code string and schemeID is the code string of the UNCL5305
		/// entry in Codelists. A null category gives a null Value, while schemeID is still set.
		/// </summary>
		public static IDType CreateIDType(UNCL5305 taxCategoryID)
		{
			return CreateIDType(
				taxCategoryID?.GetCodeAsString(),
				Codes.Factory.CreateCodelists(Codelists.Codes.UNCL5305).GetCodeAsString());
		}

		/// <summary>
		/// Every IDType overload ends here. Value, schemeID and schemeName are copied exactly as
		/// given, null included, with no trimming or validation.
		/// </summary>
		public static IDType CreateIDType(string id, string schemeID, string schemeName, string schemeAgencyID)
		{
			IDType id2 = new IDType();

			id2.Value = id;
			id2.schemeID = schemeID;
			id2.schemeName = schemeName;

			return id2;
		}

		/// <summary>
		/// Fills schemeName with null and keeps the scheme string as schemeID.
		/// </summary>
		public static IDType CreateIDType(string id, string scheme, string schemeAgencyID)
		{
			return CreateIDType(id, scheme, null, schemeAgencyID);
		}

		/// <summary>
		/// Plain scheme with no agency. The call resolves to the all-string overload because scheme
		/// is typed string.
		/// </summary>
		public static IDType CreateIDType(string id, string scheme)
		{
			return CreateIDType(id, scheme, null);
		}

		/// <summary>
		/// The casts are required: a bare CreateIDType(id, null, null) would match both the
		/// (string, ISO6523, UNCEFACT3055) and the (string, string, string) overloads and would not
		/// compile as ambiguous. Invoice IDs, line numbers and document references use this path,
		/// so they carry no scheme attributes.
		/// </summary>
		public static IDType CreateIDType(string id)
		{
			return CreateIDType(id, (string)null, (string)null);
		}

		#endregion

		#region EndpointIDType

		/// <summary>
		/// The endpoint Value is the numerical form of the organisation number, and schemeID is the
		/// ISO6523 code string. Both use ?., so a null orgnr or scheme leaves the matching field
		/// null instead of throwing.
		/// </summary>
		public static EndpointIDType CreateEndpointID(IOrgNr orgnr, ISO6523 scheme, UNCEFACT3055 schemeAgency)
		{
			EndpointIDType endpointID = new EndpointIDType();

			endpointID.Value = orgnr?.GetAsNumerical();
			endpointID.schemeID = scheme?.GetCodeAsString();

			return endpointID;
		}

		/// <summary>
		/// Same as the ISO6523 overload, but schemeID comes from an EAID code object. The
		/// nationality-based overload below produces that EAID.
		/// </summary>
		public static EndpointIDType CreateEndpointID(IOrgNr orgnr, EAID scheme)
		{
			EndpointIDType endpointID = new EndpointIDType();

			endpointID.Value = orgnr?.GetAsNumerical();
			endpointID.schemeID = scheme?.GetCodeAsString();

			return endpointID;
		}

        /// <summary>
        /// Guess nationality from orgnr, and create ENDPOINTID scheme accordingly
        /// </summary>
        /// <param name="orgnr"></param>
        /// <returns></returns>
        public static EndpointIDType CreateEndpointID(IOrgNr orgnr)
		{
			// Maps nationality to an EAID scheme: Norwegian gives Enhetsregisteret, Swedish gives
			// SwedishVATNumber and Danish gives DanishMinistryOfTaxation. A null orgnr makes the
			// switch value null, which matches no case and so also reaches the default.
			EAID scheme = null;

			switch (orgnr?.GetNationality())
			{
				case Nationality.Norwegian:
					scheme = Codes.Factory.CreateEAID(EAID.Codes.Enhetsregisteret);
					break;
				case Nationality.Swedish:
					scheme = Codes.Factory.CreateEAID(EAID.Codes.SwedishVATNumber);
					break;
				case Nationality.Danish:
					scheme = Codes.Factory.CreateEAID(EAID.Codes.DanishMinistryOfTaxation);
					break;

				default:
					// Any nationality other than the three listed throws ArgumentException instead
					// of returning an endpoint without a scheme, unlike CreateCompanyID(IOrgNr),
					// which falls back to no scheme. When orgnr is null, the concatenated null
					// adds nothing after the message text.
					throw new ArgumentException("Klarer ikke avlede nasjonalitet fra gitt organisasjonsnummer: " + orgnr?.GetAsAlphaNumerical());
			}

			// Goes through the EAID overload, so the endpoint Value is the numerical form of the
			// number.
			return CreateEndpointID(orgnr, scheme);
		}

		#endregion

		#region Party

		/// <summary>
		/// Stores all seven parts by reference with no checks. Null parts stay null, and arrays are
		/// not copied, so later changes to them show up in the party.
		/// </summary>
		public static PartyType CreateParty(EndpointIDType endpointID, PartyIdentificationType[] partyIdentification, PartyNameType[] partyName, AddressType postalAddress, PartyTaxSchemeType[] partyTaxScheme, PartyLegalEntityType[] partyLegalEntity, ContactType contact)
		{
			PartyType partyType = new PartyType();

			partyType.EndpointID = endpointID;
			partyType.PartyIdentification = partyIdentification;
			partyType.PartyName = partyName;
			partyType.PostalAddress = postalAddress;
			partyType.PartyTaxScheme = partyTaxScheme;
			partyType.PartyLegalEntity = partyLegalEntity;
			partyType.Contact = contact;

			return partyType;
		}

		/// <summary>
		/// Stores the three prepared parts as given. Any of them may be null.
		/// </summary>
		public static ContactType CreateContact(NameType1 name, TelephoneType telephone, ElectronicMailType email)
		{
			ContactType contact = new ContactType();
			contact.Name            = name;
			contact.Telephone       = telephone;
			contact.ElectronicMail  = email;
			return contact;
		}

		/// <summary>
		/// Null or empty strings become null parts, so a contact can come back with all three parts
		/// null. A ContactType object is still always returned, never null.
		/// </summary>
		public static ContactType CreateContact(string name, string telephone, string email)
		{
			NameType1 nameType = String.IsNullOrEmpty(name) ? null : CreateName1(name);
			TelephoneType telephoneType = String.IsNullOrEmpty(telephone) ? null : CreateTelephone(telephone);
			ElectronicMailType emailType = String.IsNullOrEmpty(email) ? null : CreateElectronicMail(email);

			return CreateContact(
				nameType,
				telephoneType,
				emailType);
		}

		/// <summary>
		/// Name-only contact. An empty name still returns a ContactType, with a null Name.
		/// </summary>
		public static ContactType CreateContact(string name)
		{
			NameType1 nameType = String.IsNullOrEmpty(name) ? null : CreateName1(name);

			return CreateContact(
				nameType,
				null,
				null);
		}
		
		/// <summary>
		/// Stores the telephone string unchanged, with no formatting or validation.
		/// </summary>
		public static TelephoneType CreateTelephone(string telephone)
		{
			TelephoneType telephoneType = new TelephoneType();
			telephoneType.Value = telephone;
			return telephoneType;
		}
		
		/// <summary>
		/// Stores the address string unchanged and does not validate it.
		/// </summary>
		public static ElectronicMailType CreateElectronicMail(string email)
		{
			ElectronicMailType emailType = new ElectronicMailType();
			emailType.Value = email;
			return emailType;
		}

		/// <summary>
		/// Registration name, company ID and registration address are stored as given. Any of them
		/// may be null.
		/// </summary>
		public static PartyLegalEntityType CreatePartyLegalEntity(RegistrationNameType registrationName, CompanyIDType companyID, AddressType address)
		{
			PartyLegalEntityType partyLegalEntityType = new PartyLegalEntityType();
			partyLegalEntityType.RegistrationName = registrationName;
			partyLegalEntityType.CompanyID = companyID;
			partyLegalEntityType.RegistrationAddress = address;
			return partyLegalEntityType;
		}

		/// <summary>
		/// Same as the three-part overload, with no registration address.
		/// </summary>
		public static PartyLegalEntityType CreatePartyLegalEntity(RegistrationNameType registrationName, CompanyIDType companyID)
		{
			return CreatePartyLegalEntity(registrationName, companyID, null);
		}

		public static CompanyLegalFormType CreateCompanyLegalForm(string companyLegalForm)
		{
			CompanyLegalFormType companyLegalForm1 = new CompanyLegalFormType();
			companyLegalForm1.Value = companyLegalForm;
			return companyLegalForm1;
		}

		public static RegistrationNameType CreateRegistrationName(string registrationName)
		{
			RegistrationNameType registrationName2 = new RegistrationNameType();
			registrationName2.Value = registrationName;
			return registrationName2;
		}

		/// <summary>
		/// Same ToArray pattern: a null list throws and an empty list gives an empty array.
		/// </summary>
		public static PartyLegalEntityType[] CreatePartyLegalEntities(List<PartyLegalEntityType> partyLegalEntites)
		{
			return partyLegalEntites.ToArray();
		}

		/// <summary>
		/// Wraps a single legal entity in a one-element array.
		/// </summary>
		public static PartyLegalEntityType[] CreatePartyLegalEntities(PartyLegalEntityType partyLegalEntity)
		{
			List<PartyLegalEntityType> partyLegalEntites = new List<PartyLegalEntityType>() { partyLegalEntity };
			return CreatePartyLegalEntities(partyLegalEntites);
		}


		#endregion

		#region PartyTaxScheme

		/// <summary>
		/// Pairs a company ID with a tax scheme. Both are stored by reference and may be null.
		/// </summary>
		public static PartyTaxSchemeType CreatePartyTaxScheme(CompanyIDType companyID, TaxSchemeType taxScheme)
		{
			PartyTaxSchemeType pts = new PartyTaxSchemeType();

			pts.CompanyID = companyID;
			pts.TaxScheme = taxScheme;

			return pts;
		}

		/// <summary>
		/// Two arguments match only the (IOrgNr, EAID) CreateCompanyID overload, so the null scheme
		/// there makes the Value the compact formatted number and leaves schemeID null. The tax
		/// scheme ID is built from the three code objects, none of which may be null.
		/// </summary>
		public static PartyTaxSchemeType CreatePartyTaxScheme(IOrgNr companyID, UNECE5153 taxScheme, Codelists schemeID, UNCEFACT3055 schemeAgency)
		{
			CompanyIDType cid = CreateCompanyID(companyID, null);
			TaxSchemeType ts = CreateTaxScheme(taxScheme, schemeID, schemeAgency);

			return CreatePartyTaxScheme(cid, ts);
		}
		
		/// <summary>
		/// The company ID here carries the ISO6523 code's text, not an organisation number. The tax
		/// scheme ID is the literal "TAX" with no scheme attributes, built through the plain-string
		/// IDType path.
		/// </summary>
		public static PartyTaxSchemeType CreatePartyTaxScheme(ISO6523 code)
		{
			CompanyIDType cid = CreateCompanyID(code);
			// CreateCompanyID(ISO6523) sets schemeID from the code. Clearing it here leaves only
			// the text value in the company ID.
			cid.schemeID = null;

			IDType id = CreateIDType("TAX");
			TaxSchemeType ts = CreateTaxScheme(id);

			return CreatePartyTaxScheme(cid, ts);
		}

		/// <summary>
		/// Defaults to the VAT tax scheme, the UNECE5153 codelist and the UNECE agency. This is the
		/// same triple CreateTaxCategory uses, so party and line tax schemes match.
		/// </summary>
		public static PartyTaxSchemeType CreatePartyTaxScheme(IOrgNr companyID)
		{
			return CreatePartyTaxScheme(
				companyID, 
				Codes.Factory.CreateUNECE5153(UNECE5153.Codes.VAT),
				Codes.Factory.CreateCodelists(Codelists.Codes.UNECE5153),
				Codes.Factory.CreateUNCEFACT3055(UNCEFACT3055.Codes.UNECE));
		}

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static PartyTaxSchemeType[] CreatePartyTaxSchemes(List<PartyTaxSchemeType> partyTaxSchemes)
		{
			return partyTaxSchemes.ToArray();
		}
		
		/// <summary>
		/// Builds one VAT party tax scheme from the number and wraps it in a one-element array.
		/// </summary>
		public static PartyTaxSchemeType[] CreatePartyTaxSchemes(IOrgNr companyID)
		{
			List<PartyTaxSchemeType> partyTaxSchemes = new List<PartyTaxSchemeType>() { CreatePartyTaxScheme(companyID) };
			return CreatePartyTaxSchemes(partyTaxSchemes);
		}
		
		/// <summary>
		/// Stores the ID by reference. A null ID gives a tax scheme with no ID.
		/// </summary>
		public static TaxSchemeType CreateTaxScheme(IDType id)
		{
			TaxSchemeType ts = new TaxSchemeType();
			ts.ID = id;
			return ts;
		}

		/// <summary>
		/// Builds the ID from the three code objects first, so all three must be non-null.
		/// </summary>
		public static TaxSchemeType CreateTaxScheme(UNECE5153 taxScheme, Codelists schemeID, UNCEFACT3055 schemeAgency)
		{
			IDType id = CreateIDType(taxScheme, schemeID, schemeAgency);
			return CreateTaxScheme(id);
		}

		#endregion

		#region CompanyID

		/// <summary>
		/// With an ISO6523 scheme, the Value is always the compact formatted number, even when a
		/// scheme is given. This differs from the EAID overload below, which switches to the
		/// numerical form.
		/// </summary>
		public static CompanyIDType CreateCompanyID(IOrgNr orgnr, ISO6523 scheme, UNCEFACT3055 schemeAgency)
		{
			CompanyIDType id = new CompanyIDType();
			id.Value = orgnr?.GetCompactFormatted();
			id.schemeID = scheme?.GetCodeAsString();
			return id;
		}

		/// <summary>
		/// The number's form depends on the scheme: a null scheme gives the compact formatted form,
		/// and a non-null scheme gives the numerical form plus schemeID. Example: the same
		/// Norwegian number with Enhetsregisteret produces the numerical value and that scheme
		/// code, while with no scheme it produces the compact formatted string and no schemeID.
		/// </summary>
		public static CompanyIDType CreateCompanyID(IOrgNr orgnr, EAID scheme)
		{
			CompanyIDType id = new CompanyIDType();

			id.Value = scheme == null ? orgnr?.GetCompactFormatted() : orgnr?.GetAsNumerical();
			id.schemeID = scheme?.GetCodeAsString();

			return id;
		}

		/// <summary>
		/// Value and schemeID both come from the ISO6523 code: its text and its code string. A null
		/// code leaves both null.
		/// </summary>
		public static CompanyIDType CreateCompanyID(ISO6523 scheme)
		{
			CompanyIDType id = new CompanyIDType();
			id.Value = scheme?.GetText();
			id.schemeID = scheme?.GetCodeAsString();
			return id;
		}

        /// <summary>
        /// Guess nationality from orgnr, and create schemeID accordingly
        /// </summary>
        /// <param name="orgnr"></param>
        /// <returns></returns>
        public static CompanyIDType CreateCompanyID(IOrgNr orgnr)
		{
			// Uses the same nationality-to-EAID mapping as CreateEndpointID, but an unknown
			// nationality or a null orgnr leaves eaid null instead of throwing. The company ID
			// then holds the compact formatted number with no schemeID, or a null Value when orgnr
			// is null.
			EAID eaid = null;

			switch (orgnr?.GetNationality())
			{
				case Nationality.Norwegian:
					eaid = Codes.Factory.CreateEAID(EAID.Codes.Enhetsregisteret);
					break;
				case Nationality.Swedish:
					eaid = Codes.Factory.CreateEAID(EAID.Codes.SwedishVATNumber);
					break;
				case Nationality.Danish:
					eaid = Codes.Factory.CreateEAID(EAID.Codes.DanishMinistryOfTaxation);
					break;

				default:
					break;
			}

			// Passes the possibly null EAID on, so the choice between compact formatted and
			// numerical form is made in that overload.
			return CreateCompanyID(orgnr, eaid);
		}

		#endregion

		/// <summary>
		/// Wraps the party by reference. The same factory serves both invoice and order customer
		/// parties.
		/// </summary>
		public static CustomerPartyType CreateCustomerParty(PartyType party)
		{
			CustomerPartyType customerPartyType = new CustomerPartyType();
			customerPartyType.Party = party;
			return customerPartyType;
		}

		#region Period

		/// <summary>
		/// Stores the dates and description codes as given. Any of them may be null.
		/// </summary>
		public static PeriodType CreatePeriod(StartDateType startDate, EndDateType endDate, DescriptionCodeType[] descriptionCode)
		{
			PeriodType periodType = new PeriodType();
			periodType.StartDate = startDate;
			periodType.EndDate = endDate;
			periodType.DescriptionCode = descriptionCode;
			return periodType;
		}

		#endregion

		#region OrderReference

		/// <summary>
		/// Stores both IDs by reference. A null sales order ID means the element is absent.
		/// </summary>
		public static OrderReferenceType CreateOrderReference(IDType id, SalesOrderIDType salesOrderID)
		{
			OrderReferenceType orderReferenceType = new OrderReferenceType();
			orderReferenceType.ID = id;
			orderReferenceType.SalesOrderID = salesOrderID;
			return orderReferenceType;
		}

		/// <summary>
		/// The order ID is always wrapped, even when null or empty. The sales order ID is wrapped
		/// only when non-empty, so "" becomes null.
		/// </summary>
		public static OrderReferenceType CreateOrderReference(string id, string salesOrderID)
		{
			IDType id2 = CreateIDType(id);
			SalesOrderIDType salesOrderID2 = !String.IsNullOrEmpty(salesOrderID) ? CreateSalesOrderID(salesOrderID) : null;

			return CreateOrderReference(
				id2,
				salesOrderID2);
		}

		/// <summary>
		/// Order reference with no sales order ID.
		/// </summary>
		public static OrderReferenceType CreateOrderReference(string id)
		{
			IDType id2 = CreateIDType(id);

			return CreateOrderReference(
				id2,
				null);
		}

		#endregion

		#region CustomerReference

		/// <summary>
		/// Stores the reference string as given, with no empty check.
		/// </summary>
		public static CustomerReferenceType CreateCustomerReference(string reference)
		{
			CustomerReferenceType customerReferenceType = new CustomerReferenceType();
			customerReferenceType.Value = reference;
			return customerReferenceType;
		}

		#endregion
		
		/// <summary>
		/// Stores the sales order ID string as given. CreateOrderReference filters empties before
		/// calling here.
		/// </summary>
		public static SalesOrderIDType CreateSalesOrderID(string salesOrderID)
		{
			SalesOrderIDType salesOrderIDType = new SalesOrderIDType();
			salesOrderIDType.Value = salesOrderID;
			return salesOrderIDType;
		}

		#region BillingReference

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static BillingReferenceType[] CreateBillingReferences(List<BillingReferenceType> billingReferences)
		{
			return billingReferences.ToArray();
		}

		/// <summary>
		/// Builds one billing reference from an invoice ID string and wraps it in a one-element
		/// array.
		/// </summary>
		public static BillingReferenceType[] CreateBillingReferences(string invoiceID)
		{
			List<BillingReferenceType> billingReferences = new List<BillingReferenceType>() { CreateBillingReference(invoiceID) };
			return CreateBillingReferences(billingReferences);
		}

		/// <summary>
		/// Chain from invoice ID string to plain IDType, then to a document reference holding only
		/// that ID, then to a billing reference. Issue date, type and attachment stay null.
		/// </summary>
		public static BillingReferenceType CreateBillingReference(string invoiceID)
		{
			IDType id = CreateIDType(invoiceID);
			DocumentReferenceType documentReference = CreateDocumentReference(id);
			BillingReferenceType billingReference = CreateBillingReference(documentReference);

			return billingReference;
		}

		/// <summary>
		/// Places the document reference in InvoiceDocumentReference, the only slot this builder
		/// fills.
		/// </summary>
		public static BillingReferenceType CreateBillingReference(DocumentReferenceType documentReference)
		{
			BillingReferenceType billingReferenceType = new BillingReferenceType();
			billingReferenceType.InvoiceDocumentReference = documentReference;
			return billingReferenceType;
		}

		#endregion

		#region DocumentReference

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static DocumentReferenceType[] CreateDocumentReferences(List<DocumentReferenceType> documentReferences)
		{
			return documentReferences.ToArray();
		}

		/// <summary>
		/// One document reference built from an ID string, holding only the ID, wrapped in a
		/// one-element array.
		/// </summary>
		public static DocumentReferenceType[] CreateDocumentReferences(string documentReference)
		{
			List<DocumentReferenceType> documentReferences = new List<DocumentReferenceType>() { CreateDocumentReference(documentReference) };
			return CreateDocumentReferences(documentReferences);
		}

		/// <summary>
		/// Full builder: every part is stored by reference, and nulls mean absent elements.
		/// </summary>
		public static DocumentReferenceType CreateDocumentReference(IDType id, IssueDateType issueDate, DocumentTypeType documentType, DocumentTypeCodeType documentTypeCode, DocumentDescriptionType[] documentDescriptions, AttachmentType attachment)
		{
			DocumentReferenceType documentReferenceType = new DocumentReferenceType();
			documentReferenceType.ID = id;
			documentReferenceType.IssueDate = issueDate;
			documentReferenceType.DocumentType = documentType;
			documentReferenceType.DocumentTypeCode = documentTypeCode;
			documentReferenceType.DocumentDescription = documentDescriptions;
			documentReferenceType.Attachment = attachment;
			return documentReferenceType;
		}

		/// <summary>
		/// ID and issue date only. The type, type code, descriptions and attachment stay null.
		/// </summary>
		public static DocumentReferenceType CreateDocumentReference(IDType id, IssueDateType issueDate)
		{
			return CreateDocumentReference(
				id,
				issueDate,
				null,
				null,
				null,
				null);
		}

		/// <summary>
		/// The description is always wrapped into a one-element array, even when null or empty. The
		/// ID goes through the plain-string IDType path.
		/// </summary>
		public static DocumentReferenceType CreateDocumentReference(string id, string documentDescription)
		{
			IDType id2 = CreateIDType(id);
			DocumentDescriptionType[] documentDescriptions = CreateDocumentDescriptions(documentDescription);

			return CreateDocumentReference(
				id2,
				null,
				null,
				null,
				documentDescriptions,
				null);
		}

		/// <summary>
		/// ID-only document reference. The ID object is used as passed.
		/// </summary>
		public static DocumentReferenceType CreateDocumentReference(IDType id)
		{
			return CreateDocumentReference(
				id,
				null,
				null,
				null,
				null,
				null);
		}

		/// <summary>
		/// Same as the IDType overload, after wrapping the string with no scheme attributes.
		/// </summary>
		public static DocumentReferenceType CreateDocumentReference(string id)
		{
			IDType id2 = CreateIDType(id);

			return CreateDocumentReference(
				id2,
				null,
				null,
				null,
				null,
				null);
		}

		#endregion

		#region DocumentTypeType

		/// <summary>
		/// Stores the document type text unchanged.
		/// </summary>
		public static DocumentTypeType CreateDocumentType(string documentType)
		{
			DocumentTypeType documentTypeType = new DocumentTypeType();
			documentTypeType.Value = documentType;
			return documentTypeType;
		}

		#endregion

		#region DocumentDescriptionType

		/// <summary>
		/// Stores the description string unchanged, empty or null included.
		/// </summary>
		public static DocumentDescriptionType CreateDocumentDescription(string documentDescription)
		{
			DocumentDescriptionType documentDescriptionType = new DocumentDescriptionType();
			documentDescriptionType.Value = documentDescription;
			return documentDescriptionType;
		}
		
		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static DocumentDescriptionType[] CreateDocumentDescriptions(List<DocumentDescriptionType> documentDescriptions)
		{
			return documentDescriptions.ToArray();
		}

		/// <summary>
		/// Wraps one description in a one-element array.
		/// </summary>
		public static DocumentDescriptionType[] CreateDocumentDescriptions(DocumentDescriptionType documentDescription)
		{
			List<DocumentDescriptionType> documentDescriptions = new List<DocumentDescriptionType>() { documentDescription };
			return CreateDocumentDescriptions(documentDescriptions);
		}
		
		/// <summary>
		/// Converts the string and then wraps it, so a null string still yields an array of one
		/// description with a null value.
		/// </summary>
		public static DocumentDescriptionType[] CreateDocumentDescriptions(string documentDescription)
		{
			DocumentDescriptionType theDescription = CreateDocumentDescription(documentDescription);
			return CreateDocumentDescriptions(theDescription);
		}

		#endregion

		#region IssueDateType

		/// <summary>
		/// Stores the DateTime as given. Any time-of-day part is neither cut off nor converted
		/// here.
		/// </summary>
		public static IssueDateType CreateIssueDate(DateTime issueDate)
		{
			IssueDateType issueDateType = new IssueDateType();
			issueDateType.Value = issueDate;
			return issueDateType;
		}

		#endregion

		#region EmbeddedDocumentBinaryObjectType

		/// <summary>
		/// The byte array is stored by reference, not copied, so changing it afterwards changes the
		/// embedded document. The mime code and file name are stored unchecked.
		/// </summary>
		public static EmbeddedDocumentBinaryObjectType CreateEmbeddedDocumentBinaryObject(byte[] data, string mimeCode, string filename)
		{
			EmbeddedDocumentBinaryObjectType embeddedDocumentBinaryObject = new EmbeddedDocumentBinaryObjectType();
			embeddedDocumentBinaryObject.Value = data;
			embeddedDocumentBinaryObject.mimeCode = mimeCode;
			embeddedDocumentBinaryObject.filename = filename;
			return embeddedDocumentBinaryObject;
		}

		public static EmbeddedDocumentBinaryObjectType CreateEmbeddedDocumentBinaryObject(byte[] data, string filename)
		{
			// Default PDF
			return CreateEmbeddedDocumentBinaryObject(data, "application/pdf", filename);
		}

		#endregion

		#region ExternalReferenceType

		/// <summary>
		/// Converts the string to a URIType first. The URI is not parsed or validated.
		/// </summary>
		public static ExternalReferenceType CreateExternalReference(string uri)
		{
			URIType uriType = CreateURI(uri);
			return CreateExternalReference(uriType);
		}

		/// <summary>
		/// Stores the URI by reference. A null URI gives an external reference with no URI.
		/// </summary>
		public static ExternalReferenceType CreateExternalReference(URIType uri)
		{
			ExternalReferenceType externalReferenceType = new ExternalReferenceType();
			externalReferenceType.URI = uri;
			return externalReferenceType;
		}

		#endregion

		#region URIType

		/// <summary>
		/// Stores the URI text unchanged.
		/// </summary>
		public static URIType CreateURI(string uri)
		{
			URIType uri2 = new URIType();
			uri2.Value = uri;
			return uri2;
		}

		#endregion

		#region AttachmentType

		/// <summary>
		/// Embeds the bytes with the default mime type from CreateEmbeddedDocumentBinaryObject and
		/// sets no external reference.
		/// </summary>
		public static AttachmentType CreateAttachment(byte[] embeddedData, string filename)
		{
			EmbeddedDocumentBinaryObjectType embeddedData2 = CreateEmbeddedDocumentBinaryObject(embeddedData, filename);
			return CreateAttachment(embeddedData2);
		}

		/// <summary>
		/// Embedded data only. The external reference is null.
		/// </summary>
		public static AttachmentType CreateAttachment(EmbeddedDocumentBinaryObjectType embeddedData)
		{
			return CreateAttachment(embeddedData, null);
		}

		/// <summary>
		/// Both the embedded data and the external reference may be set at once. Neither is checked
		/// here.
		/// </summary>
		public static AttachmentType CreateAttachment(EmbeddedDocumentBinaryObjectType embeddedData, ExternalReferenceType externalReference)
		{
			AttachmentType attachmentType = new AttachmentType();
			attachmentType.EmbeddedDocumentBinaryObject = embeddedData;
			attachmentType.ExternalReference = externalReference;
			return attachmentType;
		}

		/// <summary>
		/// External reference only. The embedded data is null.
		/// </summary>
		public static AttachmentType CreateAttachment(ExternalReferenceType externalReference)
		{
			return CreateAttachment(null, externalReference);
		}

		/// <summary>
		/// Wraps the string as an external URI reference and leaves the embedded data null.
		/// </summary>
		public static AttachmentType CreateAttachment(string externalReference)
		{
			ExternalReferenceType externalReference2 = CreateExternalReference(externalReference);
			return CreateAttachment(null, externalReference2);
		}

		#endregion

		#region ProjectReferenceType

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static ProjectReferenceType[] CreateProjectReferences(List<ProjectReferenceType> projectReferences)
		{
			return projectReferences.ToArray();
		}
		
		/// <summary>
		/// Stores the ID by reference.
		/// </summary>
		public static ProjectReferenceType CreateProjectReference(IDType id)
		{
			ProjectReferenceType projectReferenceType = new ProjectReferenceType();
			projectReferenceType.ID = id;
			return projectReferenceType;
		}

		/// <summary>
		/// The project ID string becomes a plain IDType with no scheme attributes.
		/// </summary>
		public static ProjectReferenceType CreateProjectReference(string id)
		{
			IDType id2 = CreateIDType(id);

			return CreateProjectReference(
				id2);
		}

		#endregion

		/// <summary>
		/// Wraps the party by reference. Invoice, credit note and order suppliers share this
		/// builder.
		/// </summary>
		public static SupplierPartyType CreateSupplierParty(PartyType party)
		{
			SupplierPartyType supplierPartyType = new SupplierPartyType();
			supplierPartyType.Party = party;
			return supplierPartyType;
		}

		#region DeliveryType

		/// <summary>
		/// Stores the date, location and delivery party as given. Any of them may be null.
		/// </summary>
		public static DeliveryType CreateDelivery(ActualDeliveryDateType deliveryDate, LocationType1 location, PartyType deliveryParty)
		{
			DeliveryType deliveryType = new DeliveryType();
			deliveryType.ActualDeliveryDate = deliveryDate;
			deliveryType.DeliveryLocation = location;
			deliveryType.DeliveryParty = deliveryParty;
			return deliveryType;
		}

		/// <summary>
		/// The location gets the address but no ID. No delivery party is set.
		/// </summary>
		public static DeliveryType CreateDelivery(DateTime deliveryDate, AddressType address)
		{
			ActualDeliveryDateType actualDeliveryDate = CreateActualDeliveryDate(deliveryDate);
			LocationType1 location = CreateLocation(null, address);

			return CreateDelivery(
				actualDeliveryDate,
				location,
				null);
		}

		/// <summary>
		/// Address-only delivery with no actual delivery date.
		/// </summary>
		public static DeliveryType CreateDelivery(AddressType address)
		{
			LocationType1 location = CreateLocation(null, address);

			return CreateDelivery(
				null,
				location,
				null);
		}

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static DeliveryType[] CreateDeliveries(List<DeliveryType> deliveries)
		{
			return deliveries.ToArray();
		}

		/// <summary>
		/// Wraps one delivery in a one-element array.
		/// </summary>
		public static DeliveryType[] CreateDeliveries(DeliveryType delivery)
		{
			List<DeliveryType> deliveries = new List<DeliveryType>() { delivery };
			return CreateDeliveries(deliveries);
		}

		/// <summary>
		/// Builds a dated delivery to the address and wraps it in a one-element array.
		/// </summary>
		public static DeliveryType[] CreateDeliveries(DateTime deliveryDate, AddressType address)
		{
			DeliveryType delivery = CreateDelivery(deliveryDate, address);
			return CreateDeliveries(delivery);
		}

		/// <summary>
		/// Stores the ID and the address by reference. Either may be null.
		/// </summary>
		public static LocationType1 CreateLocation(IDType id, AddressType address)
		{
			LocationType1 location = new LocationType1();
			location.ID = id;
			location.Address = address;
			return location;
		}

		#endregion

		#region ActualDeliveryDateType

		/// <summary>
		/// Stores the DateTime as given, including any time of day.
		/// </summary>
		public static ActualDeliveryDateType CreateActualDeliveryDate(DateTime deliveryDate)
		{
			ActualDeliveryDateType actualDeliveryDateType = new ActualDeliveryDateType();
			actualDeliveryDateType.Value = deliveryDate;
			return actualDeliveryDateType;
		}

		#endregion
		
		#region PaymentMeansType

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static PaymentMeansType[] CreatePaymentMeans(List<PaymentMeansType> paymentMeans)
		{
			return paymentMeans.ToArray();
		}

		/// <summary>
		/// Wraps one payment means in a one-element array.
		/// </summary>
		public static PaymentMeansType[] CreatePaymentMeans(PaymentMeansType paymentMean)
		{
			List<PaymentMeansType> paymentMeans = new List<PaymentMeansType>() { paymentMean };
			return CreatePaymentMeans(paymentMeans);
		}

		/// <summary>
		/// Full builder: stores every part as given. Card account and mandate are set only through
		/// this overload.
		/// </summary>
		public static PaymentMeansType CreatePaymentMean(PaymentMeansCodeType paymentMeansCode, PaymentIDType[] paymentIDs, CardAccountType cardAccount, FinancialAccountType payeeFinancialAccount, PaymentMandateType paymentMandate, PaymentDueDateType paymentDueDate)
		{
			PaymentMeansType paymentMeansType = new PaymentMeansType();
			paymentMeansType.PaymentMeansCode = paymentMeansCode;
			paymentMeansType.PaymentID = paymentIDs;
			paymentMeansType.CardAccount = cardAccount;
			paymentMeansType.PayeeFinancialAccount = payeeFinancialAccount;
			paymentMeansType.PaymentMandate = paymentMandate;
			paymentMeansType.PaymentDueDate = paymentDueDate;
			return paymentMeansType;
		}

		/// <summary>
		/// The single payment ID is wrapped into a one-element array. Card account and payment
		/// mandate are left null.
		/// </summary>
		public static PaymentMeansType CreatePaymentMean(PaymentMeansCodeType paymentMeansCode, PaymentIDType paymentID, FinancialAccountType payeeFinancialAccount, PaymentDueDateType paymentDueDate)
		{
			List<PaymentIDType> paymentIDs = new List<PaymentIDType>() { paymentID };

			return CreatePaymentMean(
				paymentMeansCode,
				paymentIDs.ToArray(),
				null,
				payeeFinancialAccount,
				null,
				paymentDueDate);
		}

		/// <summary>
		/// The payment means code always defaults to DebitTransfer. An empty payment ID or account
		/// string is left out. The account string becomes the ID of a FinancialAccount with no
		/// scheme attributes, and the due date is set only when the nullable has a value.
		/// </summary>
		public static PaymentMeansType CreatePaymentMean(string paymentID, string payeeFinancialAccount, DateTime? paymentDueDate)
		{
			PaymentMeansCodeType paymentMeansCode = CreatePaymentMeansCode();
			PaymentIDType paymentID2 = String.IsNullOrEmpty(paymentID) ? null : CreatePaymentID(paymentID);
			IDType fa2 = null;
			FinancialAccountType payeeFinancialAccount2 = null;

			if (!String.IsNullOrEmpty(payeeFinancialAccount))
			{
				fa2 = CreateIDType(payeeFinancialAccount);
				payeeFinancialAccount2 = CreateFinancialAccount(fa2);
			}

			// The cast unwraps the nullable. It is reached only after the null check, so it cannot
			// throw.
			PaymentDueDateType paymentDueDate2 = paymentDueDate != null ? CreatePaymentDueDate((DateTime)paymentDueDate) : null;

			return CreatePaymentMean(
				paymentMeansCode,
				paymentID2,
				payeeFinancialAccount2,
				paymentDueDate2);
		}

		/// <summary>
		/// The null literal converts to DateTime?, which reaches the three-part overload with no
		/// due date.
		/// </summary>
		public static PaymentMeansType CreatePaymentMean(string paymentID, string payeeFinancialAccount)
		{
			return CreatePaymentMean(paymentID, payeeFinancialAccount, null);
		}

		/// <summary>
		/// The DateTime converts implicitly to DateTime?, and the payment ID is null, so only the
		/// account and the due date are filled.
		/// </summary>
		public static PaymentMeansType CreatePaymentMean(string payeeFinancialAccount, DateTime paymentDueDate)
		{
			return CreatePaymentMean(null, payeeFinancialAccount, paymentDueDate);
		}

		/// <summary>
		/// Stores the due date as given.
		/// </summary>
		public static PaymentDueDateType CreatePaymentDueDate(DateTime paymentDueDate)
		{
			PaymentDueDateType paymentDueDateType = new PaymentDueDateType();
			paymentDueDateType.Value = paymentDueDate;
			return paymentDueDateType;
		}

		#endregion

		#region PaymentIDType

		/// <summary>
		/// Stores the payment ID text unchanged, for example a payment reference number.
		/// </summary>
		public static PaymentIDType CreatePaymentID(string paymentID)
		{
			PaymentIDType paymentIDType = new PaymentIDType();
			paymentIDType.Value = paymentID;
			return paymentIDType;
		}

		#endregion

		#region FinancialAccountType

		/// <summary>
		/// Stores the ID, name and branch as given. Any of them may be null.
		/// </summary>
		public static FinancialAccountType CreateFinancialAccount(IDType id, NameType1 name, BranchType financialInstitutionBranch)
		{
			FinancialAccountType financialAccountType = new FinancialAccountType();
			financialAccountType.ID = id;
			financialAccountType.Name = name;
			financialAccountType.FinancialInstitutionBranch = financialInstitutionBranch;
			return financialAccountType;
		}

		/// <summary>
		/// No financial institution branch.
		/// </summary>
		public static FinancialAccountType CreateFinancialAccount(IDType id, NameType1 name)
		{
			return CreateFinancialAccount(
				id,
				name,
				null);
		}

		/// <summary>
		/// ID only. This is the form used by CreatePaymentMean.
		/// </summary>
		public static FinancialAccountType CreateFinancialAccount(IDType id)
		{
			return CreateFinancialAccount(
				id,
				null,
				null);
		}

		/// <summary>
		/// Wraps the account string as a plain IDType, then builds an ID-only account.
		/// </summary>
		public static FinancialAccountType CreateFinancialAccount(string id)
		{
			IDType id2 = CreateIDType(id);

			return CreateFinancialAccount(
				id2,
				null,
				null);
		}

		#endregion

		#region BranchType

		/// <summary>
		/// Stores the ID, institution, name and address by reference.
		/// </summary>
		public static BranchType CreateBranch(IDType id, FinancialInstitutionType financialInstitution, NameType1 name, AddressType address)
		{
			BranchType branchType = new BranchType();
			branchType.ID = id;
			branchType.Address = address;
			branchType.FinancialInstitution = financialInstitution;
			branchType.Name = name;
			return branchType;
		}

		#endregion

		#region CardAccountType

		/// <summary>
		/// Stores the three card parts as given.
		/// </summary>
		public static CardAccountType CreateCardAccount(PrimaryAccountNumberIDType primaryAccountNumberID, NetworkIDType networkID, HolderNameType holderName)
		{
			CardAccountType cardAccountType = new CardAccountType();
			cardAccountType.PrimaryAccountNumberID = primaryAccountNumberID;
			cardAccountType.NetworkID = networkID;
			cardAccountType.HolderName = holderName;
			return cardAccountType;
		}

		/// <summary>
		/// Wraps all three strings without checking for empties, so a null or empty string gives an
		/// element with that value instead of a null part.
		/// </summary>
		public static CardAccountType CreateCardAccount(string primaryAccountNumberID, string networkID, string holderName)
		{
			PrimaryAccountNumberIDType primaryAccountNumberID2  = CreatePrimaryAccountNumberID(primaryAccountNumberID);
			NetworkIDType networkID2                            = CreateNetworkID(networkID);
			HolderNameType holderName2                          = CreateHolderNameType(holderName);

			return CreateCardAccount(
				primaryAccountNumberID2,
				networkID2,
				holderName2);
		}

		#endregion
		
		#region HolderNameType

		public static HolderNameType CreateHolderNameType(string holderName)
		{
			HolderNameType holderNameType = new HolderNameType();
			holderNameType.Value = holderName;
			return holderNameType;
		}

		#endregion

		#region NetworkIDType

		public static NetworkIDType CreateNetworkID(string networkID)
		{
			NetworkIDType networkIDType = new NetworkIDType();
			networkIDType.Value = networkID;
			return networkIDType;
		}

		#endregion

		#region PrimaryAccountNumberIDType

		public static PrimaryAccountNumberIDType CreatePrimaryAccountNumberID(string primaryAccountNumberID)
		{
			PrimaryAccountNumberIDType primaryAccountNumberIDType = new PrimaryAccountNumberIDType();
			primaryAccountNumberIDType.Value = primaryAccountNumberID;
			return primaryAccountNumberIDType;
		}

		#endregion
		
		/// <summary>
		/// The Value is the code's code value and the name attribute is the code's text, both taken
		/// from the UNCL4461 object. The code must be non-null because it is dereferenced directly.
		/// </summary>
		public static PaymentMeansCodeType CreatePaymentMeansCode(UNCL4461 code, string text)
		{
			PaymentMeansCodeType pt = new PaymentMeansCodeType();
			pt.Value = code.GetCodeValue();
			pt.name = code.GetText();
			return pt;
		}
		
		/// <summary>
		/// Builds the payment means code from the UNCL4461 code alone.
		/// </summary>
		public static PaymentMeansCodeType CreatePaymentMeansCode(UNCL4461 code)
		{
			return CreatePaymentMeansCode(code, null);
		}

		/// <summary>
		/// DebitTransfer is the default payment means code that CreatePaymentMean(string, string,
		/// DateTime?) always uses.
		/// </summary>
		public static PaymentMeansCodeType CreatePaymentMeansCode()
		{
			return CreatePaymentMeansCode(Codes.Factory.CreateUNCL4461(UNCL4461.Codes.DebitTransfer));
		}

		#region PaymentTermsType

		/// <summary>
		/// Stores the notes array by reference.
		/// </summary>
		public static PaymentTermsType CreatePaymentTerms(NoteType[] notes)
		{
			PaymentTermsType paymentTermsType = new PaymentTermsType();
			paymentTermsType.Note = notes;
			return paymentTermsType;
		}

		/// <summary>
		/// Wraps the single note into a one-element array. A null or empty note is not filtered out
		/// here, unlike CreateNotes(string).
		/// </summary>
		public static PaymentTermsType CreatePaymentTerms(string note)
		{
			List<NoteType> notes = new List<NoteType>() { CreateNote(note) };
			return CreatePaymentTerms(notes.ToArray());
		}

		#endregion

		#region NoteType

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static NoteType[] CreateNotes(List<NoteType> notes)
		{
			return notes.ToArray();
		}

		/// <summary>
		/// Wraps one note in a one-element array.
		/// </summary>
		public static NoteType[] CreateNotes(NoteType note)
		{
			List<NoteType> notes = new List<NoteType>() { note };
			return CreateNotes(notes);
		}

		/// <summary>
		/// A null or empty note gives an empty array rather than null, and a non-empty note gives a
		/// one-element array. CreateInvoice and CreateCreditNote turn an empty array into a null
		/// Note.
		/// </summary>
		public static NoteType[] CreateNotes(string note)
		{
			List<NoteType> notes = new List<NoteType>();

			if (!String.IsNullOrEmpty(note))
				notes.Add(CreateNote(note));

			return CreateNotes(notes);
		}

		/// <summary>
		/// Stores the note text unchanged.
		/// </summary>
		public static NoteType CreateNote(string note)
		{
			NoteType noteType = new NoteType();
			noteType.Value = note;
			return noteType;
		}

		#endregion

		#region AllowanceChargeType

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static AllowanceChargeType[] CreateAllowanceCharges(List<AllowanceChargeType> allowanceCharges)
		{
			return allowanceCharges.ToArray();
		}

		/// <summary>
		/// Wraps one allowance or charge in a one-element array.
		/// </summary>
		public static AllowanceChargeType[] CreateAllowanceCharges(AllowanceChargeType allowanceCharge)
		{
			List<AllowanceChargeType> allowanceCharges = new List<AllowanceChargeType>() { allowanceCharge };
			return CreateAllowanceCharges(allowanceCharges);
		}

		/// <summary>
		/// Full builder: stores every part as given. The reason code, base amount and tax
		/// categories are set only through this overload.
		/// </summary>
		public static AllowanceChargeType CreateAllowanceCharge(ChargeIndicatorType chargeIndicator, AllowanceChargeReasonCodeType allowanceChargeReasonCode, AllowanceChargeReasonType[] allowanceChargeReasons, MultiplierFactorNumericType multiplierFactorNumeric, AmountType2 amount, BaseAmountType baseAmount, TaxCategoryType[] taxCategories)
		{
			AllowanceChargeType allowanceChargeType = new AllowanceChargeType();
			allowanceChargeType.ChargeIndicator = chargeIndicator;
			allowanceChargeType.AllowanceChargeReasonCode = allowanceChargeReasonCode;
			allowanceChargeType.AllowanceChargeReason = allowanceChargeReasons;
			allowanceChargeType.MultiplierFactorNumeric = multiplierFactorNumeric;
			allowanceChargeType.Amount = amount;
			allowanceChargeType.BaseAmount = baseAmount;
			allowanceChargeType.TaxCategory = taxCategories;
			return allowanceChargeType;
		}

		/// <summary>
		/// Builds a percentage-style allowance or charge: the indicator comes from the caller, the
		/// reason is wrapped in a one-element array, the multiplier is rounded to two decimals, and
		/// no amount is set.
		/// </summary>
		public static AllowanceChargeType CreateAllowanceChargeFromMultiplier(bool chargeIndicator, string allowanceChargeReason, decimal multiplierFactor)
		{
			ChargeIndicatorType chargeIndicator2                    = CreateChargeIndicator(chargeIndicator);
			List<AllowanceChargeReasonType> allowanceChargeReasons  = new List<AllowanceChargeReasonType>() { CreateAllowanceChargeReason(allowanceChargeReason) };
			AllowanceChargeReasonType[] allowanceChargeReasons2     = CreateAllowanceChargeReasons(allowanceChargeReasons);
			MultiplierFactorNumericType multiplierFactorNumeric     = CreateMultiplierFactorNumeric(multiplierFactor);
			
			return CreateAllowanceCharge(
				chargeIndicator2,
				null,
				allowanceChargeReasons2,
				multiplierFactorNumeric,
				null,
				null,
				null);
		}

		/// <summary>
		/// The sign picks the kind: amount greater than zero gives ChargeIndicator true (a charge),
		/// and zero or less gives false (an allowance). The stored amount is the absolute value
		/// rounded to two decimals in NOK. Example: -1.025 gives indicator false and amount 1.03,
		/// rounded half away from zero.
		/// </summary>
		public static AllowanceChargeType CreateAllowanceChargeFromAmount(string allowanceChargeReason, decimal amount)
		{
			ChargeIndicatorType chargeIndicator2                    = CreateChargeIndicator(amount > 0);
			List<AllowanceChargeReasonType> allowanceChargeReasons  = new List<AllowanceChargeReasonType>() { CreateAllowanceChargeReason(allowanceChargeReason) };
			AllowanceChargeReasonType[] allowanceChargeReasons2     = CreateAllowanceChargeReasons(allowanceChargeReasons);
			AmountType2 amount2                                     = CreateAmount(Math.Abs(amount));

			return CreateAllowanceCharge(
				chargeIndicator2,
				null,
				allowanceChargeReasons2,
				null,
				amount2,
				null,
				null);
		}

		/// <summary>
		/// Uses the reason "Rounding". The invoice and credit note line builders call this for the
		/// gap left by rounding the unit price.
		/// </summary>
		public static AllowanceChargeType CreateAllowanceChargeFromAmount(decimal amount)
		{
			return CreateAllowanceChargeFromAmount("Rounding", amount);
		}

        #endregion

        #region Amount Types

        /// <summary>
        /// Rounds half away from zero to two decimals, so 10.005 becomes 10.01 and -10.005 becomes
        /// -10.01. The currency string comes from the ISO4217 object, which must be non-null.
        /// </summary>
        public static AmountType2 CreateAmount(decimal amount, ISO4217 currencyID)
		{
			AmountType2 amountType = new AmountType2();
			amountType.Value = Decimal.Round(amount, 2, MidpointRounding.AwayFromZero);
			amountType.currencyID = currencyID.GetCurrency();
			return amountType;
		}
		
		/// <summary>
		/// Defaults the currency to NOK.
		/// </summary>
		public static AmountType2 CreateAmount(decimal amount)
		{
			return CreateAmount(amount, Codes.Factory.CreateISO4217(ISO4217.Codes.NOK));
		}

		/// <summary>
		/// Unlike CreateAmount, the base amount is not rounded, and the currency comes from an
		/// ISO4217.Codes enum value through the static GetCurrency, so no code object is needed.
		/// </summary>
		public static BaseAmountType CreateBaseAmount(decimal amount, ISO4217.Codes currencyID)
		{
			BaseAmountType baseAmount = new BaseAmountType();
			baseAmount.Value = amount;
			baseAmount.currencyID = ISO4217.GetCurrency(currencyID);
			return baseAmount;
		}

		/// <summary>
		/// Base amount in NOK, still unrounded.
		/// </summary>
		public static BaseAmountType CreateBaseAmount(decimal amount)
		{
			return CreateBaseAmount(
				amount,
				ISO4217.Codes.NOK);
		}

		/// <summary>
		/// Math.Round(decimal, int) uses banker's rounding (to even): 0.125 becomes 0.12 and 0.135
		/// becomes 0.14. The money amounts in this class round half away from zero instead, so
		/// 0.125 there becomes 0.13.
		/// </summary>
		public static MultiplierFactorNumericType CreateMultiplierFactorNumeric(decimal multiplierFactor)
		{
			MultiplierFactorNumericType multiplierFactorNumeric = new MultiplierFactorNumericType();
			multiplierFactorNumeric.Value = Math.Round(multiplierFactor, 2);
			return multiplierFactorNumeric;
		}
		
		#endregion

		#region AllowanceChargeReason

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static AllowanceChargeReasonType[] CreateAllowanceChargeReasons(List<AllowanceChargeReasonType> allowanceChargeReasons)
		{
			return allowanceChargeReasons.ToArray();
		}

		/// <summary>
		/// Wraps one reason in a one-element array.
		/// </summary>
		public static AllowanceChargeReasonType[] CreateAllowanceChargeReasons(AllowanceChargeReasonType allowanceChargeReason)
		{
			List<AllowanceChargeReasonType> allowanceChargeReasons = new List<AllowanceChargeReasonType>() { allowanceChargeReason };
			return CreateAllowanceChargeReasons(allowanceChargeReasons);
		}

		/// <summary>
		/// Stores the reason text unchanged, for example "Rounding".
		/// </summary>
		public static AllowanceChargeReasonType CreateAllowanceChargeReason(string allowanceChargeReason)
		{
			AllowanceChargeReasonType allowanceChargeReasonType = new AllowanceChargeReasonType();
			allowanceChargeReasonType.Value = allowanceChargeReason;
			return allowanceChargeReasonType;
		}
		
		#endregion
		
		#region AllowanceChargeReasonCode

		/// <summary>
		/// listID is set to the literal code-list name, and the Value is the code's text from
		/// UNCL5189.GetText, not a numeric code value.
		/// </summary>
		public static AllowanceChargeReasonCodeType CreateAllowanceChargeReasonCode(UNCL5189.Codes code)
		{
			AllowanceChargeReasonCodeType allowanceChargeReasonCode = new AllowanceChargeReasonCodeType();
			allowanceChargeReasonCode.listID = "UNCL5189";
			allowanceChargeReasonCode.Value = UNCL5189.GetText(code);
			return allowanceChargeReasonCode;
		}

		/// <summary>
		/// Same pattern with the UNCL7161 list: the literal listID, and the code's text as the
		/// value.
		/// </summary>
		public static AllowanceChargeReasonCodeType CreateAllowanceChargeReasonCode(UNCL7161.Codes code)
		{
			AllowanceChargeReasonCodeType allowanceChargeReasonCode = new AllowanceChargeReasonCodeType();
			allowanceChargeReasonCode.listID = "UNCL7161";
			allowanceChargeReasonCode.Value = UNCL7161.GetText(code);
			return allowanceChargeReasonCode;
		}

		#endregion
		
		#region ChargeIndicator
		
		/// <summary>
		/// Stores the flag. True marks a charge and false an allowance, as
		/// CreateAllowanceChargeFromAmount sets it from the amount's sign.
		/// </summary>
		public static ChargeIndicatorType CreateChargeIndicator(bool chargeIndicator)
		{
			ChargeIndicatorType chargeIndicatorType = new ChargeIndicatorType();
			chargeIndicatorType.Value = chargeIndicator;
			return chargeIndicatorType;
		}

		#endregion

		#region DocumentCurrencyCode

		/// <summary>
		/// The currency code string comes from the static ISO4217.GetCurrency on the enum value.
		/// </summary>
		public static DocumentCurrencyCodeType CreateDocumentCurrencyCode(ISO4217.Codes currencyCode)
		{
			DocumentCurrencyCodeType documentCurrencyCodeType = new DocumentCurrencyCodeType();
			documentCurrencyCodeType.Value = ISO4217.GetCurrency(currencyCode);
			return documentCurrencyCodeType;
		}

		/// <summary>
		/// Defaults the document currency to NOK, the same currency the amount builders use by
		/// default.
		/// </summary>
		public static DocumentCurrencyCodeType CreateDocumentCurrencyCode()
		{
			return CreateDocumentCurrencyCode(ISO4217.Codes.NOK);
		}

		#endregion

		#region InvoiceTypeCode

		/// <summary>
		/// The type code is the code value of UNCL1001 CommercialInvoice.
		/// </summary>
		public static InvoiceTypeCodeType CreateInvoiceTypeCode()
		{
			InvoiceTypeCodeType invoiceType = new InvoiceTypeCodeType();
			invoiceType.Value = UNCL1001.GetCodeValue(UNCL1001.Codes.CommercialInvoice);
			return invoiceType;
		}

		#endregion

		#region CreditNoteTypeCode

		/// <summary>
		/// The type code is the code value of UNCL1001 CreditNote.
		/// </summary>
		public static CreditNoteTypeCodeType CreateCreditNoteTypeCode()
		{
			CreditNoteTypeCodeType invoiceType = new CreditNoteTypeCodeType();
			invoiceType.Value = UNCL1001.GetCodeValue(UNCL1001.Codes.CreditNote);
			return invoiceType;
		}

		public static ReminderTypeCodeType CreateReminderTypeCode()
		{
			ReminderTypeCodeType reminderCodeType = new ReminderTypeCodeType();

			reminderCodeType.Value = ""; 

			return reminderCodeType;
		}

		#endregion

		#region TaxCategoryType

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static TaxCategoryType[] CreateTaxCategories(List<TaxCategoryType> taxCategories)
		{
			return taxCategories.ToArray();
		}

		/// <summary>
		/// Wraps one tax category in a one-element array, as used for an item's classified tax
		/// category.
		/// </summary>
		public static TaxCategoryType[] CreateTaxCategories(TaxCategoryType taxCategory)
		{
			List<TaxCategoryType> taxCategories = new List<TaxCategoryType>() { taxCategory };
			return CreateTaxCategories(taxCategories);
		}

		/// <summary>
		/// Stores the ID, percent, exemption reason code and scheme as given.
		/// </summary>
		public static TaxCategoryType CreateTaxCategory(IDType id, PercentType1 percent, TaxExemptionReasonCodeType taxExemptionReasonCode, TaxSchemeType taxScheme)
		{
			TaxCategoryType taxCategoryType = new TaxCategoryType();
			taxCategoryType.ID = id;
			taxCategoryType.Percent = percent;
			taxCategoryType.TaxExemptionReasonCode = taxExemptionReasonCode;
			taxCategoryType.TaxScheme = taxScheme;
			return taxCategoryType;
		}

		/// <summary>
		/// The ID is the UNCL5305 category code tagged with the codelist scheme. The percent is
		/// stored unrounded. The tax scheme is VAT, UNECE5153 and UNECE, the same as in
		/// CreatePartyTaxScheme(IOrgNr).
		/// </summary>
		public static TaxCategoryType CreateTaxCategory(decimal taxPercent, UNCL5305 taxCategory, TaxExemptionReasonCodeType taxExemptionReasonCode)
		{
			IDType id = CreateIDType(taxCategory);
			PercentType1 percent = CreatePercent(taxPercent);
			TaxSchemeType taxScheme = CreateTaxScheme(
				Codes.Factory.CreateUNECE5153(UNECE5153.Codes.VAT),
				Codes.Factory.CreateCodelists(Codelists.Codes.UNECE5153),
				Codes.Factory.CreateUNCEFACT3055(UNCEFACT3055.Codes.UNECE));

			return CreateTaxCategory(
				id,
				percent,
				taxExemptionReasonCode,
				taxScheme);
		}

		/// <summary>
		/// Tax category with no exemption reason code.
		/// </summary>
		public static TaxCategoryType CreateTaxCategory(decimal taxPercent, UNCL5305 taxCategory)
		{
			return CreateTaxCategory(taxPercent, taxCategory, null);
		}

		#endregion

		#region TaxExemptionReasonType

		/// <summary>
		/// Stores the reason text unchanged.
		/// </summary>
		public static TaxExemptionReasonType CreateTaxExemptionReason(string taxExemptionReason)
		{
			TaxExemptionReasonType taxExemptionReasonType = new TaxExemptionReasonType();
			taxExemptionReasonType.Value = taxExemptionReason;
			return taxExemptionReasonType;
		}

		/// <summary>
		/// Only ExemptForResale, Exempt and ReverseCharge give a reason, using that category's own
		/// text. Every other category gives null. The category is dereferenced without ?., so it
		/// must be non-null, unlike in CreateTaxExemptionReasonCode.
		/// </summary>
		public static TaxExemptionReasonType CreateTaxExemptionReason(UNCL5305 taxCategory)
		{
			TaxExemptionReasonType ter = null;

			switch (taxCategory.GetCode())
			{
				case UNCL5305.Codes.ExemptForResale:
				case UNCL5305.Codes.Exempt:
				case UNCL5305.Codes.ReverseCharge:
					ter = CreateTaxExemptionReason(taxCategory.GetText());
					break;

				default:
					break;
			}

			return ter;
		}

		#endregion

		#region TaxExemptionReasonCode

		/// <summary>
		/// Stores the code string unchanged.
		/// </summary>
		public static TaxExemptionReasonCodeType CreateTaxExemptionReasonCode(string taxExemptionReasonCode)
		{
			TaxExemptionReasonCodeType taxExemptionReasonCodeType = new TaxExemptionReasonCodeType();
			taxExemptionReasonCodeType.Value = taxExemptionReasonCode;
			return taxExemptionReasonCodeType;
		}

		/// <summary>
		/// ExemptForResale, Exempt and ReverseCharge all map to the same exemption code string. A
		/// null category or any other category gives null, so ordinary rated subtotals carry no
		/// exemption code.
		/// </summary>
		public static TaxExemptionReasonCodeType CreateTaxExemptionReasonCode(UNCL5305 taxCategory)
		{
			TaxExemptionReasonCodeType ter = null;

			switch (taxCategory?.GetCode())
			{
				case UNCL5305.Codes.ExemptForResale:
				case UNCL5305.Codes.Exempt:
				case UNCL5305.Codes.ReverseCharge:
					ter = CreateTaxExemptionReasonCode("vatex-eu-o");
					break;

				default:
					break;
			}

			return ter;
		}
		
		#endregion

		#region PercentType1

		/// <summary>
		/// Stores the percent unrounded, for example 25 or 12.5, as given.
		/// </summary>
		public static PercentType1 CreatePercent(decimal percent)
		{
			PercentType1 percentType1 = new PercentType1();
			percentType1.Value = percent;
			return percentType1;
		}

		#endregion

		#region TaxTotalType

		/// <summary>
		/// Stores the tax amount and subtotals by reference.
		/// </summary>
		public static TaxTotalType CreateTaxTotal(TaxAmountType taxAmount, TaxSubtotalType[] taxSubtotals)
		{
			TaxTotalType taxTotalType = new TaxTotalType();
			taxTotalType.TaxAmount = taxAmount;
			taxTotalType.TaxSubtotal = taxSubtotals;
			return taxTotalType;
		}

		/// <summary>
		/// Rounds the tax amount through CreateTaxAmount. The subtotal list must be non-null
		/// because ToArray is called on it.
		/// </summary>
		public static TaxTotalType CreateTaxTotal(decimal taxAmount, List<TaxSubtotalType> taxSubtotals)
		{
			TaxAmountType taxAmount2 = CreateTaxAmount(taxAmount);
			return CreateTaxTotal(taxAmount2, taxSubtotals.ToArray());
		}
		#endregion

		#region TaxSubtotalType

		/// <summary>
		/// Stores the three parts as given.
		/// </summary>
		public static TaxSubtotalType CreateTaxSubtotal(TaxableAmountType taxableAmount, TaxAmountType taxAmount, TaxCategoryType taxCategory)
		{
			TaxSubtotalType taxSubtotalType = new TaxSubtotalType();
			taxSubtotalType.TaxableAmount = taxableAmount;
			taxSubtotalType.TaxAmount = taxAmount;
			taxSubtotalType.TaxCategory = taxCategory;
			return taxSubtotalType;
		}

		/// <summary>
		/// Derives both the category ID and its exemption code from the same UNCL5305 value, so
		/// they cannot disagree. Example: taxable 100.005, tax 25.00125 and percent 25 give
		/// TaxableAmount 100.01, TaxAmount 25.00 and Percent 25 in NOK.
		/// </summary>
		public static TaxSubtotalType CreateTaxSubtotal(decimal taxableAmount, decimal taxAmount, decimal taxPercent, UNCL5305 taxCategory)
		{
			TaxableAmountType taxableAmount2            = CreateTaxableAmount(taxableAmount);
			TaxAmountType taxAmount2                    = CreateTaxAmount(taxAmount);
			TaxExemptionReasonCodeType taxExemption     = CreateTaxExemptionReasonCode(taxCategory);
			TaxCategoryType taxCategory2                = CreateTaxCategory(taxPercent, taxCategory, taxExemption);

			return CreateTaxSubtotal(
				taxableAmount2,
				taxAmount2,
				taxCategory2);
		}

		#endregion

		#region Tax Amounts

		/// <summary>
		/// Rounds half away from zero to two decimals. The currency object must be non-null.
		/// </summary>
		public static TaxableAmountType CreateTaxableAmount(decimal taxableAmount, ISO4217 currencyID)
		{
			TaxableAmountType taxableAmountType	= new TaxableAmountType();
			taxableAmountType.Value				= Decimal.Round(taxableAmount, 2, MidpointRounding.AwayFromZero);
			taxableAmountType.currencyID		= currencyID.GetCurrency();
			return taxableAmountType;
		}

		/// <summary>
		/// Taxable amount in NOK.
		/// </summary>
		public static TaxableAmountType CreateTaxableAmount(decimal taxableAmount)
		{
			return CreateTaxableAmount(taxableAmount, Codes.Factory.CreateISO4217(ISO4217.Codes.NOK));
		}

		/// <summary>
		/// Same rounding as the taxable amount, for example 25.005 becomes 25.01.
		/// </summary>
		public static TaxAmountType CreateTaxAmount(decimal taxAmount, ISO4217 currencyID)
		{
			TaxAmountType taxAmountType		= new TaxAmountType();
			taxAmountType.Value				= Decimal.Round(taxAmount, 2, MidpointRounding.AwayFromZero);
			taxAmountType.currencyID		= currencyID.GetCurrency();
			return taxAmountType;
		}

		/// <summary>
		/// Tax amount in NOK.
		/// </summary>
		public static TaxAmountType CreateTaxAmount(decimal taxAmount)
		{
			return CreateTaxAmount(taxAmount, Codes.Factory.CreateISO4217(ISO4217.Codes.NOK));
		}
		
		#endregion

		#region MonetaryTotalType

		/// <summary>
		/// Stores the five totals as given. Nothing here checks that they add up.
		/// </summary>
		public static MonetaryTotalType CreateMonetaryTotal(LineExtensionAmountType lineExtensionAmount, TaxExclusiveAmountType taxExclusiveAmount, TaxInclusiveAmountType taxInclusiveAmount, PayableRoundingAmountType payableRoundingAmount, PayableAmountType payableAmount)
		{
			MonetaryTotalType monetaryTotalType = new MonetaryTotalType();
			monetaryTotalType.LineExtensionAmount = lineExtensionAmount;
			monetaryTotalType.TaxExclusiveAmount = taxExclusiveAmount;
			monetaryTotalType.TaxInclusiveAmount = taxInclusiveAmount;
			monetaryTotalType.PayableRoundingAmount = payableRoundingAmount;
			monetaryTotalType.PayableAmount = payableAmount;
			return monetaryTotalType;
		}

		/// <summary>
		/// Each of the five amounts is rounded on its own to two decimals in NOK, so any sum
		/// relations between them must already hold after rounding. Example: a payable 1249.995 is
		/// stored as 1250.00.
		/// </summary>
		public static MonetaryTotalType CreateMonetaryTotal(decimal lineExtensionAmount, decimal taxExclusiveAmount, decimal taxInclusiveAmount, decimal payableRoundingAmount, decimal payableAmount)
		{
			LineExtensionAmountType lineExtensionAmount2    = CreateLineExtensionAmount(lineExtensionAmount);
			TaxExclusiveAmountType taxExclusiveAmount2      = CreateTaxExclusiveAmount(taxExclusiveAmount);
			TaxInclusiveAmountType taxInclusiveAmount2      = CreateTaxInclusiveAmount(taxInclusiveAmount);
			PayableRoundingAmountType payableRoundingAmount2 = CreatePayableRoundingAmount(payableRoundingAmount);
			PayableAmountType payableAmount2                = CreatePayableAmount(payableAmount);

			return CreateMonetaryTotal(
				lineExtensionAmount2,
				taxExclusiveAmount2,
				taxInclusiveAmount2,
				payableRoundingAmount2,
				payableAmount2);
		}
		
		#endregion

		#region CreateLineExtensionAmount

		/// <summary>
		/// Rounds half away from zero to two decimals. Invoice and credit note lines use this for
		/// their line amount.
		/// </summary>
		public static LineExtensionAmountType CreateLineExtensionAmount(decimal lineExtensionAmount, ISO4217 currencyID)
		{
			LineExtensionAmountType thereType           = new LineExtensionAmountType();
			thereType.Value                             = Decimal.Round(lineExtensionAmount, 2, MidpointRounding.AwayFromZero);
			thereType.currencyID						= currencyID.GetCurrency();
			return thereType;
		}

		/// <summary>
		/// Line extension amount in NOK.
		/// </summary>
		public static LineExtensionAmountType CreateLineExtensionAmount(decimal lineExtensionAmount)
		{
			return CreateLineExtensionAmount(lineExtensionAmount, Codes.Factory.CreateISO4217(ISO4217.Codes.NOK));
		}
		
		#endregion

		#region CreateTaxExclusiveAmount

		/// <summary>
		/// Same two-decimal rounding as the other total amounts.
		/// </summary>
		public static TaxExclusiveAmountType CreateTaxExclusiveAmount(decimal taxExclusiveAmount, ISO4217 currencyID)
		{
			TaxExclusiveAmountType thereType = new TaxExclusiveAmountType();
			thereType.Value							= Decimal.Round(taxExclusiveAmount, 2, MidpointRounding.AwayFromZero);
			thereType.currencyID					= currencyID.GetCurrency();
			return thereType;
		}

		/// <summary>
		/// Tax-exclusive amount in NOK.
		/// </summary>
		public static TaxExclusiveAmountType CreateTaxExclusiveAmount(decimal taxExclusiveAmount)
		{
			return CreateTaxExclusiveAmount(taxExclusiveAmount, Codes.Factory.CreateISO4217(ISO4217.Codes.NOK));
		}
		
		#endregion

		#region CreateTaxInclusiveAmount

		/// <summary>
		/// Same two-decimal rounding as the other total amounts.
		/// </summary>
		public static TaxInclusiveAmountType CreateTaxInclusiveAmount(decimal taxInclusiveAmount, ISO4217 currencyID)
		{
			TaxInclusiveAmountType thereType = new TaxInclusiveAmountType();
			thereType.Value							= Decimal.Round(taxInclusiveAmount, 2, MidpointRounding.AwayFromZero);
			thereType.currencyID					= currencyID.GetCurrency();
			return thereType;
		}

		/// <summary>
		/// Tax-inclusive amount in NOK.
		/// </summary>
		public static TaxInclusiveAmountType CreateTaxInclusiveAmount(decimal taxInclusiveAmount)
		{
			return CreateTaxInclusiveAmount(taxInclusiveAmount, Codes.Factory.CreateISO4217(ISO4217.Codes.NOK));
		}
		
		#endregion

		#region CreatePayableRoundingAmount

		/// <summary>
		/// Same two-decimal rounding. A negative rounding amount keeps its sign.
		/// </summary>
		public static PayableRoundingAmountType CreatePayableRoundingAmount(decimal payableRoundingAmount, ISO4217 currencyID)
		{
			PayableRoundingAmountType thereType = new PayableRoundingAmountType();
			thereType.Value						= Decimal.Round(payableRoundingAmount, 2, MidpointRounding.AwayFromZero);
			thereType.currencyID				= currencyID.GetCurrency();
			return thereType;
		}

		/// <summary>
		/// Rounding amount in NOK.
		/// </summary>
		public static PayableRoundingAmountType CreatePayableRoundingAmount(decimal payableRoundingAmount)
		{
			return CreatePayableRoundingAmount(payableRoundingAmount, Codes.Factory.CreateISO4217(ISO4217.Codes.NOK));
		}
		#endregion

		#region CreatePayableAmount

		/// <summary>
		/// Same two-decimal rounding as the other total amounts.
		/// </summary>
		public static PayableAmountType CreatePayableAmount(decimal payableAmount, ISO4217 currencyID)
		{
			PayableAmountType thereType			= new PayableAmountType();
			thereType.Value						= Decimal.Round(payableAmount, 2, MidpointRounding.AwayFromZero);
			thereType.currencyID				= currencyID.GetCurrency();
			return thereType;
		}

		/// <summary>
		/// Payable amount in NOK.
		/// </summary>
		public static PayableAmountType CreatePayableAmount(decimal payableAmount)
		{
			return CreatePayableAmount(payableAmount, Codes.Factory.CreateISO4217(ISO4217.Codes.NOK));
		}
		
		#endregion

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static InvoiceLineType[] CreateInvoiceLines(List<InvoiceLineType> invoiceLines)
		{
			return invoiceLines.ToArray();
		}

		/// <summary>
		/// Wraps one invoice line in a one-element array.
		/// </summary>
		public static InvoiceLineType[] CreateInvoiceLines(InvoiceLineType invoiceLine)
		{
			List<InvoiceLineType> invoiceLines = new List<InvoiceLineType>() { invoiceLine };
			return CreateInvoiceLines(invoiceLines);
		}

		#region InvoiceLineType

		/// <summary>
		/// The single note, period, order line reference and document reference are each wrapped
		/// into one-element arrays only when non-null. A null leaves that array property null
		/// instead of making an empty array. Allowance charges, item and price are stored as given.
		/// </summary>
		public static InvoiceLineType CreateInvoiceLine(IDType id, NoteType note, InvoicedQuantityType invoicedQuantity, LineExtensionAmountType lineExtensionAmount, AccountingCostType accountingCost, PeriodType period, OrderLineReferenceType orderLineReference, DocumentReferenceType documentReference, AllowanceChargeType[] allowanceCharges, ItemType item, PriceType price)
		{
			InvoiceLineType invoiceLineType = new InvoiceLineType();
			invoiceLineType.ID = id;

			if (note != null)
			{
				List<NoteType> notes = new List<NoteType>() { note };
				invoiceLineType.Note = notes.ToArray();
			}

			invoiceLineType.InvoicedQuantity = invoicedQuantity;
			invoiceLineType.LineExtensionAmount = lineExtensionAmount;
			invoiceLineType.AccountingCost = accountingCost;

			if (period != null)
			{
				List<PeriodType> periods = new List<PeriodType>() { period };
				invoiceLineType.InvoicePeriod = periods.ToArray();
			}

			if (orderLineReference != null)
			{
				List<OrderLineReferenceType> orderLineReferences = new List<OrderLineReferenceType>() { orderLineReference };
				invoiceLineType.OrderLineReference = orderLineReferences.Count() == 0 ? null : orderLineReferences.ToArray();
			}

			if (documentReference != null)
			{
				List<DocumentReferenceType> documentReferences = new List<DocumentReferenceType>() { documentReference };
				invoiceLineType.DocumentReference = documentReferences.Count() == 0 ? null : documentReferences.ToArray();
			}

			invoiceLineType.AllowanceCharge = allowanceCharges;
			invoiceLineType.Item = item;
			invoiceLineType.Price = price;
			return invoiceLineType;
		}
		
		/// <summary>
		/// The line ID is the line number's ToString with no scheme. The quantity is stored
		/// unrounded. A non-empty order line reference gets the suffix "##" before it becomes the
		/// LineID, so "5" becomes "5##".
		/// </summary>
		public static InvoiceLineType CreateInvoiceLine(int lineNumber, string orderLineReference, ItemType item, string note, decimal lineAmount, decimal quantity, string unitCode, decimal price)
		{
			IDType lineId = CreateIDType(lineNumber.ToString());
			OrderLineReferenceType orderLineReference2	= String.IsNullOrEmpty(orderLineReference) ? null : CreateOrderLineReference(orderLineReference + "##");
			NoteType noteType = String.IsNullOrEmpty(note) ? null : CreateNote(note);
			LineExtensionAmountType lineAmount2 = CreateLineExtensionAmount(lineAmount);
			InvoicedQuantityType quantity2 = CreateInvoicedQuantity(quantity, unitCode);

			AccountingCostType accountingCost	= null;
			PeriodType period					= null;
			DocumentReferenceType documentRef	= null;
			AllowanceChargeType[] allowanceCharges = null;

			// Calculate any difference in amount from rounding PriceAmount
			Decimal allowanceAmount = lineAmount - (Decimal.Round(price, 2, MidpointRounding.AwayFromZero) * quantity);

			// Example: lineAmount 100.00, price 33.333 and quantity 3 give 100.00 - 33.33 * 3 =
			// 0.01, so a 0.01 "Rounding" charge is added. With lineAmount 99, price 33.335 and
			// quantity 3, the price rounds to 33.34, the gap is 99 - 100.02 = -1.02, and a 1.02
			// allowance is added. A zero gap adds nothing.
			if (allowanceAmount != 0)
			{
				List<AllowanceChargeType> allowanceCharge = new List<AllowanceChargeType>() { CreateAllowanceChargeFromAmount(allowanceAmount) };
				allowanceCharges = CreateAllowanceCharges(allowanceCharge);
			}

			// The price is rounded the same way inside CreatePriceAmountType, and the base
			// quantity is 1 of the line's unit code.
			PriceType   price2  = CreatePrice(price, unitCode);

			return CreateInvoiceLine(
				lineId,
				noteType,
				quantity2,
				lineAmount2,
				accountingCost,
				period,
				orderLineReference2,
				documentRef,
				allowanceCharges,
				item,
				price2);
		}

		/// <summary>
		/// Invoice line with no order line reference.
		/// </summary>
		public static InvoiceLineType CreateInvoiceLine(int lineNumber, ItemType item, string note, decimal lineAmount, decimal quantity, string unitCode, decimal price)
		{
			return CreateInvoiceLine(lineNumber, null, item, note, lineAmount, quantity, unitCode, price);
		}
		
		#endregion

		#region OrderLineType

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static OrderLineType[] CreateOrderLines(List<OrderLineType> orderLines)
		{
			return orderLines.ToArray();
		}

		/// <summary>
		/// Wraps one order line in a one-element array.
		/// </summary>
		public static OrderLineType[] CreateOrderLines(OrderLineType orderLine)
		{
			List<OrderLineType> orderLines = new List<OrderLineType>() { orderLine };
			return CreateOrderLines(orderLines);
		}

		/// <summary>
		/// The note goes through CreateNotes(NoteType), so it always ends up in a one-element
		/// array. The line item is stored by reference.
		/// </summary>
		public static OrderLineType CreateOrderLine(NoteType note, LineItemType item)
		{
			OrderLineType orderLineType = new OrderLineType();
			orderLineType.Note = CreateNotes(note);
			orderLineType.LineItem = item;
			return orderLineType;
		}
		
		/// <summary>
		/// A null or empty note string becomes a null NoteType before wrapping.
		/// </summary>
		public static OrderLineType CreateOrderLine(string note, LineItemType item)
		{
			NoteType noteType = String.IsNullOrEmpty(note) ? null : CreateNote(note);
			return CreateOrderLine(noteType, item);
		}

		#endregion

		#region CreditNoteLineType

		/// <summary>
		/// Same ToArray pattern as the other list overloads.
		/// </summary>
		public static CreditNoteLineType[] CreateCreditNoteLines(List<CreditNoteLineType> creditNoteLine)
		{
			return creditNoteLine.ToArray();
		}

		/// <summary>
		/// Wraps one credit note line in a one-element array.
		/// </summary>
		public static CreditNoteLineType[] CreateCreditNoteLines(CreditNoteLineType creditNoteLine)
		{
			List<CreditNoteLineType> creditNoteLines = new List<CreditNoteLineType>() { creditNoteLine };
			return CreateCreditNoteLines(creditNoteLines);
		}

		/// <summary>
		/// Mirrors CreateInvoiceLine but fills CreditedQuantity. Note, period, order line reference
		/// and document reference become one-element arrays only when non-null.
		/// </summary>
		public static CreditNoteLineType CreateCreditNoteLine(IDType id, NoteType note, CreditedQuantityType creditedQuantity, LineExtensionAmountType lineExtensionAmount, AccountingCostType accountingCost, PeriodType period, OrderLineReferenceType orderLineReference, DocumentReferenceType documentReference, AllowanceChargeType[] allowanceCharges, ItemType item, PriceType price)
		{
			CreditNoteLineType cnlt = new CreditNoteLineType();
			cnlt.ID = id;

			if (note != null)
			{
				List<NoteType> notes = new List<NoteType>() { note };
				cnlt.Note = notes.ToArray();
			}

			cnlt.CreditedQuantity = creditedQuantity;
			cnlt.LineExtensionAmount = lineExtensionAmount;
			cnlt.AccountingCost = accountingCost;

			if (period != null)
			{
				List<PeriodType> periods = new List<PeriodType>() { period };
				cnlt.InvoicePeriod = periods.ToArray();
			}

			if (orderLineReference != null)
			{
				List<OrderLineReferenceType> orderLineReferences = new List<OrderLineReferenceType>() { orderLineReference };
				cnlt.OrderLineReference = orderLineReferences.Count() == 0 ? null : orderLineReferences.ToArray();
			}

			if (documentReference != null)
			{
				List<DocumentReferenceType> documentReferences = new List<DocumentReferenceType>() { documentReference };
				cnlt.DocumentReference = documentReferences.Count() == 0 ? null : documentReferences.ToArray();
			}

			cnlt.AllowanceCharge = allowanceCharges;
			cnlt.Item = item;
			cnlt.Price = price;

			return cnlt;
		}

		/// <summary>
		/// Same steps as the invoice line builder: line ID from the number, "##" appended to a
		/// non-empty order line reference, and a "Rounding" allowance or charge for the
		/// price-rounding gap. The quantity goes into CreditedQuantity.
		/// </summary>
		public static CreditNoteLineType CreateCreditNoteLine(int lineNumber, string orderLineReference, ItemType item, string note, decimal lineAmount, decimal quantity, string unitCode, decimal price)
		{
			IDType lineId = CreateIDType(lineNumber.ToString());
			OrderLineReferenceType orderLineReference2  = String.IsNullOrEmpty(orderLineReference) ? null : CreateOrderLineReference(orderLineReference + "##");
			NoteType noteType = String.IsNullOrEmpty(note) ? null : CreateNote(note);
			LineExtensionAmountType lineAmount2 = CreateLineExtensionAmount(lineAmount);
			CreditedQuantityType quantity2 = CreateCreditedQuantity(quantity, unitCode);

			AccountingCostType accountingCost	= null;
			PeriodType period					= null;
			DocumentReferenceType documentRef	= null;
			AllowanceChargeType[] allowanceCharges = null;

			// Calculate any difference in amount from rounding PriceAmount
			Decimal allowanceAmount = lineAmount - (Decimal.Round(price, 2, MidpointRounding.AwayFromZero) * quantity);

			// Example: lineAmount 50.00, price 16.666 and quantity 3 give 50.00 - 16.67 * 3 =
			// -0.01, so a 0.01 allowance (indicator false) is attached to the credit line.
			if (allowanceAmount != 0)
			{
				List<AllowanceChargeType> allowanceCharge = new List<AllowanceChargeType>() { CreateAllowanceChargeFromAmount(allowanceAmount) };
				allowanceCharges = CreateAllowanceCharges(allowanceCharge);
			}

			// The credit line's price is rounded the same way, with a base quantity of 1 of the
			// unit code.
			PriceType   price2  = CreatePrice(price, unitCode);

			return CreateCreditNoteLine(
				lineId,
				noteType,
				quantity2,
				lineAmount2,
				accountingCost,
				period,
				orderLineReference2,
				documentRef,
				allowanceCharges,
				item,
				price2);
		}

		/// <summary>
		/// Credit note line with no order line reference.
		/// </summary>
		public static CreditNoteLineType CreateCreditNoteLine(int lineNumber, ItemType item, string note, decimal lineAmount, decimal quantity, string unitCode, decimal price)
		{
			return CreateCreditNoteLine(lineNumber, null, item, note, lineAmount, quantity, unitCode, price);
		}

		#endregion

		#region LineItemType

		/// <summary>
		/// Stores the ID, quantity and item as given. Order lines use this.
		/// </summary>
		public static LineItemType CreateLineItem(IDType id, QuantityType2 quantity, ItemType item)
		{
			LineItemType lineItemType = new LineItemType();
			lineItemType.ID = id;
			lineItemType.Quantity = quantity;
			lineItemType.Item = item;
			return lineItemType;
		}

		/// <summary>
		/// The line number becomes a plain IDType through ToString. The quantity is unrounded and
		/// carries the unit code.
		/// </summary>
		public static LineItemType CreateLineItem(int lineNumber, decimal quantity, string unitCode, ItemType item)
		{
			IDType id = CreateIDType(lineNumber.ToString());
			QuantityType2 quantity2 = CreateQuantity2(quantity, unitCode);

			return CreateLineItem(
				id,
				quantity2,
				item);
		}

		#endregion

		#region ItemType

		/// <summary>
		/// Full builder: stores every part as given. Descriptions, buyer and additional
		/// identifications, origin country, classifications and properties are set only here.
		/// </summary>
		public static ItemType CreateItem(DescriptionType[] descriptions, NameType1 name, ItemIdentificationType buyersItemIdentification, ItemIdentificationType sellersItemIdentification, ItemIdentificationType standardItemIdentification, ItemIdentificationType[] additionalItemIdentifications, CountryType originCountry, CommodityClassificationType[] commodityClassifications, TaxCategoryType[] taxCategories, ItemPropertyType[] additionalItemProperties)
		{
			ItemType item = new ItemType();
			item.Description = descriptions;
			item.Name = name;
			item.BuyersItemIdentification = buyersItemIdentification;
			item.SellersItemIdentification = sellersItemIdentification;
			item.StandardItemIdentification = standardItemIdentification;
			item.AdditionalItemIdentification = additionalItemIdentifications;
			item.OriginCountry = originCountry;
			item.CommodityClassification = commodityClassifications;
			item.ClassifiedTaxCategory = taxCategories;
			item.AdditionalItemProperty = additionalItemProperties;
			return item;
		}

		/// <summary>
		/// The seller's identification and the name are always built, even from null strings. The
		/// single tax category is wrapped in a one-element array.
		/// </summary>
		public static ItemType CreateItem(string name, string sellersItemIdentification, TaxCategoryType taxCategory)
		{
			ItemIdentificationType sellersId2 = CreateItemIdentification(CreateIDType(sellersItemIdentification));
			NameType1 name2 = CreateName1(name);
			TaxCategoryType[] taxCategory2 = CreateTaxCategories(taxCategory);
			
			return CreateItem(
				null,
				name2,
				null,
				sellersId2,
				null,
				null,
				null,
				null,
				taxCategory2,
				null);
		}

		/// <summary>
		/// The standard identification is wrapped only when given. The tax category array is stored
		/// as passed.
		/// </summary>
		public static ItemType CreateItem(string name, string sellersItemIdentification, IDType standardItemIdentification, TaxCategoryType[] taxCategories)
		{
			ItemIdentificationType sellersId2       = CreateItemIdentification(CreateIDType(sellersItemIdentification));
			ItemIdentificationType standardId2      = standardItemIdentification == null ? null : CreateItemIdentification(standardItemIdentification);
			NameType1 name2                         = CreateName1(name);

			return CreateItem(
				null,
				name2,
				null,
				sellersId2,
				standardId2,
				null,
				null,
				null,
				taxCategories,
				null);
		}
		#endregion

		#region Quantity Types

		/// <summary>
		/// The quantity is stored unrounded together with the unit code string, which is not
		/// validated.
		/// </summary>
		public static InvoicedQuantityType CreateInvoicedQuantity(decimal quantity, string unitCode)
		{
			InvoicedQuantityType invoicedQuantityType	= new InvoicedQuantityType();
			invoicedQuantityType.Value					= quantity;
			invoicedQuantityType.unitCode				= unitCode;
			return invoicedQuantityType;
		}

		/// <summary>
		/// Same as the invoiced quantity, for credit note lines.
		/// </summary>
		public static CreditedQuantityType CreateCreditedQuantity(decimal quantity, string unitCode)
		{
			CreditedQuantityType creditedQuantityType	= new CreditedQuantityType();
			creditedQuantityType.Value					= quantity;
			creditedQuantityType.unitCode				= unitCode;
			return creditedQuantityType;
		}

		/// <summary>
		/// Same pattern, for order line items.
		/// </summary>
		public static QuantityType2 CreateQuantity2(decimal quantity, string unitCode)
		{
			QuantityType2 quantityType					= new QuantityType2();
			quantityType.Value							= quantity;
			quantityType.unitCode						= unitCode;
			return quantityType;
		}
		#endregion

		#region PriceType

		/// <summary>
		/// Stores the price amount, base quantity and price-level allowances as given.
		/// </summary>
		public static PriceType CreatePrice(PriceAmountType priceAmount, BaseQuantityType baseQuantity, AllowanceChargeType[] allowanceCharges)
		{
			PriceType priceType = new PriceType();
			priceType.PriceAmount = priceAmount;
			priceType.BaseQuantity = baseQuantity;
			priceType.AllowanceCharge = allowanceCharges;
			return priceType;
		}

		/// <summary>
		/// The price is rounded to two decimals in NOK. The base quantity is 1 of the given unit,
		/// so the price is per single unit. No price-level allowances are set.
		/// </summary>
		public static PriceType CreatePrice(decimal price, string unitCode)
		{
			PriceAmountType priceAmount		= CreatePriceAmountType(price);
			BaseQuantityType baseQuantity	= CreateBaseQuantity(1, unitCode);
			AllowanceChargeType[] allowanceCharges = null;

			return CreatePrice(
				priceAmount,
				baseQuantity,
				allowanceCharges);
		}

		#endregion

		#region OrderLineReference

		/// <summary>
		/// Stores the line ID by reference.
		/// </summary>
		public static OrderLineReferenceType CreateOrderLineReference(LineIDType lineID)
		{
			OrderLineReferenceType orderLineReferenceType = new OrderLineReferenceType();
			orderLineReferenceType.LineID = lineID;
			return orderLineReferenceType;
		}

		/// <summary>
		/// Wraps the line ID string, already suffixed by the line builders, as a LineIDType.
		/// </summary>
		public static OrderLineReferenceType CreateOrderLineReference(string lineID)
		{
			LineIDType lineID2 = CreateLineID(lineID);

			return CreateOrderLineReference(
				lineID2);
		}

		#endregion

		#region LineIDType

		/// <summary>
		/// Stores the line ID text unchanged.
		/// </summary>
		public static LineIDType CreateLineID(string lineID)
		{
			LineIDType lineIDType = new LineIDType();
			lineIDType.Value = lineID;
			return lineIDType;
		}

		#endregion

		#region PriceAmountType

		/// <summary>
		/// The currency object must be non-null, because GetCurrency is called on it directly.
		/// </summary>
		public static PriceAmountType CreatePriceAmountType(decimal amount, ISO4217 currencyID)
		{
			PriceAmountType pat		= new PriceAmountType();
			// The price is rounded half away from zero to two decimals. The line builders
			// compute the allowance gap from the price rounded the same way.
			pat.Value               = Decimal.Round(amount, 2, MidpointRounding.AwayFromZero);
			pat.currencyID          = currencyID.GetCurrency();
			return pat;
		}

		/// <summary>
		/// Price amount in NOK.
		/// </summary>
		public static PriceAmountType CreatePriceAmountType(decimal amount)
		{
			return CreatePriceAmountType(amount, Codes.Factory.CreateISO4217(ISO4217.Codes.NOK));
		}
		
		#endregion

		#region BaseQuantityType

		/// <summary>
		/// Stores the quantity and unit code unrounded. CreatePrice always passes 1.
		/// </summary>
		public static BaseQuantityType CreateBaseQuantity(decimal quantity, string unitCode)
		{
			BaseQuantityType baseQuantityType = new BaseQuantityType();
			baseQuantityType.Value = quantity;
			baseQuantityType.unitCode = unitCode;
			return baseQuantityType;
		}

		#endregion

		#region ItemIdentification

		/// <summary>
		/// Stores the ID by reference.
		/// </summary>
		public static ItemIdentificationType CreateItemIdentification(IDType id)
		{
			ItemIdentificationType itemIdentification   = new ItemIdentificationType();
			itemIdentification.ID                       = id;
			return itemIdentification;
		}

		#endregion

		#region DueDateType

		/// <summary>
		/// Stores the due date as given, including any time of day.
		/// </summary>
		public static DueDateType CreateDueDate(DateTime dueDate)
		{
			DueDateType dueDateType = new DueDateType();
			dueDateType.Value = dueDate;
			return dueDateType;
		}

		#endregion
		
		#region CustomizationID

		/// <summary>
		/// Only EHFBilling_30 and EHFOrder_10 get a customization string. Any other Type returns an
		/// element whose Value was never set.
		/// </summary>
		public static CustomizationIDType CreateCustomizationID(Formats.EHF.Type type)
		{
			CustomizationIDType customizationID = new CustomizationIDType();

			switch (type)
			{
				case Type.EHFBilling_30:
					customizationID.Value = "urn:cen.eu:en16931:2017#compliant#urn:fdc:peppol.eu:2017:poacc:billing:3.0";
					break;

				case Type.EHFOrder_10:
					customizationID.Value = "urn:fdc:peppol.eu:poacc:trns:order:3";
					break;

				default:
					break;
			}

			return customizationID;
		}

		#endregion

		#region ProfileID

		/// <summary>
		/// Same two types as CreateCustomizationID. Any other Type leaves the profile Value unset.
		/// </summary>
		public static ProfileIDType CreateProfileID(Type type)
		{
			ProfileIDType customizationID = new ProfileIDType();

			switch (type)
			{
				case Type.EHFBilling_30:
					customizationID.Value = "urn:fdc:peppol.eu:2017:poacc:billing:01:1.0";
					break;

				case Type.EHFOrder_10:
					customizationID.Value = "urn:fdc:peppol.eu:poacc:bis:order_only:3";
					break;

				default:
					break;
			}

			return customizationID;
		}

		#endregion

		/// <summary>
		/// The customization and profile are always the EHFBilling_30 values, whatever the caller
		/// passes. notes must be non-null because Count() is called on it, and an empty array is
		/// stored as null. The other arrays are stored as passed, empty or not.
		/// </summary>
		public static InvoiceType CreateInvoice(
			IDType invoiceID, IssueDateType issueDate, DueDateType dueDate, InvoiceTypeCodeType invoiceTypeCode, 
			NoteType[] notes, DocumentCurrencyCodeType documentCurrencyCode, OrderReferenceType orderReference, 
			DocumentReferenceType[] contractDocumentReferences, DocumentReferenceType[] additionalDocumentReferences, 
			SupplierPartyType accountingSupplierParty, CustomerPartyType accountingCustomerParty, 
			DeliveryType[] delivery, PaymentMeansType[] paymentMeans, 
			TaxTotalType[] taxTotals, MonetaryTotalType legalMonetaryTotal, InvoiceLineType[] invoiceLines)
		{
			InvoiceType invoice	= new InvoiceType();

			invoice.CustomizationID                     = CreateCustomizationID(Type.EHFBilling_30);
			invoice.ProfileID                           = CreateProfileID(Type.EHFBilling_30);

			invoice.ID                                  = invoiceID;
			invoice.IssueDate							= issueDate;
			invoice.DueDate                             = dueDate;
			invoice.InvoiceTypeCode						= invoiceTypeCode;
			// Pairs with CreateNotes(string), which returns an empty array for a blank note, so a
			// blank note ends up as a null Note here.
			invoice.Note								= notes.Count() == 0 ? null : notes;
			invoice.DocumentCurrencyCode				= documentCurrencyCode;
			invoice.OrderReference						= orderReference;
			invoice.ContractDocumentReference			= contractDocumentReferences;
			invoice.AdditionalDocumentReference			= additionalDocumentReferences;
			invoice.AccountingSupplierParty				= accountingSupplierParty;
			invoice.AccountingCustomerParty				= accountingCustomerParty;
			invoice.Delivery							= delivery;
			invoice.PaymentMeans						= paymentMeans;
			invoice.TaxTotal							= taxTotals;
			invoice.LegalMonetaryTotal					= legalMonetaryTotal;
			invoice.InvoiceLine							= invoiceLines;

			return invoice;
		}

		/// <summary>
		/// Mirrors CreateInvoice with the same billing customization and profile and the same
		/// empty-notes-to-null rule. A credit note takes no due date.
		/// </summary>
		public static CreditNoteType CreateCreditNote(
			IDType invoiceID, IssueDateType issueDate, CreditNoteTypeCodeType creditNoteTypeCode, 
			NoteType[] notes, DocumentCurrencyCodeType documentCurrencyCode, OrderReferenceType orderReference, 
			DocumentReferenceType[] contractDocumentReferences, DocumentReferenceType[] additionalDocumentReferences, 
			SupplierPartyType accountingSupplierParty, CustomerPartyType accountingCustomerParty, 
			DeliveryType[] delivery, PaymentMeansType[] paymentMeans, 
			TaxTotalType[] taxTotals, MonetaryTotalType legalMonetaryTotal, CreditNoteLineType[] creditNoteLines)
		{
			CreditNoteType creditNote	= new CreditNoteType();

			creditNote.CustomizationID                  = CreateCustomizationID(Type.EHFBilling_30);
			creditNote.ProfileID                        = CreateProfileID(Type.EHFBilling_30);

			creditNote.ID								= invoiceID;
			creditNote.IssueDate						= issueDate;
			creditNote.CreditNoteTypeCode               = creditNoteTypeCode;
			// notes must be non-null here too. An empty array becomes null.
			creditNote.Note								= notes.Count() == 0 ? null : notes;
			creditNote.DocumentCurrencyCode				= documentCurrencyCode;
			creditNote.OrderReference					= orderReference;
			creditNote.ContractDocumentReference		= contractDocumentReferences;
			creditNote.AdditionalDocumentReference		= additionalDocumentReferences;
			creditNote.AccountingSupplierParty			= accountingSupplierParty;
			creditNote.AccountingCustomerParty			= accountingCustomerParty;
			creditNote.Delivery							= delivery;
			creditNote.PaymentMeans						= paymentMeans;
			creditNote.TaxTotal							= taxTotals;
			creditNote.LegalMonetaryTotal				= legalMonetaryTotal;
			creditNote.CreditNoteLine					= creditNoteLines;

			return creditNote;
		}

		/// <summary>
		/// Uses the EHFOrder_10 customization and profile. Unlike the invoice and the credit note,
		/// notes are stored exactly as passed, so an empty array stays empty and a null stays null
		/// without throwing.
		/// </summary>
		public static OrderType CreateOrder(
			IDType orderID, SalesOrderIDType salesOrderID, IssueDateType issueDate,
			NoteType[] notes, DocumentCurrencyCodeType documentCurrencyCode, CustomerReferenceType customerReference,
			CustomerPartyType customerParty, SupplierPartyType supplierParty, DeliveryType[] deliveries, OrderLineType[] orderLines)
		{
			OrderType order = new OrderType();

			order.CustomizationID = CreateCustomizationID(Type.EHFOrder_10);
			order.ProfileID = CreateProfileID(Type.EHFOrder_10);

			order.ID								= orderID;
			order.SalesOrderID						= salesOrderID;
			order.IssueDate							= issueDate;
			order.Note								= notes;
			order.DocumentCurrencyCode				= documentCurrencyCode;
			order.CustomerReference					= customerReference;
			order.BuyerCustomerParty				= customerParty;
			order.SellerSupplierParty				= supplierParty;
			order.Delivery							= deliveries;
			order.OrderLine							= orderLines;

			return order;
		}
	}
}
