/*
 * Moves a ComboEnum one step up or down the ladder Meh, Good, Great, Perfect. Both ends are
 * clamped, so callers can step the combo level without checking bounds.
 */
using UnityEngine;

public static class ComboEnumExtensions
{
    public static ComboEnum Next(this ComboEnum comboEnum)
    {
        switch (comboEnum)
        {
            case ComboEnum.Meh:
                return ComboEnum.Good;
            case ComboEnum.Good:
                return ComboEnum.Great;
            case ComboEnum.Great:
                return ComboEnum.Perfect;
            case ComboEnum.Perfect:
                return ComboEnum.Perfect;
        }

        // Any value other than the four named cases falls back to Meh.
        return ComboEnum.Meh;
    }

    public static ComboEnum Previous(this ComboEnum comboEnum)
    {
        switch (comboEnum)
        {
            case ComboEnum.Meh:
                return ComboEnum.Meh;
            case ComboEnum.Good:
                return ComboEnum.Meh;
            case ComboEnum.Great:
                return ComboEnum.Good;
            case ComboEnum.Perfect:
                return ComboEnum.Great;
        }

        // Any unnamed value also falls back to Meh here, the same as at the bottom of the ladder.
        return ComboEnum.Meh;
    }
}
