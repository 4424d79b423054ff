/// <summary>
/// Declares an internal type with no members, so it carries no state or behavior.
/// </summary>
internal class ILLicenseModule
{
}
