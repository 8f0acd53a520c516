/// <summary>
/// What a denizen is doing: standing still or stepping one tile in one of the four iso
/// directions. Denizen.GetDenizenMoveState maps a grid step to a move state (+x down-right, -x
/// up-left, +y down-left, -y up-right) and plays the clip of the same name in DenizenAnimation.
/// </summary>
public enum DenizenState
{
    Idle,
    MoveUpLeft,
    MoveDownLeft,
    MoveDownRight,
    MoveUpRight
}
