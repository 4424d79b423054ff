/*
 * Colorado-specific rules for license number and name fields, chosen by the "CO" schema code. For
 * AAMVA PDF417 input, the name methods read the dedicated first, last and middle elements and fall
 * back to splitting the full name in DAA. Other parser types use the base Schema behaviour.
 */
using System;

namespace SELVARIA.Schemas
{
    [Schema("CO")]
    class Colorado : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter presenter, ref string value)
        {
            // The value is overwritten with the trimmed text before the length test, so a false
            // result still leaves it changed.
            value = Trim(presenter.GetAnyValue("DAQ", "DLN"));
            // Only lengths 2 through 8 are accepted. For example, "AB123456" (8 chars) becomes
            // Convert("AB") + "123456".
            if (value.Length >= 2 && value.Length < 9)
            {
                // Convert here is the inherited Schema member, not System.Convert, and it is
                // applied to the first two characters only.
                value = Convert(value.Substring(0, 2))
                    + value.Substring(2, value.Length - 2);
                return true;
            }
            return false;
        }

        public override bool FirstName(IdentityCardPresenter presenter, ref string value)
        {
            string firstName=default(string),fullName=default(string);
            
            // Only AamvaPDF417 input gets the DAC/DAA logic; every other parser type returns the
            // base result unchanged.
            switch(presenter.ParserType)
            {
                case ParserType.AamvaPDF417:
                    firstName=presenter.GetAnyValue("DAC").Trim();
                    fullName=IdentityCardPresenter.RemoveSuffix(presenter.GetAnyValue("DAA").Trim());
                    break;
                default:
                    return base.FirstName(presenter,ref value);
            }
            // An additional parsing techniques.
            if(String.IsNullOrEmpty(firstName))
            {
                // The split runs on commas, '$', '@' and spaces with a limit of 3. For example,
                // "JOHN Q SMITH" yields JOHN, Q, SMITH.
                var names=StringExtention.Split(fullName,new[]{',','$','@',' '},3,StringSplitOptions.RemoveEmptyEntries);
                // The first piece is taken as the first name; true is returned even if it stays
                // empty.
                if(names.Length>0)firstName=names[0].Trim(IdentityCardPresenter.nameSeparators);
            }
            value=firstName;
            return true;
        }

        public override bool LastName(IdentityCardPresenter presenter, ref string value)
        {
            string lastName=default(string),fullName=default(string);
            
            switch(presenter.ParserType)
            {
                case ParserType.AamvaPDF417:
                    lastName=presenter.GetAnyValue("DAD").Trim();
                    fullName=IdentityCardPresenter.RemoveSuffix(presenter.GetAnyValue("DAA").Trim())
                        .Trim(IdentityCardPresenter.nameSeparators);
                    if(string.IsNullOrEmpty(lastName))
                    {
                        var names=StringExtention.Split(fullName,new[]{',','$','@',' '},3,StringSplitOptions.RemoveEmptyEntries);
                        // The last piece is the last name, so "JOHN Q SMITH" gives SMITH, and a
                        // two-piece "JOHN SMITH" also gives SMITH.
                        if(names.Length>0)lastName=names[names.Length-1].Trim(IdentityCardPresenter.nameSeparators);
                    }
                    value=lastName;
                    return true;
                default:
                    return base.LastName(presenter,ref value);
            }
        }

        public override bool MiddleName(IdentityCardPresenter presenter, ref string value)
        {
            string middleName=default(string),fullName=default(string);
            
            switch(presenter.ParserType)
            {
                case ParserType.AamvaPDF417:
                    middleName=presenter.GetAnyValue("DAE").Trim();
                    fullName=IdentityCardPresenter.RemoveSuffix(presenter.GetAnyValue("DAA").Trim())
                        .Trim(IdentityCardPresenter.nameSeparators);
                    // DAA can contain middle initial too, so split is INEVITABLE
                    if(string.IsNullOrEmpty(middleName))
                    {
                        var names=StringExtention.Split(fullName,new[]{',','$','@',' '},3,StringSplitOptions.RemoveEmptyEntries);
                        // A middle name is taken only when there are more than two pieces, so
                        // "JOHN SMITH" leaves it empty.
                        if(names.Length>2)middleName=names[1].Trim(IdentityCardPresenter.nameSeparators);
                    }
                    value=middleName;
                    return true;
                default:
                    return base.MiddleName(presenter,ref value);
            }
        }


    }
}
