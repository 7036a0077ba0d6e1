/*
 * Map editor enums: station sides, upload steps and editor panels. Sides here start at South 0,
 * unlike the balloon path enum, which starts at east 1.
 */
using UnityEngine;

namespace MapEditorSpace
{
    public enum StationDirection
    {
        South = 0,
        West = 1,
        North = 2,
        East = 3
    }

    public enum UploadState
    {
        CityInfo,
        DataList,
        Station,
        Failed,
        Completed
    }

    public enum EditorPanel
    {
        InitNetwork,
        RequestCityInfo,
        CityInfoInput,
        AdjustCity,
        UploadData,
        SaveData,
        SwitchCam,
        Menu
    }

}
