namespace SELVARIA.Schemas
{
    [Schema("NT")]
    class NorthwestTerritory : Canada
    {
    }
}
