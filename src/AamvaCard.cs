using System;

namespace SELVARIA
{
    public class AamvaCard
    {
        // return address part 1
        [DataMember]
        public string Address1
        {
            get { return _Address1; }
            set { _Address1 = value; }
        }

        // return address part 2
        [DataMember]
        public string Address2
        {
            get { return _Address2; }
            set { _Address2 = value; }
        }
        private string _Address1;

        private string _Address2;

        [DataMember]
        public DateTime? Birthdate
        {
            get { return _Birthdate; }
            set { _Birthdate = value; }
        }
        private DateTime? _Birthdate;

        // city name
        [DataMember]
        public string City
        {
            get { return _City; }
            set { _City = value; }
        }
        private string _City;

        [DataMember]
        public string ClassificationCode
        {
            get { return _ClassificationCode; }
            set { _ClassificationCode = value; }
        }
        private string _ClassificationCode;

        [DataMember]
        public string Country
        {
            get { return _Country; }
            set { _Country = value; }
        }
        private string _Country;

        [DataMember]
        public string EndorsementsCode
        {
            get { return _EndorsementsCode; }
            set { _EndorsementsCode = value; }
        }
        private string _EndorsementsCode;

        [DataMember]
        public DateTime? ExpirationDate
        {
            get { return _ExpirationDate; }
            set { _ExpirationDate = value; }
        }
        private DateTime? _ExpirationDate;

        [DataMember]
        public string EyeColor
        {
            get { return _EyeColor; }
            set { _EyeColor = value; }
        }
        private string _EyeColor;

        [DataMember]
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }
        private string _FirstName;

        [DataMember]
        public string FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }
        private string _FullName;

        [DataMember]
        public string Gender
        {
            get { return _Gender; }
            set { _Gender = value; }
        }
        private string _Gender;

        [DataMember]
        public string HairColor
        {
            get { return _HairColor; }
            set { _HairColor = value; }
        }
        private string _HairColor;

        [DataMember]
        public string Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        private string _Height;

        [DataMember]
        public string IIN
        {
            get { return _IIN; }
            set { _IIN = value; }
        }
        private string _IIN;

        [DataMember]
        public DateTime? IssueDate
        {
            get { return _IssueDate; }
            set { _IssueDate = value; }
        }
        private DateTime? _IssueDate;

        // issued by name
        [DataMember]
        public string IssuedBy
        {
            get { return _IssuedBy; }
            set { _IssuedBy = value; }
        }
        private string _IssuedBy;

        [DataMember]
        public string JurisdictionCode
        {
            get { return _JurisdictionCode; }
            set { _JurisdictionCode = value; }
        }
        private string _JurisdictionCode;

        // last name
        [DataMember]
        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }
        private string _LastName;

        [DataMember]
        public string LicenseNumber
        {
            get { return _LicenseNumber; }
            set { _LicenseNumber = value; }
        }
        private string _LicenseNumber;

        // middle name
        [DataMember]
        public string MiddleName
        {
            get { return _MiddleName; }
            set { _MiddleName = value; }
        }
        private string _MiddleName;

        // first name prefix
        [DataMember]
        public string NamePrefix
        {
            get { return _NamePrefix; }
            set { _NamePrefix = value; }
        }
        private string _NamePrefix;

        // last name suffix
        [DataMember]
        public string NameSuffix
        {
            get { return _NameSuffix; }
            set { _NameSuffix = value; }
        }
        private string _NameSuffix;

        // address postal code
        [DataMember]
        public string PostalCode
        {
            get { return _PostalCode; }
            set { _PostalCode = value; }
        }
        private string _PostalCode;

        [DataMember]
        public string Race
        {
            get { return _Race; }
            set { _Race = value; }
        }
        private string _Race;

        [DataMember]
        public string RestrictionCode
        {
            get { return _RestrictionCode; }
            set { _RestrictionCode = value; }
        }
        private string _RestrictionCode;

        [DataMember]
        public string Specification
        {
            get { return _Specification; }
            set { _Specification = value; }
        }
        private string _Specification;

        [DataMember]
        public string WeightKG
        {
            get { return _WeightKG; }
            set { _WeightKG = value; }
        }
        private string _WeightKG;

        [DataMember]
        public string WeightLBS
        {
            get { return _WeightLBS; }
            set { _WeightLBS = value; }
        }
        private string _WeightLBS;

        [DataMember]
        public string ParserId
        {
            get { return _ParserId; }
            set { _ParserId = value; }
        }
        private string _ParserId;

        [DataMember]
        public string CountryCode
        {
            get { return _CountryCode; }
            set { _CountryCode = value; }
        }
        private string _CountryCode;

        [DataMember]
        public string DocumentType
        {
            get { return _DocumentType; }
            set { _DocumentType = value; }
        }
        private string _DocumentType;
    }
}
