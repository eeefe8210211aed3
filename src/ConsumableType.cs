/// <summary>
/// Values below 3 are foods (translation key "food_" + value); Soap is the rest.
/// </summary>
public enum ConsumableType
{
    Food0 = 0,
    Food1 = 1,
    Food2 = 2,
    Soap = 3
}
