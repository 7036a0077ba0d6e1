namespace VersionData
{
    /// <summary>
    /// The server's version reply: the lowest and highest app versions it accepts, the current
    /// resource md5, and Lua patches to run once.
    /// </summary>
    public struct ServerVersion
    {
        public class Config
        {
            public string new_version;
        }

        public class Version
        {
            public float version;
            public Config config;
        }

        public class VersionConfig
        {
            public string res_md5;
        }

        public class Current
        {
            public VersionConfig version_config;
        }

        public Version min;
        public Version max;
        public Current cur;
        public string luapatches;
        public bool isLauExecuted;

        /// <summary>True when the reply lacks the min, max or cur version.</summary>
        public bool IsNull
        {
            get { return min == null || max == null || max.config == null || cur == null || cur.version_config == null; }
        }
    }
}
