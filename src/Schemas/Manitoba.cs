namespace SELVARIA.Schemas
{
    [Schema("MB")]
    class Manitoba : Canada
    {
    }
}
