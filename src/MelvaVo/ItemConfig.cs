/*
 * Pairs a server_time integer with a list of ItemData entries.
 */
using System.Collections.Generic;

namespace MelvaVo
{
    public struct ItemConfig
    {
        public int server_time;
        public System.Collections.Generic.List<ItemData> data;
    }
}
