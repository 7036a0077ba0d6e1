/// <summary>The socket cmds of the balloon stations (global: the cmd is the type's name, "BalloonMove.updateElevator").</summary>
public enum BalloonMove
{
    updateElevator
}
