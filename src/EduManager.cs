using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens the education screens: the video list, a video (VideoPlayerPanel) and its questions
/// (VideoQuestionPanel); holds the quest whose questions are being answered and their ids.
/// </summary>
public class EduManager : Singleton<EduManager>
{
    /// <summary>The quest whose questions VideoQuestionPanel asks (quest mode).</summary>
    public QuestConfigData questData;

    /// <summary>The ids of that quest's questions, in order.</summary>
    public List<int> questCurrentQuestionIndex = new List<int>();

    /// <summary>The level's icon ("UI/Educational/Level/lv&lt;n&gt;").</summary>
    public void GetLVImageById(int level, Image image)
    {
        if (image != null)
        {
            image.sprite = UIManager.Instance.GetIcon("UI/Educational/Level/lv" + level);
        }
    }

    public void CreateLevelIconAndText(int level, Text text, Image image)
    {
        GetLVImageById(level, image);
        text.text = "LV " + level;
    }

    /// <summary>
    /// Fetches the video list with the player's progress. The list's screen is not in the code:
    /// the list is kept for OpenVideoPlayerPanel.
    /// </summary>
    public void OpenVideoListPanel()
    {
        EduDataManager.Instance.GetVideoList(ok =>
        {
            Debug.Log("[EduManager] " + EduDataManager.Instance.VideoList.Count + " videos");
        });
    }

    /// <summary>Plays the video of the list with this id.</summary>
    public void OpenVideoPlayerPanel(int id)
    {
        VideoData video = EduDataManager.Instance.GetVideoData(id);
        if (video == null)
        {
            Debug.LogWarning("[EduManager] no video " + id);
            return;
        }
        EduDataManager.Instance.CurrentVideoData = video;
        GameObject plane = UIManager.Instance.LoadPlane(PanelEnum.VideoPlayerPanel, LayerEnum.CentreLayer, false);
        plane.GetComponent<VideoPlayerPanel>().Open(video);
    }

    /// <summary>The questions of the video played last.</summary>
    public void OpenQuestionPanel()
    {
        GameObject plane = UIManager.Instance.LoadPlane(PanelEnum.VideoQuestionPanel, LayerEnum.CentreLayer, false);
        plane.GetComponent<VideoQuestionPanel>().Open(EduDataManager.Instance.CurrentVideoData);
    }
}
