/*
 * Parses a decoded identity-card string into an IdentityCardPresenter and exposes its fields to
 * COM clients as plain strings. ParseText or ExtractInfo must run first, because every property
 * reads the stored presenter again on each access rather than copying values out. Most properties
 * are gated by the licensing status: when unlicensed they return the TrialVersion resource text
 * instead of data. FirstName, FullName, LastName and MiddleName skip that check and always read
 * the presenter. Dates are formatted with the current culture's short date pattern, and booleans
 * go through a private formatter.
 */
using SELVARIA;
using Ar;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Nautilus
{
	/// <summary>
	/// The fixed Guid gives this class a stable COM class identity, and ComVisible(true) lets COM
	/// clients create it and call its IDriverLicense members.
	/// </summary>
	[Guid("8A9E9B92-109C-4e6f-8311-69C9EAA3EF1E")]
	[ComVisible(true)]
	public class DriverLicense : IDriverLicense
	{
        /// <summary>
        /// Only ExtractInfo assigns this field. If a later parse throws, the assignment is skipped
        /// and the previous presenter stays in place, so properties keep returning the earlier
        /// card's data.
        /// </summary>
        private IdentityCardPresenter _presenter;
                
        /// <summary>
        /// The machine code is recomputed on every read by calling MVID.GetMachineCode with all six
        /// flags set to true. Nothing is cached here.
        /// </summary>
        public static string ComputerId
        {
            get
            {
                return MVID.GetMachineCode(true, true, true, true, true, true);
            }
        }

        #region IDriverLicense Members

        /// <summary>
        /// ExtractInfo fills this on failure and never clears it on success, so text from an
        /// earlier failed parse can outlive a later successful one.
        /// </summary>
        public string ExceptionMessage { get; set; }

        /// <summary>
        /// This is the pattern most properties share. When licensed, it selects the field from the
        /// presenter, passes it through EncodedOrInferred, and falls back to string.Empty through
        /// Return. When unlicensed, it returns the TrialVersion resource string. The Mandatory and
        /// DataElement attributes are metadata only and do not change what the getter returns.
        /// </summary>
        [Mandatory]
        [DataElement(DataElementCategory.CustomerAddress)]
        public string Address1 { get { return IsLicensed() ? _presenter.With(e => e.Address1).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion;   } }

        [DataElement(DataElementCategory.CustomerAddress)]
        public string Address2 { get { return IsLicensed() ? _presenter.With(e => e.Address2).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        /// <summary>
        /// Get applies the formatter to the value and otherwise supplies string.Empty. The "d"
        /// pattern follows the current culture, so 7 March 1985 becomes "3/7/1985" under en-US and
        /// "07/03/1985" under en-GB.
        /// </summary>
        [Mandatory]
        [DataElement(DataElementCategory.CustomerInfo)]
        public string Birthdate { get { return IsLicensed() ? _presenter.With(e => e.Birthdate).EncodedOrInferred().Get(x => x.Value.ToString("d"), string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [Mandatory]
        [DataElement(DataElementCategory.CustomerAddress)]
        public string City { get { return IsLicensed() ? _presenter.With(e => e.City).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [DataElement(DataElementCategory.DocumentInfo)]
        public string Country { get { return IsLicensed() ? _presenter.With(e => e.CountryCode).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [Mandatory]
        [DataElement(DataElementCategory.DocumentInfo)]
        public string ExpirationDate { get { return IsLicensed() ? _presenter.With(e => e.ExpirationDate).EncodedOrInferred().Get(x => x.Value.ToString("d"), string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [DataElement(DataElementCategory.CustomerPhysicalDescription)]
        public string EyeColor { get { return IsLicensed() ? _presenter.With(e => e.EyeColor).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        /// <summary>
        /// There is no IsLicensed check here, so an unlicensed caller still receives the real first
        /// name.
        /// </summary>
        [Mandatory]
        [DataElement(DataElementCategory.CustomerInfo)]
        public string FirstName { get { return _presenter.With(e => e.FirstName).EncodedOrInferred().Return(string.Empty); } }

        /// <summary>
        /// Like FirstName, this getter is not gated by licensing.
        /// </summary>
        [Mandatory]
        [DataElement(DataElementCategory.CustomerInfo)]
        public string FullName { get { return _presenter.With(e => e.FullName).EncodedOrInferred().Return(string.Empty); } }

        [Mandatory]
        [DataElement(DataElementCategory.CustomerPhysicalDescription)]
        public string Gender { get { return IsLicensed() ? _presenter.With(e => e.Gender).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [DataElement(DataElementCategory.CustomerPhysicalDescription)]
        public string HairColor { get { return IsLicensed() ? _presenter.With(e => e.HairColor).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [DataElement(DataElementCategory.CustomerPhysicalDescription)]
        public string Height { get { return IsLicensed() ? _presenter.With(e => e.Height).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [Mandatory]
        [DataElement(DataElementCategory.DocumentInfo)]
        public string IIN { get { return IsLicensed() ? _presenter.With(e => e.IIN).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [DataElement(DataElementCategory.DocumentInfo)]
        public string IssueDate { get { return IsLicensed() ? _presenter.With(e => e.IssueDate).EncodedOrInferred().Get(x => x.Value.ToString("d"), string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [Mandatory]
        [DataElement(DataElementCategory.DocumentInfo)]
        public string IssuedBy { get { return IsLicensed() ? _presenter.With(e => e.IssuedBy).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [Mandatory]
        [DataElement(DataElementCategory.CustomerAddress)]
        public string JurisdictionCode { get { return IsLicensed() ? _presenter.With(e => e.JurisdictionCode).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        /// <summary>
        /// This name field is also returned regardless of licensing status.
        /// </summary>
        [Mandatory]
        [DataElement(DataElementCategory.CustomerInfo)]
        public string LastName { get { return _presenter.With(e => e.LastName).EncodedOrInferred().Return(string.Empty); } }

        [Mandatory]
        [DataElement(DataElementCategory.DocumentInfo)]
        public string LicenseNumber { get { return IsLicensed() ? _presenter.With(e => e.LicenseNumber).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        /// <summary>
        /// The middle name is the fourth and last ungated name field.
        /// </summary>
        [DataElement(DataElementCategory.CustomerInfo)]
        public string MiddleName { get { return _presenter.With(e => e.MiddleName).EncodedOrInferred().Return(string.Empty); } }

        /// <summary>
        /// Unlike the name fields above, the prefix is gated and returns the trial text when
        /// unlicensed.
        /// </summary>
        [DataElement(DataElementCategory.CustomerInfo)]
        public string NamePrefix { get { return IsLicensed() ? _presenter.With(e => e.NamePrefix).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [DataElement(DataElementCategory.CustomerInfo)]
        public string NameSuffix { get { return IsLicensed() ? _presenter.With(e => e.NameSuffix).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [Mandatory]
        [DataElement(DataElementCategory.CustomerAddress)]
        public string PostalCode { get { return IsLicensed() ? _presenter.With(e => e.PostalCode).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [DataElement(DataElementCategory.CustomerPhysicalDescription)]
        public string Race { get { return IsLicensed() ? _presenter.With(e => e.Race).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [DataElement(DataElementCategory.DocumentInfo)]
        public string Specification { get { return IsLicensed() ? _presenter.With(e => e.Specification).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        /// <summary>
        /// The kilogram and pound weights are read from separate presenter fields, and no unit
        /// conversion is done in this class.
        /// </summary>
        [DataElement(DataElementCategory.CustomerPhysicalDescription)]
        public string WeightKG { get { return IsLicensed() ? _presenter.With(e => e.WeightKG).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [DataElement(DataElementCategory.CustomerPhysicalDescription)]
        public string WeightLBS { get { return IsLicensed() ? _presenter.With(e => e.WeightLBS).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        /// <summary>
        /// string.Format asks the provider for an ICustomFormatter, receives the BooleanFormatter
        /// itself, and that object renders the value. The output is therefore always "True" or
        /// "False", whatever the current culture.
        /// </summary>
        [DataElement(DataElementCategory.CustomerInfo)]
        public string Veteran { get { return IsLicensed() ? _presenter.With(e => e.Veteran).EncodedOrInferred().Get(x => string.Format(new BooleanFormatter(), "{0}", x.Value), string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [DataElement(DataElementCategory.CustomerInfo)]
        public string OrganDonor { get { return IsLicensed() ? _presenter.With(e => e.OrganDonor).EncodedOrInferred().Get(x => string.Format(new BooleanFormatter(), "{0}", x.Value), string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }
      
        [DataElement(DataElementCategory.DocumentInfo)]
        public string LimitedDurationDocument { get { return IsLicensed() ? _presenter.With(e => e.LimitedDurationDocument).EncodedOrInferred().Get(x => string.Format(new BooleanFormatter(), "{0}", x.Value), string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }
        
        /// <summary>
        /// This date uses the same culture-dependent "d" short date formatting as Birthdate.
        /// </summary>
        [DataElement(DataElementCategory.DocumentInfo)]
        public string HAZMATExpDate { get { return IsLicensed() ? _presenter.With(e => e.HAZMATExpDate).EncodedOrInferred().Get(x => x.Value.ToString("d"), string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }
        
        [DataElement(DataElementCategory.DocumentInfo)]
        public string CardRevisionDate { get { return IsLicensed() ? _presenter.With(e => e.CardRevisionDate).EncodedOrInferred().Get(x => x.Value.ToString("d"), string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }
        
        /// <summary>
        /// The value is rendered with its default ToString, not with a date or boolean formatter.
        /// </summary>
        [DataElement(DataElementCategory.DocumentInfo)]
        public string ComplianceType { get { return IsLicensed() ? _presenter.With(e => e.ComplianceType).EncodedOrInferred().Get(x => x.Value.ToString(), string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }
        
        [DataElement(DataElementCategory.DocumentInfo)]
        public string RestrictionCodeDescription { get { return IsLicensed() ? _presenter.With(e => e.RestrictionCodeDescription).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }
        
        [DataElement(DataElementCategory.DocumentInfo)]
        public string EndorsementCodeDescription { get { return IsLicensed() ? _presenter.With(e => e.EndorsementCodeDescription).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }
                        
        [DataElement(DataElementCategory.DocumentInfo)]
        public string VehicleClassCodeDescription { get { return IsLicensed() ? _presenter.With(e => e.VehicleClassCodeDescription).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }
        
        [DataElement(DataElementCategory.DocumentInfo)]
        [Mandatory]
        public string EndorsementsCode { get { return IsLicensed() ? _presenter.With(e => e.EndorsementsCode).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }
        
        [DataElement(DataElementCategory.DocumentInfo)]
        [Mandatory]
        public string ClassificationCode { get { return IsLicensed() ? _presenter.With(e => e.ClassificationCode).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [DataElement(DataElementCategory.DocumentInfo)]
        [Mandatory]
        public string RestrictionCode { get { return IsLicensed() ? _presenter.With(e => e.RestrictionCode).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }
        
        [DataElement(DataElementCategory.DocumentInfo)]
        public string DocumentType { get { return IsLicensed() ? _presenter.With(e => e.DocumentType).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }

        [DataElement(DataElementCategory.DocumentInfo)]
        public string VehicleClassCode { get { return IsLicensed() ? _presenter.With(e => e.VehicleClassCode).EncodedOrInferred().Return(string.Empty) : DLPLibCE.Properties.Resources.TrialVersion; } }
        #endregion

        /// <summary>
        /// Decodes the string
        /// </summary>
        /// <param name="decodeString"></param>
        /// <returns></returns>
        public static DriverLicense ParseText(string decodeString)
        {
            // This instance is discarded when parsing fails, so its ExceptionMessage is lost to
            // the caller. To read the error text, create an instance and call ExtractInfo
            // directly.
            var license = new DriverLicense();
            // A false result becomes null, so callers must check for null before reading
            // properties.
            if (!license.ExtractInfo(decodeString)) return null;
            return license;
        }

        #region ExtractInfo

        public bool ExtractInfo(string decodeString)
        {
            try
            {
                // If Parse returns an object of another type, the cast throws
                // InvalidCastException, which the catch below turns into false. If Parse returns
                // null, the cast simply yields null.
                _presenter = (IdentityCardPresenter)SELVARIA.CommonParser.Parse(decodeString);                
                
                // The method succeeds only when a non-null presenter was produced.
                return _presenter != null ? true : false;
            }
            catch (System.Exception ex)
            {
                // The message and the stack trace are joined with a CRLF, giving a single text
                // block for COM callers that cannot see the exception object.
                ExceptionMessage = ex.Message + "\r\n";
                ExceptionMessage += ex.StackTrace;

                // The exception is swallowed, so the boolean result and ExceptionMessage are the
                // only signals of failure.
                return false;
            }
        }

        #endregion // ExtractInfo

        #region private methods

        /// <summary>
        /// The licensing status is queried on every gated property read, with no caching. A change
        /// in licensing therefore takes effect on the next read without parsing again.
        /// </summary>
        private bool IsLicensed()
        {
            return Licensing.GetLicensingStatus() == Licensing.LicensingStatus.Licensed;
        }

        /// <summary>
        /// This class implements both interfaces so that one object can act as the format provider
        /// passed to string.Format and as the formatter that provider hands back.
        /// </summary>
        private class BooleanFormatter : IFormatProvider, ICustomFormatter
        {
            public string Format(string format, object param, IFormatProvider fmtProvider)
            {
                // The format string and provider arguments are ignored. The param argument must be
                // a boxed bool; any other type makes this cast throw.
                if ((bool)param) return "True";
                return "False";
            }

            public object GetFormat(Type t)
            {
                // Returning this for every requested type covers the ICustomFormatter request that
                // string.Format makes.
                return this;
            }
        }
        #endregion // private methods

    }
}
