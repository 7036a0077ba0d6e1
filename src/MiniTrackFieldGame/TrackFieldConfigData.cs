/*
 * Holds the setup data for a track-and-field minigame: speed and timing values for the running
 * game, path points grouped by path id, and trigger entries keyed by a game number string.
 * TrackFieldPathDataConfig and TrackFieldTriggerConfigData wrap dictionaries. Their lookups return
 * null instead of throwing when a key or point is missing, so every result must be null-checked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MiniTrackFieldGame
{
    [Serializable]
    public class AthleticsRunGameConfig
    {
        public TrackFieldMapType gameMapType;
        public float initRunTime;
        public float initSpeed;
        public float obstructSpeed;
        public float oneSpeed;
        public float twoSpeed;
        public float threeSpeed;
        public float fourSpeeed;
        public float robotMinSpeed;
        public float robotMaxSpeed;
        public float oneBtnAddSpeed;
        public float twoBtnAddSpeed;
        public float keyCDTime;
        public float speedUpTime;
    }

    public class TrackFieldPathDataConfig
    {
        public TrackFieldType gameType;
        /// <summary>
        /// Maps a path id to its list of points. The lookups below tolerate a null dictionary, a
        /// null list and null entries inside a list.
        /// </summary>
        public Dictionary<int, List<TrackFieldPathData>> pathPoint = new Dictionary<int, List<TrackFieldPathData>>();
        /// <summary>
        /// Replaces any list already stored under pathId rather than merging with it. A null list
        /// is ignored, so it can never wipe an existing entry. The list is kept by reference, so
        /// later changes the caller makes to it show up here.
        /// </summary>
        public void AddPointPathData(int pathId, List<TrackFieldPathData> data)
        {
            if (pathPoint != null && data != null)
            {
                if (pathPoint.ContainsKey(pathId))
                {
                    pathPoint[pathId] = data;
                }
                else
                {
                    pathPoint.Add(pathId, data);
                }
            }
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, or null when pathId was never added.
        /// </summary>
        public List<TrackFieldPathData> GetPathDataByPathId(int pathId)
        {
            if (pathPoint != null)
            {
                if (pathPoint.ContainsKey(pathId))
                {
                    return pathPoint[pathId];
                }
            }

            return null;
        }

        /// <summary>
        /// Scans the path's list in order and returns the first point whose pointIndex equals
        /// pointId, so with duplicate indices the earlier one wins. It returns null for an unknown
        /// path, a null list or no match. Each call walks the list, so the cost grows with its
        /// length.
        /// </summary>
        public TrackFieldPathData GetGetPathData(int pathId, int pointId)
        {
            if (pathPoint != null)
            {
                if (pathPoint.ContainsKey(pathId))
                {
                    if (pathPoint[pathId] != null)
                    {
                        for (int i = 0; i < pathPoint[pathId].Count; i++)
                        {
                            if (pathPoint[pathId][i] != null)
                            {
                                if (pathPoint[pathId][i].pointIndex == pointId)
                                {
                                    return pathPoint[pathId][i];
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
    public class TrackFieldTriggerConfigData
    {
        /// <summary>
        /// ContainsKey throws ArgumentNullException on a null key, so GetTrackFieldTriggerData
        /// needs a non-null gameNumber.
        /// </summary>
        public Dictionary<string, TrackFieldTriggerData> gameTrigger = new Dictionary<string, TrackFieldTriggerData>();
        public TrackFieldType gameType;
        /// <summary>
        /// Returns null when gameNumber has no entry, which the caller must handle.
        /// </summary>
        public TrackFieldTriggerData GetTrackFieldTriggerData(string gameNumber)
        {
            if (gameTrigger != null)
            {
                if (gameTrigger.ContainsKey(gameNumber))
                {
                    return gameTrigger[gameNumber];
                }
            }
            return null;
        }
    }

    [Serializable]
    public class TrackFieldTriggerData
    {
        public TrackFieldType gameType;
        public string gameNumber;
        public int cylinderNumber;              //圆柱碰撞体编号
        public List<TrackFieldPathData> start_pos = new List<TrackFieldPathData>();
        /// <summary>
        /// The end position, rotation and scale are bare float lists. This type does not fix how
        /// many values each holds or in what order.
        /// </summary>
        public List<float> end_pos = new List<float>();
        public List<float> end_rot = new List<float>();
        public List<float> end_scale = new List<float>();
    }

    [Serializable]
    public class TrackFieldPathData
    {
        public TrackFieldType gameType;
        public string pathName;     //路径名
        public int pathId;          //跑道起点的id号
        public int pointIndex;      //点Id
        public float x;
        public float y;
        public float z;
        public float rotate_x;
        public float rotate_y;
        public float rotate_z;
    }
}
