// First AI parameter of a monster Move state; 0 is a normal move.
public enum fcE_MONSTER_MOVE_TYPE
{
    None,
    Fear,
    RebornMove,
}
