// Game id byte of the community server packets.
public enum fcE_NETWORK_GAME_ID
{
    GAME_VICTORY,
}
