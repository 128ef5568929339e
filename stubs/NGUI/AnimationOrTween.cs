// Stand-in for NGUI's AnimationOrTween settings that UIPlayTween reads: trigger, direction, enable/disable rules.
namespace AnimationOrTween
{
    public enum Trigger
    {
        OnClick,
        OnPress,
        OnPressTrue,
        OnPressFalse,
    }

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay,
        IgnoreDisabledState,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
