using UnityEngine;

namespace AnsweringSystem
{
    /// <summary>The question points of the match's room: the room they are answered in and where the answering stands.</summary>
    public class AnsweringSystemManagement : Singleton<AnsweringSystemManagement>
    {
        public int RoomId { get; private set; }
        public AnswerQuestionState State { get; private set; }

        public void RegisterAnswerSystemManagement(int roomId)
        {
            RoomId = roomId;
            State = AnswerQuestionState.NoAnswer;
            Debug.Log("[AnsweringSystemManagement] room " + roomId);
        }
    }
}
