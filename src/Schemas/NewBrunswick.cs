namespace SELVARIA.Schemas
{
    [Schema("NB")]
    class NewBrunswick : Canada
    {
    }
}
