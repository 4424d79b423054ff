/*
 * Defines IDCard, a mutable record with one IDCardField-wrapped property for each card attribute,
 * and AamvaProxy, a retired subclass of IdentityCardPresenter. Each property is a plain getter and
 * setter over a private field. Nothing here fills those fields, so any value comes from whatever
 * code assigns the properties. The type arguments show what each attribute holds: nullable dates,
 * nullable flags, a nullable character, and strings for everything else.
 */
using System;
using System.Collections.Generic;
using SELVARIA.aamva_parser;

namespace SELVARIA
{
    /// <summary>
    /// Holds the strongly typed fields of an identity card, each wrapped in an IDCardField.
    /// </summary>
    public class IDCard : ISupportedFields, IAamvaDriverLicense
    {
        #region Private Class Data Members

        /// <summary>
        /// No constructor here assigns these fields, so each holds the default for its type until a
        /// setter runs. Nothing is validated or converted on the way in.
        /// </summary>
        private IDCardField<string> _countryCode;
        private IDCardField<string> _documentType;
        private IDCardField<string> _parserId;
        private IDCardField<string> _specification;
        private IDCardField<string> _address1;
        private IDCardField<string> _address2;
        /// <summary>
        /// DateTime? as the wrapped type lets a missing or unparsable date stay empty instead of
        /// defaulting to DateTime.MinValue.
        /// </summary>
        private IDCardField<DateTime?> _birthdate;
        private IDCardField<DateTime?> _cardRevisionDate;
        private IDCardField<string> _city;
        private IDCardField<string> _classificationCode;
        /// <summary>
        /// The compliance type is a single character, and the nullable form allows it to be absent.
        /// </summary>
        private IDCardField<char?> _complianceType;
        private IDCardField<string> _country;
        private IDCardField<string> _endorsementCodeDescription;
        private IDCardField<string> _endorsementsCode;
        private IDCardField<string> _ethnicityCode;
        private IDCardField<DateTime?> _expirationDate;
        private IDCardField<string> _eyeColor;
        private IDCardField<string> _firstName;
        private IDCardField<string> _fullName;
        private IDCardField<string> _gender;
        private IDCardField<string> _hairColor;
        private IDCardField<DateTime?> _hazmatExpDate;
        /// <summary>
        /// Height is stored as text, so no unit or numeric conversion happens in this class.
        /// </summary>
        private IDCardField<string> _height;
        private IDCardField<string> _iIN;
        private IDCardField<DateTime?> _issueDate;
        private IDCardField<string> _issuedBy;
        private IDCardField<string> _jurisdictionCode;
        private IDCardField<string> _lastName;
        /// <summary>
        /// The license number is kept as a string, which preserves leading zeros and letters
        /// exactly as given.
        /// </summary>
        private IDCardField<string> _licenseNumber;
        /// <summary>
        /// The wrapped bool? has three states: true, false, or no value when the card does not say.
        /// </summary>
        private IDCardField<bool?> _limitedDurationDocument;
        private IDCardField<string> _middleName;
        private IDCardField<string> _namePrefix;
        private IDCardField<string> _nameSuffix;
        private IDCardField<bool?> _organDonor;
        private IDCardField<string> _postalCode;
        private IDCardField<string> _race;
        private IDCardField<string> _restrictionCode;
        private IDCardField<string> _restrictionCodeDescription;
        private IDCardField<string> _vehicleClassCode;
        private IDCardField<string> _vehicleClassCodeDescription;
        private IDCardField<bool?> _veteran;
        /// <summary>
        /// Weight is held in two separate string fields, kilograms and pounds. Neither is derived
        /// from the other here, so a caller may set one, both, or neither.
        /// </summary>
        private IDCardField<string> _weightKG;
        private IDCardField<string> _weightLBS;

        #endregion

        #region Class Properties

        /// <summary>
        /// Every property below follows the same pattern: the getter returns the backing field, and
        /// the setter replaces the whole wrapper, null included.
        /// </summary>
        public IDCardField<string> CountryCode
        {
            get { return _countryCode; }
            set { this._countryCode = value; }
        }
        public IDCardField<string> DocumentType
        {
            get { return _documentType; }
            set { this._documentType = value; }
        }
        public IDCardField<string> ParserId
        {
            get { return _parserId; }
            set { this._parserId = value; }
        }
        public IDCardField<string> Specification
        {
            get { return _specification; }
            set { this._specification = value; }
        }
        public IDCardField<string> Address1
        {
            get { return _address1; }
            set { this._address1 = value; }
        }

        public IDCardField<string> Address2
        {
            get { return _address2; }
            set { this._address2 = value; }
        }

        /// <summary>
        /// Reads whatever was last assigned. Date parsing and range checks happen outside this
        /// class.
        /// </summary>
        public IDCardField<DateTime?> Birthdate
        {
            get { return _birthdate; }
            set { this._birthdate = value; }
        }

        public IDCardField<DateTime?> CardRevisionDate
        {
            get { return _cardRevisionDate; }
            set { this._cardRevisionDate = value; }
        }

        public IDCardField<string> City
        {
            get { return _city; }
            set { this._city = value; }
        }

        public IDCardField<string> ClassificationCode
        {
            get { return _classificationCode; }
            set { this._classificationCode = value; }
        }

        /// <summary>
        /// Replacing the wrapper swaps out both its value and anything else IDCardField carries.
        /// </summary>
        public IDCardField<char?> ComplianceType
        {
            get { return _complianceType; }
            set { this._complianceType = value; }
        }

        public IDCardField<string> Country
        {
            get { return _country; }
            set { this._country = value; }
        }

        public IDCardField<string> EndorsementCodeDescription
        {
            get { return _endorsementCodeDescription; }
            set { this._endorsementCodeDescription = value; }
        }

        public IDCardField<string> EndorsementsCode
        {
            get { return _endorsementsCode; }
            set { this._endorsementsCode = value; }
        }

        public IDCardField<string> EthnicityCode
        {
            get { return _ethnicityCode; }
            set { this._ethnicityCode = value; }
        }

        public IDCardField<DateTime?> ExpirationDate
        {
            get { return _expirationDate; }
            set { this._expirationDate = value; }
        }

        public IDCardField<string> EyeColor
        {
            get { return _eyeColor; }
            set { this._eyeColor = value; }
        }

        public IDCardField<string> FirstName
        {
            get { return _firstName; }
            set { this._firstName = value; }
        }

        public IDCardField<string> FullName
        {
            get { return _fullName; }
            set { this._fullName = value; }
        }

        public IDCardField<string> Gender
        {
            get { return _gender; }
            set { this._gender = value; }
        }

        public IDCardField<string> HairColor
        {
            get { return _hairColor; }
            set { this._hairColor = value; }
        }

        /// <summary>
        /// Stored apart from ExpirationDate, so the two dates can differ or one can be empty.
        /// </summary>
        public IDCardField<DateTime?> HAZMATExpDate
        {
            get { return _hazmatExpDate; }
            set { this._hazmatExpDate = value; }
        }

        public IDCardField<string> Height
        {
            get { return _height; }
            set { this._height = value; }
        }

        public IDCardField<string> IIN
        {
            get { return _iIN; }
            set { this._iIN = value; }
        }

        public IDCardField<DateTime?> IssueDate
        {
            get { return _issueDate; }
            set { this._issueDate = value; }
        }

        public IDCardField<string> IssuedBy
        {
            get { return _issuedBy; }
            set { this._issuedBy = value; }
        }

        public IDCardField<string> JurisdictionCode
        {
            get { return _jurisdictionCode; }
            set { this._jurisdictionCode = value; }
        }

        public IDCardField<string> LastName
        {
            get { return _lastName; }
            set { this._lastName = value; }
        }

        public IDCardField<string> LicenseNumber
        {
            get { return _licenseNumber; }
            set { this._licenseNumber = value; }
        }

        /// <summary>
        /// Like OrganDonor and Veteran, this flag can be left empty to separate "unknown" from
        /// false.
        /// </summary>
        public IDCardField<bool?> LimitedDurationDocument
        {
            get { return _limitedDurationDocument; }
            set { this._limitedDurationDocument = value; }
        }

        public IDCardField<string> MiddleName
        {
            get { return _middleName; }
            set { this._middleName = value; }
        }

        public IDCardField<string> NamePrefix
        {
            get { return _namePrefix; }
            set { this._namePrefix = value; }
        }

        public IDCardField<string> NameSuffix
        {
            get { return _nameSuffix; }
            set { this._nameSuffix = value; }
        }

        public IDCardField<bool?> OrganDonor
        {
            get { return _organDonor; }
            set { this._organDonor = value; }
        }

        public IDCardField<string> PostalCode
        {
            get { return _postalCode; }
            set { this._postalCode = value; }
        }

        public IDCardField<string> Race
        {
            get { return _race; }
            set { this._race = value; }
        }

        /// <summary>
        /// The code and its description are separate properties and are not kept in sync here.
        /// Setting one leaves the other unchanged, as with the endorsement and vehicle class pairs.
        /// </summary>
        public IDCardField<string> RestrictionCode
        {
            get { return _restrictionCode; }
            set { this._restrictionCode = value; }
        }

        public IDCardField<string> RestrictionCodeDescription
        {
            get { return _restrictionCodeDescription; }
            set { this._restrictionCodeDescription = value; }
        }

        public IDCardField<string> VehicleClassCode
        {
            get { return _vehicleClassCode; }
            set { this._vehicleClassCode = value; }
        }

        public IDCardField<string> VehicleClassCodeDescription
        {
            get { return _vehicleClassCodeDescription; }
            set { this._vehicleClassCodeDescription = value; }
        }

        public IDCardField<bool?> Veteran
        {
            get { return _veteran; }
            set { this._veteran = value; }
        }

        /// <summary>
        /// Setting WeightKG does not update WeightLBS, so a caller needing both units must assign
        /// both.
        /// </summary>
        public IDCardField<string> WeightKG
        {
            get { return _weightKG; }
            set { this._weightKG = value; }
        }

        public IDCardField<string> WeightLBS
        {
            get { return _weightLBS; }
            set { this._weightLBS = value; }
        }

        #endregion

    }

    /// <summary>
    /// Passing true to Obsolete makes any use of AamvaProxy a compile-time error, which directs
    /// callers to IdentityCardPresenter.
    /// </summary>
    [Obsolete("Use IdentityCardPresenter", true)]
    public class AamvaProxy : IdentityCardPresenter
    {
        /// <summary>
        /// Hands the dictionary straight to the IdentityCardPresenter constructor and does nothing
        /// of its own.
        /// </summary>
        public AamvaProxy(System.Collections.Generic.Dictionary<string, string> fields)
            : base(fields) { }
    }
}
