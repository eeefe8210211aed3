using Common.Managers.States;

public class TutorialStartParam : StartParameter
{
    public TutorialSteps step;
    // Shown instead of the step's own text when not empty.
    public string text;

    public TutorialStartParam(TutorialSteps step, string text)
    {
        this.step = step;
        this.text = text;
    }
}
