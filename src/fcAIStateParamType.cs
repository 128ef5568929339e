// First AI parameter of a Move state, next to the fcE_MONSTER_MOVE_TYPE values.
public enum fcAIStateParamType
{
    Encircle = 3,
}
