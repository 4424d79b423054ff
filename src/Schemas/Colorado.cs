using System;

namespace SELVARIA.Schemas
{
    [Schema("CO")]
    class Colorado : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter presenter, ref string value)
        {
            value = Trim(presenter.GetAnyValue("DAQ", "DLN"));
            if (value.Length >= 2 && value.Length < 9)
            {
                value = Convert(value.Substring(0, 2))
                    + value.Substring(2, value.Length - 2);
                return true;
            }
            return false;
        }

        public override bool FirstName(IdentityCardPresenter presenter, ref string value)
        {
            string firstName=default(string),lastName=default(string);
            
            switch(presenter.ParserType)
            {
                case ParserType.AamvaPDF417:
                    firstName=presenter.GetAnyValue("DAC").Trim();
                    lastName=IdentityCardPresenter.RemoveSuffix(presenter.GetAnyValue("DAA").Trim());
                    break;
                default:
                    return base.FirstName(presenter,ref value);
            }
            // An additional parsing techniques.
            if(String.IsNullOrEmpty(firstName))
            {
                var n=StringExtention.Split(lastName,new[]{',','$','@',' '},3,StringSplitOptions.RemoveEmptyEntries);
                if(n.Length>0)firstName=n[0].Trim(IdentityCardPresenter.nameSeparators);
            }
            value=firstName;
            return true;
        }

        public override bool LastName(IdentityCardPresenter presenter, ref string value)
        {
            string firstName=default(string),lastName=default(string);
            
            switch(presenter.ParserType)
            {
                case ParserType.AamvaPDF417:
                    firstName=presenter.GetAnyValue("DAD").Trim();
                    lastName=IdentityCardPresenter.RemoveSuffix(presenter.GetAnyValue("DAA").Trim())
                        .Trim(IdentityCardPresenter.nameSeparators);
                    if(string.IsNullOrEmpty(firstName))
                    {
                        var n=StringExtention.Split(lastName,new[]{',','$','@',' '},3,StringSplitOptions.RemoveEmptyEntries);
                        if(n.Length>0)firstName=n[n.Length-1].Trim(IdentityCardPresenter.nameSeparators);
                    }
                    value=firstName;
                    return true;
                default:
                    return base.LastName(presenter,ref value);
            }
        }

        public override bool MiddleName(IdentityCardPresenter presenter, ref string value)
        {
            string firstName=default(string),lastName=default(string);
            
            switch(presenter.ParserType)
            {
                case ParserType.AamvaPDF417:
                    firstName=presenter.GetAnyValue("DAE").Trim();
                    lastName=IdentityCardPresenter.RemoveSuffix(presenter.GetAnyValue("DAA").Trim())
                        .Trim(IdentityCardPresenter.nameSeparators);
                    // DAA can contain middle initial too, so split is INEVITABLE
                    if(string.IsNullOrEmpty(firstName))
                    {
                        var n=StringExtention.Split(lastName,new[]{',','$','@',' '},3,StringSplitOptions.RemoveEmptyEntries);
                        if(n.Length>2)firstName=n[1].Trim(IdentityCardPresenter.nameSeparators);
                    }
                    value=firstName;
                    return true;
                default:
                    return base.MiddleName(presenter,ref value);
            }
        }


    }
}
