/*
 * Holds one signed-in user's profile, game statistics and relations, plus a keyed store of saved
 * trivia entries. Profile values live in a private Data object and are reached through wrapper
 * properties. Their getters fall back to defaults (empty string, 0, false or en) when no Data is
 * present, and their setters first create a fresh Data. SetValue, called by the two-argument
 * constructor or directly, replaces password, Data, Relation and GameData in one step and puts new
 * empty objects in place of any null argument. Trivia entries are kept apart from Data, in a
 * dictionary that is created on first write.
 */
using System;
using System.Collections.Generic;
using FenreLin;


public class USER
{
    /// <summary>
    /// Private backing object for the profile properties below; both constructors assign it, so the
    /// null checks in the accessors act as a guard rather than the usual path.
    /// </summary>
    private USER.Data data;
    public USER.GameData gameData;
    public USER.Relation relation;
    /// <summary>
    /// SetValue stamps this with the local clock whenever the given password is not the empty
    /// string; the default constructor leaves it at DateTime.MinValue.
    /// </summary>
    public DateTime lastRememberTime;
    public string password;
    public const int MAX_REMEMBER_TIME = 1;
    /// <summary>
    /// Backing field of LoginLocalTime; within this class only that property writes it.
    /// </summary>
    private double loginLocalTime;

    /// <summary>
    /// Stays null until the first SetTriviaSaveQuestion call; the get and delete methods treat a
    /// null dictionary the same as a missing key.
    /// </summary>
    public Dictionary<int, USER.TriviaSaveQuestion> saveTriviaQuestionDic;

    /// <summary>
    /// Runs only when the garbage collector finalizes the object, at no fixed time, so nothing may
    /// depend on when the dictionary reference is dropped.
    /// </summary>
    ~USER()
    {
        data = null;
        gameData = null;
        relation = null;

        if (saveTriviaQuestionDic != null)
            saveTriviaQuestionDic = null;
    }

    public double LoginLocalTime
    {
        get
        {
            return this.loginLocalTime;
        }
        set
        {
            this.loginLocalTime = value;
        }
    }

    /// <summary>
    /// Stored per saved entry in TriviaSaveQuestion.pageType.
    /// </summary>
    public enum TriviaChangePageType
    {
        spin,
        choiceStart,
        choiceCategory,
        answerQuestion
    }

    public bool isBrDemo
    {
        get { return data.isBrDemo; }
        set { data.isBrDemo = value; }
    }

    /// <summary>
    /// A user counts as a guest when the group name equals the text of GROUP_NAME.guest, which is
    /// "guest" (exact and case-sensitive), or when the group name is null, Login_Name is empty and
    /// Login_Times is 0.
    /// </summary>
    public bool isGuestMode
    {
        get
        {
            // Because admin_group_name returns an empty string instead of null when data is null,
            // the second clause can hold only when a Data exists whose group name is null.
            // Example: a null group name, login name "" and 0 logins gives true; the same with 1
            // login gives false.
            if (admin_group_name == GROUP_NAME.guest.ToString() || (admin_group_name == null && string.IsNullOrEmpty(Login_Name) && Login_Times == 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public string admin_group_name
    {
        get
        {
            if (this.data == null)
            {
                return "";
            }
            return this.data.admin_group_name;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.admin_group_name = value;
        }
    }

    public int ForceChangeNickName
    {
        get
        {
            if (this.data == null)
            {
                return 0;
            }
            return this.data.force_input_nickname;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.force_input_nickname = value;
        }
    }

    public string VillageName
    {
        get
        {
            if (this.data == null)
            {
                return "";
            }
            return this.data.village_name;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.village_name = value;
        }
    }

    public bool isDeveloper
    {
        get
        {
            if (this.data == null)
            {
                return false;
            }

            return this.data.is_dev;
        }
        // Unlike the other setters, this one does not create a Data when none exists, so the
        // assignment is dropped in that case.
        set
        {
            if (this.data != null)
            {
                this.data.is_dev = value;
            }
        }
    }

    public bool isLimitVBGame
    {
        get
        {
            return this.data.vb_limit;
        }
    }
    public int ID
    {
        get
        {
            if (this.data == null)
            {
                return 0;
            }
            return this.data.id;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.id = value;
        }
    }
    public string AgentCode
    {
        get
        {
            if (this.data == null)
            {
                return "";
            }
            return this.data.agent_code;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.agent_code = value;
        }
    }
    public int Login_Times
    {
        get
        {
            if (this.data == null)
            {
                return 0;
            }
            return this.data.login_times;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.login_times = value;
        }
    }
    /// <summary>
    /// Turns both a null Data and a null or empty login_name into "", so callers never receive null
    /// here, unlike Nickname, which can return a stored null.
    /// </summary>
    public string Login_Name
    {
        get
        {
            if (this.data == null)
            {
                return "";
            }
            else if (string.IsNullOrEmpty(this.data.login_name))
            {
                return "";
            }
            else
            {
                return this.data.login_name;
            }
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.login_name = value;
        }
    }
    public string Nickname
    {
        get
        {
            if (this.data == null)
            {
                return "";
            }
            return this.data.nickname;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.nickname = value;
        }
    }

    public string Token
    {
        get
        {
            if (this.data == null)
            {
                return "";
            }
            return data.token;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.token = value;
        }
    }

    /// <summary>
    /// Falls back to en only when Data is missing; otherwise Data.GetLanguage decides, and that
    /// method returns en in every case.
    /// </summary>
    public AppLanguage GetLanguage
    {
        get
        {
            if (this.data == null)
            {
                return AppLanguage.en;
            }
            return this.data.GetLanguage();
        }
    }

    /// <summary>
    /// Returns 0 when there is no Data; otherwise it returns the last stored value unchanged.
    /// </summary>
    public double Sever_Time
    {
        get
        {
            if (this.data == null)
            {
                return 0;
            }
            return this.data.server_time;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.server_time = value;
        }
    }

    public string Socket
    {
        get
        {
            if (this.data == null)
            {
                return "";
            }
            return this.data.socket;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.socket = value;
        }
    }

    public string ZenretecEnglish
    {
        get
        {
            if (this.data == null)
            {
                return "";
            }
            return data.woogienglish;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.woogienglish = value;
        }
    }

    public string ZenretecChat
    {
        get
        {
            if (this.data == null)
            {
                return "";
            }
            return data.woogichat;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.woogichat = value;
        }
    }

    public string ZenretecCreate
    {
        get
        {
            if (this.data == null)
            {
                return "";
            }
            return data.woogicreate;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.woogicreate = value;
        }
    }

    public string ZenretecConnect
    {
        get
        {
            if (this.data == null)
            {
                return "";
            }
            return data.woogiconnect;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.woogiconnect = value;
        }
    }

    public string TriviaCrack
    {
        get
        {
            if (this.data == null)
            {
                return "";
            }
            return data.triviacrack;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.triviacrack = value;
        }
    }

    public int VoiceChatEnable
    {
        get
        {
            if (this.data == null)
            {
                return 0;
            }
            return data.voiceChatEnable;
        }
        set
        {
            if (this.data == null)
            {
                this.data = new USER.Data();
            }
            this.data.voiceChatEnable = value;
        }
    }

    /// <summary>
    /// Starts with an empty password and fresh Data, Relation and GameData, and does not stamp
    /// lastRememberTime.
    /// </summary>
    public USER()
    {
        password = "";
        data = new USER.Data();
        relation = new Relation();
        gameData = new GameData();
    }

    /// <summary>
    /// Hands off to SetValue with no relation or game data, so both get fresh default instances.
    /// </summary>
    public USER(string _password, Data _data)
    {
        SetValue(_password, _data);
    }

    public void SetValue(string _password, Data _data, Relation _relation = null, GameData _gameData = null)
    {
        // A null password passes the != "" test, so null also records the current time; only the
        // exact empty string skips the stamp.
        password = _password;
        if (_password != "")
        {
            this.lastRememberTime = System.DateTime.Now;
        }
        // A null data argument is replaced by a new Data, so the field is non-null once this call
        // returns.
        if (_data == null)
        {
            data = new Data();
        }
        else
        {
            data = _data;
        }

        if (this.data.GetLanguage() != AppLanguage.en && this.data.GetLanguage() != AppLanguage.cn)
            this.data.SetLanguage(AppLanguage.en);

        // Missing relation or game data likewise become fresh objects, so both fields are non-null
        // after SetValue returns.
        if (_relation == null)
        {
            this.relation = new Relation();
        }
        else
        {
            relation = _relation;
        }
        if (_gameData == null)
        {
            gameData = new GameData();
        }
        else
        {
            gameData = _gameData;
        }
    }

    /// <summary>
    /// Inserts or replaces: a second call with the same key overwrites the earlier entry, so each
    /// key holds at most one saved entry. A null value is stored as given.
    /// </summary>
    public void SetTriviaSaveQuestion(int key, TriviaSaveQuestion data)
    {
        if (saveTriviaQuestionDic == null)
            saveTriviaQuestionDic = new Dictionary<int, TriviaSaveQuestion>();

        if (saveTriviaQuestionDic.ContainsKey(key))
        {
            saveTriviaQuestionDic[key] = data;
        }
        else
        {
            saveTriviaQuestionDic.Add(key, data);
        }
    }
    /// <summary>
    /// Returns null both when nothing was stored under the key and when the stored value itself is
    /// null, so callers cannot tell the two cases apart.
    /// </summary>
    public TriviaSaveQuestion GetTriviaSaveQuestion(int key)
    {
        if (saveTriviaQuestionDic == null || !saveTriviaQuestionDic.ContainsKey(key))
            return null;

        return saveTriviaQuestionDic[key];
    }
    /// <summary>
    /// Removing a key that is absent does nothing, and so does calling this before any entry
    /// exists.
    /// </summary>
    public void DeleteTriviaQuestion(int key)
    {
        if (saveTriviaQuestionDic == null || !saveTriviaQuestionDic.ContainsKey(key))
            return;

        saveTriviaQuestionDic.Remove(key);
    }

    public void CheckValidity()
    {

    }

    /// <summary>
    /// Private to USER and read only through ToString in isGuestMode, which yields the member name
    /// as text.
    /// </summary>
    enum GROUP_NAME
    {
        dev,
        guest,
        normal
    }

    /// <summary>
    /// Plain field container for the profile values that USER's wrapper properties read and write;
    /// every field is public and none is validated here.
    /// </summary>
    public class Data
    {
        public int error_state;
        public string time;
        public string reason;
        public int id;
        public double server_time;
        public AppLanguage language;
        public string socket;
        public string woogienglish;
        public string woogichat;
        public string triviacrack;
        public string woogicreate;
        public string woogiconnect;
        public int voiceChatEnable;
        public string token;
        public string login_name;
        public string nickname;
        public string agent_code;
        public string admin_group_name;
        public float guest_interval_tip;
        public int force_input_nickname; // 2017.08.21
        public string village_name;      // 2017.08.21
        public int login_times;
        public bool dress_up;                       //드레스 업 true 미처리 false
        public int view_level;						//보여지는 레벨
        public bool isBrDemo;                       //브라질테스트
        public bool is_dev;
        public bool vb_limit;
        public string retrun_url;
        public int api_version;
        public int code;

        /// <summary>
        /// Overwrites any stored language other than en with en before returning, so the result is
        /// always en and a value set through SetLanguage does not survive the next call.
        /// </summary>
        public AppLanguage GetLanguage()
        {
            if (this.language != AppLanguage.en)
            {
                this.language = AppLanguage.en;
            }
            return this.language;
        }

        public void SetLanguage(AppLanguage _lang)
        {
            this.language = _lang;
        }
    }

    /// <summary>
    /// Counters and progress values kept beside the profile; USER only creates and hands out this
    /// object and never reads its fields.
    /// </summary>
    public class GameData
    {
        public int amount_coin;
        public int amount_ww_level;
        public int points_ww_ach;
        public int current_unit;
        public int current_lesson;
        public double complete_percent;
        public int amount_progress_task;
        public int amount_complete_task;
        public int amount_failed_task;
        public double tasks_progress;
        public int level;
    }

    /// <summary>
    /// Holds three link records that the constructor always fills, so mentor, captain and coach
    /// start non-null.
    /// </summary>
    public class Relation
    {
        public RData mentor;
        public RData captain;
        public RData coach;

        /// <summary>
        /// Identifies one linked party by a type string and a numeric id.
        /// </summary>
        public class RData
        {
            public string type;
            public int id;

            /// <summary>
            /// The defaults describe an unset link: type "user" and id 0, which CanUse reports as
            /// not usable.
            /// </summary>
            public RData()
            {
                type = "user";
                id = 0;
            }

            /// <summary>
            /// The comparison is exact and case-sensitive: only the type "group" returns true, so
            /// the default "user" and any other value return false.
            /// </summary>
            public bool EnterGroupChat()
            {
                return (this.type == "group") ? true : false;
            }

            /// <summary>
            /// An id of 0 or below counts as unset; for example, id 5 gives true, while id 0 or -1
            /// gives false.
            /// </summary>
            public bool CanUse()
            {
                return (this.id > 0) ? true : false;
            }
        }

        public Relation()
        {
            mentor = new RData();
            captain = new RData();
            coach = new RData();
        }

        ~Relation()
        {
            mentor = captain = coach = null;
        }
    }

    /// <summary>
    /// Carries a category number and a skip_spin value, and is referenced from
    /// TriviaSaveQuestion.question.
    /// </summary>
    public class TriviaQuestionList
    {
        public int category;
        public int skip_spin;
    }

    /// <summary>
    /// One saved trivia entry as kept in USER's dictionary: a count of correct answers, the
    /// question data and a TriviaChangePageType value.
    /// </summary>
    public class TriviaSaveQuestion
    {
        public int correctAnswerAmount;
        public TriviaQuestionList question;
        public TriviaChangePageType pageType;

        ~TriviaSaveQuestion()
        {
            question = null;
        }
    }
}
