using UnityEngine;

namespace ZenretecBot
{
    /// <summary>
    /// The sky over the world and its weather. Every checkInterval seconds it asks the terrain's
    /// rules for the weather where the local player stands (GenerateRules.SetWeather), which
    /// changes it here; a test weather overrides them.
    /// </summary>
    public class SkyDomeManager : MonoBehaviour
    {
        public enum SkyDomeEnum
        {
            eNormal,
            eSnow,
            eWind,
            eStandWind,
            eRain
        }

        public static SkyDomeManager Instance;

        public bool useTestWeather;
        public SkyDomeEnum testWeather = SkyDomeEnum.eNormal;
        public float checkInterval = 1f;

        public SkyDomeEnum Weather { get; private set; }

        private float lastCheck = float.MinValue;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        void Update()
        {
            if (MapManager.Reference == null || Time.time - lastCheck < checkInterval)
            {
                return;
            }
            lastCheck = Time.time;
            Vector3 pos = MapManager.Reference.position;
            GenerateRules.SetWeather(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y), Mathf.FloorToInt(pos.z));
        }

        public void ChangeWeather(SkyDomeEnum weather)
        {
            if (weather != Weather)
            {
                Debug.Log("[SkyDomeManager.ChangeWeather] " + weather);
            }
            Weather = weather;
        }
    }
}
