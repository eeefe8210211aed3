/*
 * Carries the message and the yes and no callbacks that DecidePopupConnector.Init copies onto the
 * popup.
 */
using System;
using Common.Managers.States;

public class DecidePopupParams : StartParameter
{
    public Action onYes;
    public Action onNo;
    public string message;

    public DecidePopupParams(Action onYes, Action onNo, string message)
    {
        this.onNo = onNo;
        this.onYes = onYes;
        this.message = message;
    }
}
