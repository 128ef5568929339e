// UIToggle group numbers; NGUI group 0 means no group.
public enum e_TOGGLE_GROUP_TYPE
{
    Main = 1,
}
