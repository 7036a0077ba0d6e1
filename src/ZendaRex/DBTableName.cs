/*
 * Table identifiers info (0) and mapchunk (1), declared on one line.
 */
namespace ZendaRex
{
    public enum DBTableName
    {
        info, mapchunk
    }
}
