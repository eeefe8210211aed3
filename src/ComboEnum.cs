/// <summary>
/// Four ratings with implicit values 0 to 3, from Meh up to Perfect.
/// </summary>
public enum ComboEnum
{
    Meh,
    Good,
    Great,
    Perfect
}
