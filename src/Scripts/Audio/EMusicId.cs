/*
 * Music track ids, None first, with Max after the last.
 */
namespace OG.Audio
{
    public enum EMusicId
    {
        None, FrontEnd, InGame,
        Max
    }
}
