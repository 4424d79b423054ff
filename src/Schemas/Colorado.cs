using System;

namespace SELVARIA.Schemas
{
    [Schema("CO")]
    class Colorado : Schema
    {
        public override bool LicenseNumber(IdentityCardPresenter e, ref string p)
        {
            p = Trim(e.GetAnyValue("DAQ", "DLN"));
            if (p.Length >= 2 && p.Length < 9)
            {
                p = Convert(p.Substring(0, 2))
                    + p.Substring(2, p.Length - 2);
                return true;
            }
            return false;
        }

        public override bool FirstName(IdentityCardPresenter e, ref string p)
        {
            string firstName=default(string),lastName=default(string);
            
            switch(e.ParserType)
            {
                case ParserType.AamvaPDF417:
                    firstName=e.GetAnyValue("DAC").Trim();
                    lastName=IdentityCardPresenter.RemoveSuffix(e.GetAnyValue("DAA").Trim());
                    break;
                default:
                    return base.FirstName(e,ref p);
            }
            // An additional parsing techniques.
            if(String.IsNullOrEmpty(firstName))
            {
                var n=StringExtention.Split(lastName,new[]{',','$','@',' '},3,StringSplitOptions.RemoveEmptyEntries);
                if(n.Length>0)firstName=n[0].Trim(IdentityCardPresenter.nameSeparators);
            }
            p=firstName;
            return true;
        }

        public override bool LastName(IdentityCardPresenter e, ref string p)
        {
            string firstName=default(string),lastName=default(string);
            
            switch(e.ParserType)
            {
                case ParserType.AamvaPDF417:
                    firstName=e.GetAnyValue("DAD").Trim();
                    lastName=IdentityCardPresenter.RemoveSuffix(e.GetAnyValue("DAA").Trim())
                        .Trim(IdentityCardPresenter.nameSeparators);
                    if(string.IsNullOrEmpty(firstName))
                    {
                        var n=StringExtention.Split(lastName,new[]{',','$','@',' '},3,StringSplitOptions.RemoveEmptyEntries);
                        if(n.Length>0)firstName=n[n.Length-1].Trim(IdentityCardPresenter.nameSeparators);
                    }
                    p=firstName;
                    return true;
                default:
                    return base.LastName(e,ref p);
            }
        }

        public override bool MiddleName(IdentityCardPresenter e, ref string p)
        {
            string firstName=default(string),lastName=default(string);
            
            switch(e.ParserType)
            {
                case ParserType.AamvaPDF417:
                    firstName=e.GetAnyValue("DAE").Trim();
                    lastName=IdentityCardPresenter.RemoveSuffix(e.GetAnyValue("DAA").Trim())
                        .Trim(IdentityCardPresenter.nameSeparators);
                    // DAA can contain middle initial too, so split is INEVITABLE
                    if(string.IsNullOrEmpty(firstName))
                    {
                        var n=StringExtention.Split(lastName,new[]{',','$','@',' '},3,StringSplitOptions.RemoveEmptyEntries);
                        if(n.Length>2)firstName=n[1].Trim(IdentityCardPresenter.nameSeparators);
                    }
                    p=firstName;
                    return true;
                default:
                    return base.MiddleName(e,ref p);
            }
        }


    }
}
