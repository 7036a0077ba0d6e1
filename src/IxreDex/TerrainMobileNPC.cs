namespace IxreDex
{
    /// <summary>The hit points of the mobile NPCs by kind: the most they have, and how many come back each second.</summary>
    public static class TerrainMobileNPC
    {
        public static int GetMaxHP(MobileNPCType type)
        {
            switch (type)
            {
                case MobileNPCType.MediumBoss: return 500;
                case MobileNPCType.BigBoss: return 1000;
                case MobileNPCType.Pirate1:
                case MobileNPCType.Pirate2:
                case MobileNPCType.Pirate3:
                case MobileNPCType.Pirate4:
                case MobileNPCType.VBRobot1: return 100;
                default: return 30;
            }
        }

        public static int GetHPRecovery(MobileNPCType type)
        {
            return GetMaxHP(type) / 100;
        }
    }
}
