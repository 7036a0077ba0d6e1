/// <summary>What StoryBoardManager.SetModelState does with a picture's models.</summary>
public enum StoryBoardModelState
{
    Hide = 0,
    UnLock = 1,
    Eixt = 2
}
