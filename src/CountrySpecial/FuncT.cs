namespace SELVARIA.CountrySpecial
{
    delegate FuncT FuncT(string line);
}
