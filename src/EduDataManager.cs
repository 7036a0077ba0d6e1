using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The education videos' data from the game socket: the video list with the player's progress,
/// the watched time and its reward, a video's questions and their answers, and the quest
/// questions (WcOpenQuiz). The videos and subtitles come from the video server.
/// </summary>
public class EduDataManager : Singleton<EduDataManager>
{
    /// <summary>The video server (the server list's "videos"), to which a video's path is added.</summary>
    public string VideoServerIP
    {
        get
        {
            List<string> servers = ServerHostManager.instance != null ? ServerHostManager.instance.VideosServers : null;
            return servers != null && servers.Count > 0 ? servers[0] : "";
        }
    }

    public string VideoFormat = ".mp4";

    /// <summary>The videos with the player's progress, by the last GetVideoList.</summary>
    public List<VideoData> VideoList = new List<VideoData>();

    /// <summary>The video opened last.</summary>
    public VideoData CurrentVideoData;

    /// <summary>The question fetched last (a video's or a quest's).</summary>
    public QuestionData VideoQuestionData;

    /// <summary>The answer to a quest question, which VideoQuestionPanel fills and sends.</summary>
    public QuestAnsweredData questAnswerData = new QuestAnsweredData();

    public VideoData GetVideoData(int id)
    {
        return VideoList.Find(video => video.id == id);
    }

    /// <summary>The video list with the player's progress in each (WcTriviaVideo.getVideoQuestionProgress).</summary>
    public void GetVideoList(Action<bool> callback)
    {
        SocketManager.Instance.SendNetworkMessage(new Cmd(), WcTriviaVideo.getVideoQuestionProgress, msg =>
        {
            JObject reply = msg.ReadObject<JObject>();
            JArray videos = reply["videos"] as JArray;
            if (videos != null)
            {
                VideoList = videos.ToObject<List<VideoData>>();
            }
            callback(videos != null);
            return true;
        });
    }

    /// <summary>A question of the video (infinite 1: the ninja guide's endless questions).</summary>
    public void GetVideoQuestion(int id, int infinite, Action<bool> callback)
    {
        JObject request = new JObject { { "cmd", "WcTriviaVideo.getVideoQuestion" }, { "video_id", id }, { "infinite", infinite } };
        SocketManager.Instance.SendNetworkMessage(request, msg => ReadQuestion(msg, callback));
    }

    /// <summary>A quest's question by its id (WcOpenQuiz.getOpenQuestion).</summary>
    public void GetOpenQuestion(int id, Action<bool> callback)
    {
        SocketManager.Instance.SendNetworkMessage(new QuestAboutQuuestionData { question_id = id }, WcOpenQuiz.getOpenQuestion, msg => ReadQuestion(msg, callback));
    }

    /// <summary>Keeps the question of the reply; a reply without one (code 0) keeps none.</summary>
    private bool ReadQuestion(MsgObject msg, Action<bool> callback)
    {
        QuestionData question = msg.ReadObject<QuestionData>();
        VideoQuestionData = question != null && question.code == 1 ? question : null;
        if (VideoQuestionData != null)
        {
            questAnswerData.question_id = VideoQuestionData.id;
            questAnswerData.type = VideoQuestionData.type;
        }
        callback(question != null);
        return true;
    }

    /// <summary>Answers the video's question fetched last; the reply says whether it is right, the level and the reward.</summary>
    public void AnswerVideoQuestion(List<string> answers, int videoId, Action<AnsweredBackData> callback)
    {
        AnsweredData data = new AnsweredData { video_id = videoId, answer = answers };
        if (VideoQuestionData != null)
        {
            data.question_id = VideoQuestionData.id;
            data.type = VideoQuestionData.type;
        }
        SocketManager.Instance.SendNetworkMessage(data, WcTriviaVideo.answer, msg =>
        {
            callback(msg.ReadObject<AnsweredBackData>());
            return true;
        });
    }

    /// <summary>
    /// Reports the seconds the video was watched; callback gets the number of its questions (0:
    /// none, and no reward). A watched video counts for the quests that ask for it.
    /// </summary>
    public void VideoWatchedTime(int id, int seconds, bool complete, Action<int> callback)
    {
        VideoWatchedTimeData data = new VideoWatchedTimeData { video_id = id, spend_time = seconds, server_address = VideoServerIP, result = complete ? 0 : 1 };
        SocketManager.Instance.SendNetworkMessage(data, WcTriviaVideo.uploadVideoWatchedTime, msg =>
        {
            VideoWatchedTimeBackData back = msg.ReadObject<VideoWatchedTimeBackData>();
            if (complete && back != null && back.call_back >= 0)
            {
                EventDispatcher.Instance.DispatchEvent(Quest.QuestWatchVideoType.watchVideo.ToString(), id);
            }
            callback(back != null && back.call_back == 1 ? back.question_amount : 0);
            return true;
        });
    }

    /// <summary>Shows the rewards in a popup: the first one's icon (RewardIcon) and amount (RewardNum); none hides them.</summary>
    public void SetReward(GameObject popup, List<RewardData> reward)
    {
        Transform icon = popup.transform.Find("RewardIcon");
        Transform number = popup.transform.Find("RewardNum");
        bool any = reward != null && reward.Count > 0;
        if (icon != null)
        {
            icon.gameObject.SetActive(any);
            if (any)
            {
                icon.GetComponent<Image>().sprite = Shop3DManager.Instance.GetIconByItemID(reward[0].reward_id.ToString());
            }
        }
        if (number != null)
        {
            number.gameObject.SetActive(any);
            number.GetComponent<Text>().text = any ? "x" + reward[0].reward_amount : "";
        }
    }
}
