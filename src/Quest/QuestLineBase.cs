using System.Collections.Generic;
using FenreLin.Event;

namespace Quest
{
    /// <summary>
    /// A quest line: listens to the game's events that its quests count, and reports progress for
    /// the started quests that TaskManager holds. One instance per line.
    /// </summary>
    public abstract class QuestLineBase<T> where T : new()
    {
        public static T instance = new T();

        private readonly Dictionary<string, EventFunction> events = new Dictionary<string, EventFunction>();

        protected void AddEvent(string key, EventFunction function)
        {
            events[key] = function;
        }

        public virtual void Regist()
        {
            foreach (var item in events)
            {
                EventDispatcher.Instance.AddEventListener(item.Key, this, item.Value);
            }
        }

        public virtual void Dispose()
        {
            EventDispatcher.Instance.RemoveAllEventListener(this);
            events.Clear();
        }

        protected bool CheckQuest(QuestTargetType questType)
        {
            return TaskManager.Instance.CheckQuest(questType);
        }

        protected List<QuestConfigData> GetCurrentQuestData(QuestTargetType questType)
        {
            return TaskManager.Instance.GetCurrentQuestData(questType);
        }
    }
}
