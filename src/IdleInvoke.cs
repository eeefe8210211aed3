/*
 * Repeating idle task that, while a pet is shown, calls Blink or BoobbleHead with roughly even
 * odds on each interval.
 */
using System;

public class IdleInvoke : ToInvoke
{
    public IdleInvoke(float time)
    {
        this.time = time;
        repeating = true;
    }

    override public void toInvoke()
    {
        if(MainMenu.currentPet != null)
        {
            if(UnityEngine.Random.value > 0.5f)
            {
                MainMenu.currentPet.Blink();
            }
            else
            {
                MainMenu.currentPet.BoobbleHead();
            }
        }
    }
}
