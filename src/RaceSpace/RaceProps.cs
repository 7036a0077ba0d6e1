namespace RaceSpace
{
    /// <summary>A power-up of the track: what it does to the car, for how long (s) and how hard.</summary>
    [System.Serializable]
    public class RaceProps
    {
        public RaceSkillsType m_propsType;
        public float m_duration;
        public float m_force;
        public bool m_isTrigger;
    }
}
