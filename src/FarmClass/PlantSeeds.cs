namespace FarmClass
{
    /// <summary>A seed of the seed table: its growth times (leaves, small, final) and its crop (item ripe_id, ripe_amount to ripe_max_amount).</summary>
    public class PlantSeeds
    {
        public int seed_id;
        public int time_leaves;
        public int time_small;
        public int time_final;
        public int ripe_amount;
        public int ripe_max_amount;
        public int ripe_id;
    }
}
