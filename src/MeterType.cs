/// <summary>
/// SettingsModule builds keys from the lowercased names, so keep Food, Dirt and Fun.
/// </summary>
public enum MeterType
{
    Food,
    Dirt,
    Fun
}
