public class fcHeroInfoScene
{
    // Tab index for fcUIM_HeroInfo_View_Base.UpdateSelect.
    public enum eScene
    {
        EQUIP = 0,
        ARTIFACT = 3,
        AVATAR = 5,
    }
}
